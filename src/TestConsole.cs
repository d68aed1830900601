/*
 * Appends log messages as new lines to a UI Text, reached through a static reference set on wake.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestConsole : MonoBehaviour {

    public static TestConsole main;

	public Text text;

	// Use this for initialization
	void Awake () {
        main = this;
		text = this.GetComponent<Text>();
	}

    public static void Log (string message)
    {
        // Calls made before Awake are dropped.
        if (main != null && main.text != null)
        {
            main.text.text += "\n" + message;
        }
    }
}
