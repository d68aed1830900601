// Stand-in for the Blend Modes package (BlendModes): the blend mode names the game uses and the effect component
// that holds a sprite's mode.
using UnityEngine;

namespace BlendModes
{
	public enum BlendMode
	{
		Normal = 0, NORMAL = Normal, None = Normal,
		Screen, LinearDodge, ADD, SOFT_LIGHT, IGNORE
	}

	public class BlendModeEffect : MonoBehaviour
	{
		public BlendMode BlendMode { get; set; }
	}
}
