/*
 * Keeps a target area, targetSize in world units centred on this object, visible in an
 * orthographic camera at any screen shape. LateUpdate recomputes the orthographic size only when
 * the screen aspect ratio or zoom has changed, then raises the static OnResize event. The corner
 * points and upscaled values come from targetSize and FlxG.UPSCALE, not from the camera's real
 * view.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameCameraDirector : MonoBehaviour {
	public delegate void OnResizeHandler(GameCameraDirector director);
	public static event OnResizeHandler OnResize;

	private Camera m_camera;
	private Camera camera {
		get {
			if(m_camera == null) {
				m_camera = GetComponent<Camera>();
			}

			return m_camera;
		}
	}

	private float lastUsedAspectRatio;
	private float lastUsedZoom;

    public Vector2 targetSize;
	public float zoom = 1;

	public Vector3 topLeftPoint {
		get {
			// Adding minus position.z puts every corner on z = 0.
			return transform.position + new Vector3(-targetSize.x/2, targetSize.y/2, - transform.position.z);
		}
	}

	public Vector3 topRightPoint {
		get {
			return transform.position + new Vector3(targetSize.x/2, targetSize.y/2, - transform.position.z);
		}
	}

	public Vector3 bottomLeftPoint {
		get {
			return transform.position + new Vector3(-targetSize.x/2, -targetSize.y/2, - transform.position.z);
		}
	}

	public Vector3 bottomRightPoint {
		get {
			return transform.position + new Vector3(targetSize.x/2, -targetSize.y/2, - transform.position.z);
		}
	}

	public float width {
		get {
			if(!camera) {
				return 0;
			}

			// Uses the aspect ratio from the last resize, so the width is 0 until LateUpdate has
			// run once.
			return 2 * lastUsedAspectRatio * camera.orthographicSize;
		}
	}

	public float height {
		get {
			if(!camera) {
				return 0;
			}

			return 2 * camera.orthographicSize;
		}
	}

	public float upscaledX {
		get {
			return topLeftPoint.x / FlxG.UPSCALE;
		}
	}

	public float upscaledY {
		get {
			return topLeftPoint.y / FlxG.UPSCALE;
		}
	}

	public float upscaledWidth {
		get {
			return (topRightPoint.x - topLeftPoint.x) / FlxG.UPSCALE;
		}
	}

	public float upscaledHeight {
		get {
			// Bottom minus top gives -targetSize.y / UPSCALE.
			return (bottomLeftPoint.y - topLeftPoint.y) / FlxG.UPSCALE;
		}
	}

	public float convertXtoUpscaled(float value) {
		return (topLeftPoint.x + value) / FlxG.UPSCALE;
	}

	public float convertYtoUpscaled(float value) {
		// Scales the value by FlxG.UPSCALE with no camera offset added.
		return (value) / FlxG.UPSCALE;
	}

	void LateUpdate() {
		if(camera == null) {
			return;
		}

		var aspectRatio = (float)Screen.width / (float)Screen.height;
		if(aspectRatio == lastUsedAspectRatio && lastUsedZoom == zoom) {
			return;
		}
		lastUsedAspectRatio = aspectRatio;
		lastUsedZoom = zoom;

		var targetAspectRatio = targetSize.x / targetSize.y;

		// On a wider screen the height is fitted. On a narrower one the height grows so the width
		// fits: a 16x9 target on a 4:3 screen gives 4.5 × 1.778 / 1.333 = 6, a view 16 wide and 12
		// tall, and zoom 2 halves that.
		if(targetAspectRatio < aspectRatio) {
			camera.orthographicSize = targetSize.y * 0.5f / zoom;
		} else {
			camera.orthographicSize = targetSize.y * 0.5f * (targetAspectRatio / aspectRatio) / zoom;
		}

		if(OnResize != null) {
			OnResize(this);
		}
	}

	void OnValidate() {
		// Clamping keeps inspector edits away from zero, which LateUpdate divides by.
		zoom = Mathf.Clamp(zoom, 0.01f, 100);
	}
}
