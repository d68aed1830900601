/*
 * Stores a rectangular target area, given directly as position and size or copied from an
 * FlxSprite's x, y, width and height.
 */
using UnityEngine;

public class OnClickedHandler : MonoBehaviour {
    Rect targetArea;

    void Start() {
    }
    public void setTargetArea(float x, float y, float width, float height) {
        targetArea = new Rect(x, y, width, height);
    }
    public void setTargetArea(FlxSprite fromSprite) {
        targetArea = new Rect(fromSprite.x, fromSprite.y, fromSprite.width, fromSprite.height);
    }

    // Update is called once per frame
    void Update() {

    }
}
