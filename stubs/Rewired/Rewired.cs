// Stand-in for the Rewired input package (Rewired): one player (id 0) with the keyboard and the mouse, whose actions
// read UnityEngine.Input through the default map in the game's Resources (Rewired/DefaultMap). No joysticks are
// ever attached, so the controller events never fire.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public enum ControllerType { Keyboard = 0, Mouse = 1, Joystick = 2 }

	public abstract class Controller
	{
		public abstract ControllerType type { get; }
	}

	public sealed class Keyboard : Controller
	{
		public override ControllerType type => ControllerType.Keyboard;
	}

	public sealed class Mouse : Controller
	{
		public override ControllerType type => ControllerType.Mouse;
	}

	public class ControllerStatusChangedEventArgs : EventArgs { }

	public static class ReInput
	{
		public static PlayerHelper players { get; } = new PlayerHelper();
		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

		public sealed class PlayerHelper
		{
			Player player0;
			/// Player 0 is the only player; another id gives null.
			public Player GetPlayer(int playerId) => playerId == 0 ? player0 ??= new Player(DefaultMap.Load()) : null;
		}
	}

	/// The default map: for each action id, the keys and mouse buttons (KeyCode names) bound to it, each with the
	/// axis direction it drives (+1, or -1 for a "-" element).
	static class DefaultMap
	{
		internal const string ResourcePath = "Rewired/DefaultMap";

		internal static Dictionary<int, List<(KeyCode key, int sign)>> Load()
		{
			var map = new Dictionary<int, List<(KeyCode, int)>>();
			TextAsset file = Resources.Load<TextAsset>(ResourcePath);
			if (file == null)
			{
				Debug.LogError("Rewired: no default map at Resources/" + ResourcePath);
				return map;
			}
			foreach (string raw in file.text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				var elements = new List<(KeyCode, int)>();
				for (int i = 2; i < parts.Length; i++)
				{
					string e = parts[i];
					int sign = e[0] == '-' ? -1 : 1;
					elements.Add((Enum.Parse<KeyCode>(e.TrimStart('+', '-')), sign));
				}
				map[int.Parse(parts[0])] = elements;
			}
			return map;
		}
	}

	public class Player
	{
		readonly Dictionary<int, List<(KeyCode key, int sign)>> map;

		public ControllerHelper controllers { get; } = new ControllerHelper();

		internal Player(Dictionary<int, List<(KeyCode, int)>> map) { this.map = map; }

		public bool GetButton(int actionId) => Value(actionId, false) != 0f;
		public bool GetButtonDown(int actionId) => Value(actionId, false) != 0f && Value(actionId, true) == 0f;
		public float GetAxis(int actionId) => Value(actionId, false);
		public Vector2 GetAxis2D(int xAxisActionId, int yAxisActionId) => new Vector2(GetAxis(xAxisActionId), GetAxis(yAxisActionId));

		public bool GetAnyButton()
		{
			foreach (var elements in map.Values)
				foreach (var e in elements)
					if (Input.GetKey(e.key)) return true;
			return false;
		}

		/// The action's value this frame (or the frame before): the held elements' directions summed, clamped to -1..1.
		float Value(int actionId, bool previousFrame)
		{
			if (!map.TryGetValue(actionId, out var elements)) return 0f;
			int sum = 0;
			foreach (var e in elements)
				if (previousFrame ? (Input.GetKey(e.key) && !Input.GetKeyDown(e.key)) || Input.GetKeyUp(e.key) : Input.GetKey(e.key))
					sum += e.sign;
			return Math.Clamp(sum, -1, 1);
		}

		public sealed class ControllerHelper
		{
			static readonly Keyboard keyboard = new Keyboard();
			static readonly Mouse mouse = new Mouse();
			Controller lastActive;
			Vector3? lastMousePosition;

			public int joystickCount => 0;

			/// The keyboard and the mouse (id 0 each) belong to the player.
			public bool ContainsController<T>(int controllerId) where T : Controller =>
				controllerId == 0 && (typeof(T) == typeof(Keyboard) || typeof(T) == typeof(Mouse));

			/// The device that last had input: the mouse when it moved or a button is held, else the keyboard when a key
			/// is held; null before any input.
			public Controller GetLastActiveController()
			{
				bool moved = lastMousePosition.HasValue && lastMousePosition.Value != Input.mousePosition;
				lastMousePosition = Input.mousePosition;
				if (moved || Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetMouseButton(2)) lastActive = mouse;
				else if (Input.anyKey) lastActive = keyboard;
				return lastActive;
			}
		}
	}
}

namespace Rewired.Dev
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class ActionIdFieldInfoAttribute : Attribute
	{
		public string categoryName;
		public string friendlyName;
	}
}
