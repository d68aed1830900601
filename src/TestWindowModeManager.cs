/*
 * Two buttons set GameSettings.Fullscreen to true or false, and Update disables whichever button
 * matches the current mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestWindowModeManager : MonoBehaviour {

    public Button fullscreenButton;
    public Button windowedButton;

	// Use this for initialization
	void Start () {
        fullscreenButton.onClick.AddListener(() => {
            GameSettings.Fullscreen = true;
        });

        windowedButton.onClick.AddListener(() => {
            GameSettings.Fullscreen = false;
        });
	}
	
	// Update is called once per frame
	void Update () {
        // Reading the setting each frame keeps the buttons correct if the mode changes elsewhere.
        fullscreenButton.interactable = !GameSettings.Fullscreen;
        windowedButton.interactable = GameSettings.Fullscreen;
    }
}
