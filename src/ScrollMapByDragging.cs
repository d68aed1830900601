/*
 * Turns horizontal mouse drags into scrolling of the level selection map through a two-state
 * machine. A press records the pointer X, and each frame the button stays held adds the movement
 * since the previous frame to LevelSelectionScreen.instance.targetScrollX. It also keeps a
 * smoothed drag speed in lastVelocity, which decays toward zero after release. Start publishes the
 * component through the static instance.
 */
using UnityEngine;

public class ScrollMapByDragging : MonoBehaviour {
    public FlxSprite _target;
    public float dragDirection = -1f;
    public DragState state = DragState.NONE;
    float startX;
    float startY;
    bool inited = false;
    public float lastVelocity = 0;
    public static ScrollMapByDragging instance;
    public float disableTimer = 0f;
    public bool enabled = true;
    public enum DragState
    {
        NONE,
        PRESSED,
    }
    void Start()
    {
        instance = this;
    }
    void Update()
    {
        // Any entry in the state's exclusivity list suspends dragging for that frame and leaves
        // velocity untouched.
        if (FlxG.state.activeExclusivityList.Count > 0)
            return;

        if (!inited)
        {
            inited = true;
        }

        if (!enabled)
            return;

        switch (state)
        {
            case DragState.NONE:
            
                // Eases velocity toward zero; at 60 fps FlxG.elapsed is about 1/60, so each frame
                // removes about 8% of it.
                lastVelocity += (0f - lastVelocity) * 0.08f * 60f * FlxG.elapsed;
                // Presses within the bottom 100 pixels of the screen never start a drag.
                if (FlxG.mouse.justPressed && FlxG.mouse.screenY < FlxG.height - 100f)
                {

                    state = DragState.PRESSED;
                    startX = FlxG.mouse.screenX;
                    lastVelocity = 0f;

                }
                break;

            case DragState.PRESSED:
                if (FlxG.mouse.pressed)
                {
                    
                    // This is movement since the previous frame, because startX is reset to the
                    // pointer on every held frame.
                    float deltaX = (FlxG.mouse.screenX - startX);

                    // With dragDirection at -1, moving the pointer 10 pixels right lowers
                    // targetScrollX by 10.
                    LevelSelectionScreen.instance.targetScrollX += deltaX * dragDirection;

                    startX = FlxG.mouse.screenX;
                    startY = FlxG.mouse.screenY;

                    // The same easing at about 30% per frame at 60 fps, so velocity follows the
                    // recent drag speed.
                    lastVelocity += (deltaX - lastVelocity) * 0.3f * 60f * FlxG.elapsed; 
                }
                else
                {               
                    startX = FlxG.mouse.screenX;
                    state = DragState.NONE;
                }
                break;

            default:
                break;
        }
    }
}
