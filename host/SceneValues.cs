// The values a scene would set in the inspector, read from a plain data file in the game's
// Resources (`_data/scenes/NAME`) and set by field name. A field that holds a component or a
// GameObject takes an object: {"name": "...", "components": {"Type": {fields}}, "children": [...]}
// (one of the last two at least),
// made as a child of the scene's object; "@name" refers to an object made so by its name, and a
// Sprite field takes the name of a blank placeholder ("NAME 948x32" gives it a size in pixels).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

public static class SceneValues
{
	public static void Apply(Component target, string sceneName)
	{
		TextAsset file = Resources.Load("_data/scenes/" + sceneName) as TextAsset;
		if (file == null)
			return;
		using (JsonDocument document = JsonDocument.Parse(file.text))
		{
			var made = new Dictionary<string, GameObject>();
			var pending = new List<(Component, JsonElement)>();
			foreach (JsonProperty field in document.RootElement.EnumerateObject())
				Make(field.Value, target.transform, made, pending);
			SetFields(target, document.RootElement, made);
			foreach ((Component component, JsonElement fields) in pending)
				SetFields(component, fields, made);
		}
	}

	/// <summary>
	/// First pass: every object in the value gets made, so references can point forwards.
	/// </summary>
	static void Make(JsonElement value, Transform parent, Dictionary<string, GameObject> made, List<(Component, JsonElement)> pending)
	{
		if (value.ValueKind == JsonValueKind.Array)
		{
			foreach (JsonElement item in value.EnumerateArray())
				Make(item, parent, made, pending);
			return;
		}
		if (value.ValueKind != JsonValueKind.Object || !(value.TryGetProperty("components", out _) || value.TryGetProperty("children", out _)))
			return;
		JsonElement name = value.GetProperty("name");
		GameObject gameObject = new GameObject(name.GetString());
		gameObject.transform.SetParent(parent);
		made[gameObject.name] = gameObject;
		if (value.TryGetProperty("components", out JsonElement components))
		{
			foreach (JsonProperty component in components.EnumerateObject())
			{
				Type type = Type.GetType(component.Name + ", Game", true);
				pending.Add((gameObject.AddComponent(type), component.Value));
				foreach (JsonProperty field in component.Value.EnumerateObject())
					Make(field.Value, gameObject.transform, made, pending);
			}
		}
		if (value.TryGetProperty("children", out JsonElement children))
			Make(children, gameObject.transform, made, pending);
	}

	static void SetFields(object target, JsonElement fields, Dictionary<string, GameObject> made)
	{
		foreach (JsonProperty field in fields.EnumerateObject())
		{
			FieldInfo info = target.GetType().GetField(field.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info == null)
				throw new MissingFieldException(target.GetType().Name, field.Name);
			info.SetValue(target, Value(info.FieldType, field.Value, made));
		}
	}

	static object Value(Type type, JsonElement value, Dictionary<string, GameObject> made)
	{
		if (value.ValueKind == JsonValueKind.Null)
			return null;
		if (type == typeof(Sprite))
			return Placeholders.Sprite(value.GetString());
		if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
		{
			string name = value.ValueKind == JsonValueKind.String ? value.GetString().TrimStart('@') : value.GetProperty("name").GetString();
			GameObject gameObject = made[name];
			return type == typeof(GameObject) ? gameObject : gameObject.GetComponent(type);
		}
		if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
		{
			Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
			IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
			foreach (JsonElement item in value.EnumerateArray())
				list.Add(Value(element, item, made));
			if (!type.IsArray)
				return list;
			Array array = Array.CreateInstance(element, list.Count);
			list.CopyTo(array, 0);
			return array;
		}
		if (type.IsEnum)
			return Enum.Parse(type, value.GetString());
		return JsonSerializer.Deserialize(value.GetRawText(), type, new JsonSerializerOptions { IncludeFields = true });
	}
}
