// Stand-in for the Unity engine's Resources, TextAsset and JsonUtility: text assets are the files of the game's
// Resources folder beside the running assembly; prefabs and other assets are the ones the host registers;
// JsonUtility reads and writes public fields with System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; }
		public string text => Encoding.UTF8.GetString(bytes);
		public TextAsset(string text) { bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] data) { bytes = data; }
	}

	public static class Resources
	{
		static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type type)
		{
			Object asset = EnginePlayer.Asset(path);
			if (asset != null && type.IsInstanceOfType(asset)) return asset;
			if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
			foreach (string ext in new[] { "", ".txt", ".json", ".bytes" })
			{
				string file = Path.Combine(Folder, path + ext);
				if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
			}
			return null;
		}

		/// Every object in memory of the type: registered assets and prefabs, and the scene's objects, active or not.
		public static T[] FindObjectsOfTypeAll<T>() where T : Object
		{
			var all = new List<Object>(EnginePlayer.Assets());
			foreach (GameObject g in EnginePlayer.GameObjects.Concat(EnginePlayer.Assets().OfType<GameObject>().SelectMany(p => p.transform.SelfAndDescendants().Select(t => t.gameObject))))
			{
				all.Add(g);
				all.AddRange(g.components);
			}
			return all.OfType<T>().Distinct().ToArray();
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			object o = Activator.CreateInstance(typeof(T), true);
			FromJsonOverwrite(json, o);
			return (T)o;
		}

		/// The public fields, the ones FromJsonOverwrite reads back.
		public static string ToJson(object obj) =>
			JsonSerializer.Serialize(obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public).ToDictionary(f => f.Name, f => f.GetValue(obj)), options);

		/// Sets each public field named in the JSON; other fields keep their values.
		public static void FromJsonOverwrite(string json, object target)
		{
			using JsonDocument doc = JsonDocument.Parse(json);
			foreach (JsonProperty p in doc.RootElement.EnumerateObject())
			{
				FieldInfo f = target.GetType().GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
				if (f != null) f.SetValue(target, p.Value.Deserialize(f.FieldType, options));
			}
		}
	}
}
