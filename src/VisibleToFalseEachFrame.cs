using UnityEngine;

public class VisibleToFalseEachFrame : MonoBehaviour {

    public FlxSprite target;

	// Use this for initialization
	void Start () {
        // Overwrites any inspector-set target with this object's own FlxSprite, or null if none
        // exists.
        target = GetComponent<FlxSprite>();
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
