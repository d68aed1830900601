/*
 * Fits a sprite to a target rectangle by moving and rescaling its transform, and does so in the
 * editor too. Repaint picks the rectangle: the bounds of the nearest ancestor AnchoredSprite's
 * renderer when there is one, otherwise the GameCameraDirector target area or the visible screen,
 * depending on mode. RepaintToRect then stretches an axis between two anchors or pins one edge
 * with padding. An axis with no anchor keeps its position and scale.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(SpriteRenderer))]
public class AnchoredSprite : MonoBehaviour {
	public enum AnchoredSpriteMode {
		RelativeToCamera,
		RelativeToScreen
	}

	public AnchoredSpriteMode mode;

    public bool anchorTop;
    public bool anchorBottom;
    public bool anchorLeft;
    public bool anchorRight;

    public float paddingTop;
    public float paddingBottom;
    public float paddingLeft;
    public float paddingRight;

    private SpriteRenderer m_renderer;

    public SpriteRenderer renderer {
        get {
            if(m_renderer == null) {
                m_renderer = GetComponent<SpriteRenderer>();
            }
            return m_renderer;
        }
    }

    /// <summary>
    /// Searches the parent and then its ancestors, and returns null when none of them has an
    /// AnchoredSprite.
    /// </summary>
    public SpriteRenderer parent {
        get {
            if(transform.parent != null) {
                var parentAS = transform.parent.GetComponentInParent<AnchoredSprite>();
                if(parentAS) {
                    return parentAS.renderer;
                }
            }

            return null;
        }
    }

	public void Repaint() {
		if(!renderer) {
			return;
		}

		if(transform.parent != null) {
			var parentAS = transform.parent.GetComponentInParent<AnchoredSprite>();
			// An ancestor AnchoredSprite wins over mode; the camera or screen rectangle is used
			// only when there is no such ancestor or it has no renderer.
			if(parentAS && RepaintRelativeToParent(parentAS.renderer)) {
				return;
			}
		}

		if(mode == AnchoredSpriteMode.RelativeToCamera) {
			RepaintRelativeToCamera();
		}

		if(mode == AnchoredSpriteMode.RelativeToScreen) {
			RepaintRelativeToScreen();
		}
	}

	private void RepaintRelativeToCamera() {
		var camDirector = Camera.main.GetComponent<GameCameraDirector>();
		if(!camDirector) {
			return;
		}

		// Uses the director's target area, which is targetSize around its position, not the
		// camera's actual view.
		RepaintToRect(Rect.MinMaxRect(camDirector.topLeftPoint.x, camDirector.bottomRightPoint.y, camDirector.bottomRightPoint.x, camDirector.topLeftPoint.y));
	}

	private void RepaintRelativeToScreen() {
		var cam = Camera.main;
		if(!cam) {
			return;
		}

		// Viewport corners are projected at a depth of minus the camera's z. The swap below keeps
		// min under max for MinMaxRect.
		var screenMin = cam.ViewportToWorldPoint(new Vector3(0, 0, -cam.transform.position.z));
		var screenMax = cam.ViewportToWorldPoint(new Vector3(1, 1, -cam.transform.position.z));

		if(screenMin.y > screenMax.y) {
			var tmp = screenMin.y;
			screenMin.y = screenMax.y;
			screenMax.y = tmp;
		}

		RepaintToRect(Rect.MinMaxRect(screenMin.x, screenMin.y, screenMax.x, screenMax.y));
	}

	private bool RepaintRelativeToParent(SpriteRenderer renderer) {
		if(renderer) {
			var parentBounds = renderer.bounds;
			RepaintToRect(Rect.MinMaxRect(parentBounds.min.x, parentBounds.min.y, parentBounds.max.x, parentBounds.max.y));
			return true;
		}

		return false;
	}

	private void RepaintToRect(Rect rect) {
		var bounds = this.renderer.bounds;
		// Unscaled sprite size: world bounds divided by local scale. Bounds 4 wide at scale 2 give
		// 2, so the new scale is target size divided by startSize.
		var startSize = new Vector2(bounds.size.x / transform.localScale.x, bounds.size.y / transform.localScale.y);

		var position = transform.position;
		var newScale = transform.localScale;

		// Both anchors stretch the axis. With a rect height of 10, paddings of 1 and 1 and a
		// startSize.y of 2, scale.y becomes 4 and the centre sits on rect.center.y; unequal
		// paddings shift the centre by half their difference.
		if(anchorTop && anchorBottom) {
			position.y = rect.center.y + paddingBottom / 2 - paddingTop / 2;
			newScale.y = (rect.height - paddingTop - paddingBottom) / startSize.y;
		} else if(anchorTop) {
			// A single anchor keeps the scale and offsets the position by the current half extent,
			// so the edge lines up with the rect only when the sprite is centred on its pivot.
			position.y = rect.yMax - bounds.extents.y - paddingTop;
		} else if(anchorBottom) {
			position.y = rect.yMin + bounds.extents.y + paddingBottom;
		}

		if(anchorLeft && anchorRight) {
			position.x = rect.center.x + paddingLeft / 2 - paddingRight / 2;
			newScale.x = (rect.width - paddingLeft - paddingRight) / startSize.x;
		} else if(anchorLeft) {
			position.x = rect.xMin + bounds.extents.x + paddingLeft;
		} else if(anchorRight) {
			position.x = rect.xMax - bounds.extents.x - paddingRight;
		}

		transform.position = position;
		transform.localScale = newScale;
	}
}
