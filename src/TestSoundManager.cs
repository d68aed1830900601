/*
 * Binds two sliders to the sound and music volumes in GameSettings: moving a slider writes the
 * setting, and each frame a slider is set back to the stored value if the two differ.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestSoundManager : MonoBehaviour {

    public Slider soundSlider;
    public Slider musicSlider;

	// Use this for initialization
	void Start () {
        soundSlider.value = GameSettings.SoundVolume;
        musicSlider.value = GameSettings.MusicVolume;

        soundSlider.onValueChanged.AddListener((float value) => {
            GameSettings.SoundVolume = value;
        });

        musicSlider.onValueChanged.AddListener((float value) => {
            GameSettings.MusicVolume = value;
        });
    }
	
	// Update is called once per frame
	void Update () {
	
        // Keeps the slider in step when the volume is changed from elsewhere.
        if (soundSlider.value != GameSettings.SoundVolume)
        {
            soundSlider.value = GameSettings.SoundVolume;
        }

        if (musicSlider.value != GameSettings.MusicVolume)
        {
            musicSlider.value = GameSettings.MusicVolume;
        }
	}
}
