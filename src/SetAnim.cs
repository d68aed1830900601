using UnityEngine;

public class SetAnim : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Needs an Animation component holding a "badges_3" clip on this GameObject.
        Animation anim = GetComponent<Animation>();
        anim.Play("badges_3");
     }
	
	// Update is called once per frame
	void Update () {
	}
}
