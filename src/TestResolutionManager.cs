/*
 * Lets the player step through GameSettings.Resolutions with previous and next buttons and apply
 * the selected entry; Start picks the entry matching the current screen size, the listeners move
 * the index within bounds, and Update refreshes the button states and the label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestResolutionManager : MonoBehaviour {

    public Button prevButton;
    public Button nextButton;
    public Button applyButton;
    public Text resolutionText;

    GameResolution[] resolutions;
    int selectedResolution;
    int resolutionsCount;

	// Use this for initialization
	void Start () {
        resolutions = GameSettings.Resolutions;
        resolutionsCount = resolutions.Length;

        for (int i = 0; i < resolutionsCount; i++)
        {
            // The first exact width and height match wins; with no match the index stays at 0.
            if (resolutions[i].width == Screen.width && resolutions[i].height == Screen.height)
            {
                selectedResolution = i;
                break;
            }
        }

        // A zero-area entry at the chosen index, for example 0 x 1080, falls back to the last
        // entry.
        if (resolutions[selectedResolution].width * resolutions[selectedResolution].height == 0)
        {
            selectedResolution = resolutionsCount - 1;
        }

        prevButton.onClick.AddListener(() => {
            selectedResolution = Mathf.Clamp(selectedResolution - 1, 0, resolutionsCount - 1);
        });

        nextButton.onClick.AddListener(() => {
            selectedResolution = Mathf.Clamp(selectedResolution + 1, 0, resolutionsCount - 1);
        });

        applyButton.onClick.AddListener(() => {
            GameSettings.Resolution = resolutions[selectedResolution];
        });
	}
	
	// Update is called once per frame
	void Update () {
        prevButton.interactable = selectedResolution != 0;
        nextButton.interactable = selectedResolution != resolutionsCount - 1;
        // Apply is enabled only while the selection differs from the active resolution.
        applyButton.interactable = resolutions[selectedResolution] != GameSettings.Resolution;

        resolutionText.text = string.Format("{0} x {1}", resolutions[selectedResolution].width, resolutions[selectedResolution].height);
    }
}
