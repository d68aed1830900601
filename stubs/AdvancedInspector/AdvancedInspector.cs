// Stand-in for the Advanced Inspector package (AdvancedInspector): editor attributes, with no effect at run time.
using System;

namespace AdvancedInspector
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
	public class AdvancedInspectorAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public class InspectAttribute : Attribute
	{
		public int Priority { get; }
		public InspectAttribute(int priority = 0) { Priority = priority; }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method)]
	public class GroupAttribute : Attribute
	{
		public string Name { get; }
		public GroupAttribute(string name) { Name = name; }
	}
}
