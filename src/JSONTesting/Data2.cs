/*
 * Payload of one component event, combining fields that different tools send: tool ids and state,
 * dot and line editing, positions, paging, variants and recorded moves. Most value fields are
 * nullable, so they can hold null instead of a default such as 0 or false.
 */
using System;
using System.Collections.Generic;

namespace JSONTesting {
	[Serializable]
	public class Data2 {
		public string				tool_name;
		public bool					is_auto;
		public string				tool_id;
		public State				state;
		public int?					arrowFromHat_alpha;
		public string				given_number;
		public string				output_number;
		public bool?				arrowFromHat_visible;
		public double?				x;
		public bool?				isSelected;
		public string				value;
		public double?				y;
		public bool?				visible;
		public bool?				isLocked;
		public int?					currentPage;
		public int?					totalPages;
		public bool?				showingInstructions;
		public CurrentVariant		currentVariant;
		public int?					move_index;
		public int?					recording_interval_ms;
		public string				position_data;
		public AddedEntry			addedEntry;
		public bool?				workAreaShown;
		public bool?				stageSlidOver;
		public string				selectedMethod;
		public bool?				curtainIsOpen;
		public DFramePosition		dFramePosition;
		public object				selectedDot;
		public List<Dot>			dots;
		public object				lineWithToolTip;
		public List<object>			lines;
		public object				dotWithToolTip;
		public string				selectedMethodType;
		public double?				dotY;
		public double?				dotX;
		/// <summary>
		/// The @ prefix lets the C# keyword operator be used as the field name.
		/// </summary>
		public string				@operator;
		public int?					toDotID;
		public int?					fromDotID;
		public int?					dotID;
	}
}
