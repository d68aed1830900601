/*
 * Holds player settings in two groups: display and quality values, which are pushed to the engine
 * through a hidden manager object, and volumes, which are stored as JSON in PlayerPrefs. Display
 * setters only record a target. The manager's per-frame Update applies any value that differs, so
 * changes land on the next frame, and getters that read live engine state lag until then. Volume
 * setters write to a lazily made copy of the first loaded GameSettings asset and save at once. The
 * resolution and quality lists are read once and cached.
 */
using System.Linq;
using UnityEngine;

public class GameSettings : ScriptableObject
{
  private static GameObject m_managerObject;
  private static SettingsManager m_manager;

  private static GameSettings m_defaults;
  private static GameSettings m_current;

  private static GameResolution[] m_resolutions;
  private static string[] m_qualityLevels;

  [Range(0, 1)]
  public float soundVolume;
  [Range(0, 1)]
  public float musicVolume;

  public string playerPrefsKey = "Default_Game_Settings";

  /// <summary>
  /// Lazily resolves to the first GameSettings object already loaded in memory; if none is loaded
  /// it stays null and the lookup runs again on the next access.
  /// </summary>
  private static GameSettings Defaults
  {
    get
    {
      if (!m_defaults)
      {
        m_defaults = Resources.FindObjectsOfTypeAll<GameSettings>().FirstOrDefault();
      }

      return m_defaults;
    }
  }

  /// <summary>
  /// Lazily clones Defaults, then overlays any saved JSON, so fields absent from the stored string
  /// keep the asset's values. The PlayerPrefs key is always taken from Defaults, not from the copy.
  /// </summary>
  private static GameSettings Current
  {
    get
    {
      if (!m_current)
      {
        if (PlayerPrefs.HasKey(Defaults.playerPrefsKey))
        {
          m_current = Instantiate(Defaults);
          JsonUtility.FromJsonOverwrite(PlayerPrefs.GetString(Defaults.playerPrefsKey), m_current);
          m_current.hideFlags = HideFlags.HideAndDontSave;
        }
        else
        {
          // If we do not have a preference yet. Instantiate a new one.
          m_current = Instantiate(Defaults);
        }
      }

      return m_current;
    }
  }

  /// <summary>
  /// Keeps each display setting as a current/target pair; setters touch only targets, and Update
  /// copies a target into current and calls the engine only when the two differ.
  /// </summary>
  private class SettingsManager : MonoBehaviour
  {
    private int currentWidth, currentHeight, targetWidth, targetHeight;
    private bool currentFullscreen, targetFullscreen;

    private int currentQualityLevel, targetQualityLevel;

    public int currentvSyncCount = 1, targetvSyncCount = 1;

    public void Initialize()
    {
      currentWidth = targetWidth = Screen.width;
      currentHeight = targetHeight = Screen.height;
      currentFullscreen = targetFullscreen = Screen.fullScreen;
      currentQualityLevel = targetQualityLevel = QualitySettings.GetQualityLevel();
      targetvSyncCount = currentvSyncCount = QualitySettings.vSyncCount;
    }

    public void SetResolution(int width, int height, bool fullscreen)
    {
      targetWidth = width;
      targetHeight = height;
      targetFullscreen = fullscreen;
    }

    public void SetSize(int width, int height)
    {
      targetWidth = width;
      targetHeight = height;
    }

    public void SetFullscreen(bool fullscreen)
    {
      targetFullscreen = fullscreen;
    }

    public void SetQualityLevel(int level)
    {
      targetQualityLevel = level;
    }

    private void Update()
    {
      if (currentHeight != targetHeight || currentWidth != targetWidth || currentFullscreen != targetFullscreen)
      {
        currentWidth = targetWidth;
        currentHeight = targetHeight;
        currentFullscreen = targetFullscreen;

        Screen.SetResolution(currentWidth, currentHeight, currentFullscreen);
      }

      if (currentQualityLevel != targetQualityLevel)
      {
        currentQualityLevel = targetQualityLevel;

        QualitySettings.SetQualityLevel(currentQualityLevel);
      }

      if (currentvSyncCount != targetvSyncCount)
      {
        QualitySettings.vSyncCount = currentvSyncCount = targetvSyncCount;
      }
    }
  }

  private static SettingsManager Manager
  {
    get
    {
      // Created on first use; the object is hidden and kept across scene loads, so pending targets
      // still get applied after a scene change.
      if (m_manager == null)
      {
        m_managerObject = new GameObject();
        m_manager = m_managerObject.AddComponent<SettingsManager>();
        m_manager.Initialize();
        m_managerObject.hideFlags = HideFlags.HideAndDontSave;
        DontDestroyOnLoad(m_managerObject);
      }

      return m_manager;
    }
  }

  #region OtherSettings

  public static GameResolution[] Resolutions
  {
    get
    {
      if (m_resolutions == null)
      {
        var list = new System.Collections.Generic.List<GameResolution>();

        // Screen.resolutions can list one size several times, for example at different refresh
        // rates; Contains relies on GameResolution's equality to keep only the first entry of each
        // width and height.
        var resolutions = Screen.resolutions;
        for (var i = 0; i < resolutions.Length; i++)
        {
          var resolution = new GameResolution(resolutions[i].width, resolutions[i].height);
          if (!list.Contains(resolution))
          {
            list.Add(resolution);
          }
        }

        m_resolutions = list.ToArray();
      }

      return m_resolutions;
    }
  }

  public static string[] QualityLevels
  {
    get
    {
      if (m_qualityLevels == null)
        m_qualityLevels = QualitySettings.names;
      return m_qualityLevels;
    }
  }

  private static void Save()
  {
    PlayerPrefs.SetString(Defaults.playerPrefsKey, JsonUtility.ToJson(Current));
    PlayerPrefs.Save();
  }

  #endregion

  #region Management Properties

  /// <summary>
  /// Reads the live screen size, so right after a set it still returns the old size until the
  /// manager's next Update.
  /// </summary>
  public static GameResolution Resolution
  {
    get
    {
      return new GameResolution(Screen.width, Screen.height);
    }
    set
    {
      Manager.SetSize(value.width, value.height);
    }
  }

  public static bool Fullscreen
  {
    get
    {
      return Screen.fullScreen;
    }
    set
    {
      Manager.SetFullscreen(value);
    }
  }

  public static int VSYNC
  {
    get
    {
      return QualitySettings.vSyncCount;
    }
    set
    {
      QualitySettings.vSyncCount = value;
      // The value is applied at once, then current is forced to -1 so the next Update sees a
      // mismatch and writes it again; for value 0, Update finds -1 != 0, sets vSyncCount to 0 and
      // current to 0.
      Manager.currentvSyncCount = -1;
      Manager.targetvSyncCount = value;
    }
  }

  public static int QualityLevel
  {
    get
    {
      return QualitySettings.GetQualityLevel();
    }
    set
    {
      Manager.SetQualityLevel(value);
    }
  }

  #endregion

  #region Stored Properties

  public static float SoundVolume
  {
    get
    {
      return Current.soundVolume;
    }
    set
    {
      // Clamped into 0..1 (1.5 becomes 1, -0.2 becomes 0) before the whole Current object is
      // serialized and saved.
      Current.soundVolume = Mathf.Clamp01(value);
      Save();
    }
  }

  public static float MusicVolume
  {
    get
    {
      return Current.musicVolume;
    }

    set
    {
      Current.musicVolume = Mathf.Clamp01(value);
      Save();
    }
  }

  #endregion
}
