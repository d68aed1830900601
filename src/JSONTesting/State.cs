/*
 * Serializable data classes for parts of the JSON data; JsonUtility fills their public fields by
 * matching field names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JSONTesting
{
	[Serializable]
	public class State
	{
		public string selected_tool_id;

		public string selected_tool_name;

		public List<string> visible_tools_id;
	}
	[Serializable]
	public class Equation
	{
		public int value;

		/// <summary>
		/// The @ prefix lets the C# keyword operator serve as the field name, so it matches a JSON
		/// key of that name.
		/// </summary>
		public string @operator;
	}
	[Serializable]
	public class CurrentVariant
	{
		public List<Equation> equation;

		public int referenceNumber;
	}
	[Serializable]
	public class AddedEntry
	{
		public int output;

		public int input;
	}
	[Serializable]
	public class DFramePosition
	{
		public int x;

		public double y;

		public double length;
	}
	[Serializable]
	public class DotPosition
	{
		public int x;

		public double y;

		public double length;
	}
	[Serializable]
	public class Dot
	{
		public int dotID;

		public string dotValue;

		public DotPosition dotPosition;
	}
}
