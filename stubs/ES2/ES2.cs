// Stand-in for Easy Save 2 (ES2, ES2Settings): saves and loads tagged values, addressed as "file?tag=name", in one
// JSON file per file name under Application.persistentDataPath. Each tag keeps its value and the value's type, so
// LoadObject gives back an object of the type that was saved.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES2
{
	sealed class Entry
	{
		public string type { get; set; }
		public JsonElement value { get; set; }
	}

	static readonly JsonSerializerOptions options = new JsonSerializerOptions
	{
		IncludeFields = true,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
		WriteIndented = true
	};
	static readonly Dictionary<string, (DateTime written, Dictionary<string, Entry> entries)> cache = new Dictionary<string, (DateTime, Dictionary<string, Entry>)>();

	public static void Init() { }

	public static bool Exists(string identifier)
	{
		string file = Parse(identifier, out string tag);
		return Read(file).ContainsKey(tag);
	}

	public static void Save<T>(T param, string identifier) => Save(param, identifier, null);

	public static void Save<T>(T param, string identifier, ES2Settings settings)
	{
		string file = Parse(identifier, out string tag);
		Type type = param?.GetType() ?? typeof(T);
		Dictionary<string, Entry> entries = Read(file);
		entries[tag] = new Entry { type = type.AssemblyQualifiedName, value = JsonSerializer.SerializeToElement(param, type, options) };
		Write(file, entries);
	}

	public static List<T> LoadList<T>(string identifier) => Find(identifier).value.Deserialize<List<T>>(options);

	public static object LoadObject(string identifier, ES2Settings settings)
	{
		Entry e = Find(identifier);
		return e.value.Deserialize(Type.GetType(e.type, true), options);
	}

	/// Deletes the whole file.
	public static void Delete(string identifier)
	{
		string file = Parse(identifier, out _);
		File.Delete(file);
		cache.Remove(file);
	}

	/// The file's full path and the tag of "file?tag=name" (null without one).
	static string Parse(string identifier, out string tag)
	{
		int q = identifier.IndexOf("?tag=");
		tag = q >= 0 ? identifier.Substring(q + 5) : null;
		return Path.Combine(Application.persistentDataPath, q >= 0 ? identifier.Substring(0, q) : identifier);
	}

	static Entry Find(string identifier)
	{
		string file = Parse(identifier, out string tag);
		if (Read(file).TryGetValue(tag, out Entry e)) return e;
		throw new InvalidOperationException("ES2: no data with tag '" + tag + "' in " + file);
	}

	static Dictionary<string, Entry> Read(string file)
	{
		if (!File.Exists(file)) return new Dictionary<string, Entry>();
		DateTime written = File.GetLastWriteTimeUtc(file);
		if (cache.TryGetValue(file, out var c) && c.written == written) return c.entries;
		var entries = JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(file), options);
		cache[file] = (written, entries);
		return entries;
	}

	static void Write(string file, Dictionary<string, Entry> entries)
	{
		File.WriteAllText(file, JsonSerializer.Serialize(entries, options));
		cache[file] = (File.GetLastWriteTimeUtc(file), entries);
	}
}

/// Settings for an ES2 file; the stand-in has none to apply.
public class ES2Settings
{
	public ES2Settings(string identifier) { }
}
