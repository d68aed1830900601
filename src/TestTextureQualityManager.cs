/*
 * Steps the texture quality level up or down with two buttons, writes each change straight to
 * GameSettings.QualityLevel, and shows the current level's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestTextureQualityManager : MonoBehaviour {

    public Button prevButton;
    public Button nextButton;
    public Text valueText;

    string[] qualityLevels;
    int selectedLevel;
    int qualityLevelCount;

    // Use this for initialization
    void Start()
    {
        qualityLevels = GameSettings.QualityLevels;
        qualityLevelCount = qualityLevels.Length;
        // Starts from the stored level, which also indexes qualityLevels, so it must lie within
        // the array.
        selectedLevel = GameSettings.QualityLevel;

        prevButton.onClick.AddListener(() => {
            // Clamping keeps the index in range; for example, 0 - 1 stays at 0.
            selectedLevel = Mathf.Clamp(selectedLevel - 1, 0, qualityLevelCount - 1);
            GameSettings.QualityLevel = selectedLevel;
        });

        nextButton.onClick.AddListener(() => {
            selectedLevel = Mathf.Clamp(selectedLevel + 1, 0, qualityLevelCount - 1);
            GameSettings.QualityLevel = selectedLevel;
        });
    }
	
	// Update is called once per frame
	void Update () {
        prevButton.interactable = selectedLevel != 0;
        nextButton.interactable = selectedLevel != qualityLevelCount - 1;

        valueText.text = string.Format("{0}", qualityLevels[selectedLevel]);
    }
}
