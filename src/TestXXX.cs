using UnityEngine;
using AdvancedInspector;

public class TestXXX : MonoBehaviour {
    public float dfafaadadda = 3;

    [Inspect]
    float c = 2;    

    /// <summary>
    /// Reads and writes c, so both inspector entries edit one value.
    /// </summary>
    [Inspect]
    public float MyProperty
    {
        get { return c; }
        set { c = value; }
    }

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
