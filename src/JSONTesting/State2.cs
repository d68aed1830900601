/*
 * Snapshot of one component's state as kept in a state cache: pages, tool selection, drawings,
 * dots and lines, measurement, steps, variant, and input and output history. Fields that only some
 * components carry are nullable, while page, visibility and tool fields are plain values.
 */
using System;
using System.Collections.Generic;

namespace JSONTesting {
	[Serializable]
	public class State2 {
		public int					currentPage;
		public int					totalPages;
		public bool					showingInstructions;
		public bool					visible;
		public string				selected_tool_id;
		public string				selected_tool_name;
		public List<string>			visible_tools_id;
		public List<object>			erased_draw_ids;
		public double?				x;
		public bool?				isSelected;
		public string				value;
		public double?				y;
		public bool?				isLocked;
		public List<object>			drawings;
		public DFramePosition2		dFramePosition;
		public object				selectedDot;
		public List<Dot2>			dots;
		public object				lineWithToolTip;
		public List<Line>			lines;
		public object				dotWithToolTip;
		public string				measurement_unit;
		public int?					measurement_scale;
		public int?					currentStep;
		public List<object>			stepContents;
		public bool?				workAreaShown;
		public CurrentVariant2		currentVariant;
		public bool?				stageSlidOver;
		public string				selectedMethod;
		public bool?				curtainIsOpen;
		public int?					arrowFromHat_alpha;
		public string				given_number;
		public string				output_number;
		public bool?				arrowFromHat_visible;
		/// <summary>
		/// The @ prefix lets the keyword operator be used as a field name.
		/// </summary>
		public string				@operator;
		public List<History>		history;
	}
}
