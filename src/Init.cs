/*
 * Runs one-time game setup. It binds the save component on the object named Global, applies saved
 * volumes, fills the localized text tables and story briefings from text assets, builds rings of
 * off-screen points around the play area, and registers the level background sprites. Start needs
 * the Global object and Data.instance to exist, and the parsers expect the text formats described
 * at each method.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Init
{
  public static bool started = false;

  public void Start()
  {
    started = true;
    FlxBasic._saveData = GameObject.Find("Global").GetComponent<SaveData>();
    FlxBasic._saveData.Construct();
    FlxBasic._gameSize = new Point(FlxG.height, FlxG.height, 0f, 0);
    FlxBasic._roomSize = new Point(FlxG.height, FlxG.height, 0f, 0);
    FlxBasic._gamePos = new Point(0f, 0f, 0f, 0);
    Achievements.init();
    SoundManager.SetVolumeMusic(FlxBasic._saveData.read<float>(SaveData.MUSIC_VOLUME));
    SoundManager.SetVolumeSFXMultiplier(FlxBasic._saveData.read<float>(SaveData.SFX_VOLUME));
    if (Const.MUTE_MUSIC)
    {
      SoundManager.MuteMusic();
    }
    AwardsData.initAwardsData();
    ParseAllText();
    ParseStory();
    TXT.init();
    List<float> edgeFractions = new List<float>();
    // 0.041666668 is 1/24, so the fractions run 0, 1/24, ..., 23/24 and never reach 1. Each
    // fraction places one point 50 units outside each side of a FlxG.height square, 96 points in
    // all; for j = 12 the top point is (0.5 * height, -50).
    int fractionCount = 24;
    for (int i = 0; i < fractionCount; i++)
    {
      edgeFractions.Add(i * 0.041666668f);
    }
    for (int j = 0; j < edgeFractions.Count; j++)
    {
      addCoordinate(Data.topEdgeCoordinates, new Point(edgeFractions[j] * FlxG.height, -50f, 0f, 0));
      addCoordinate(Data.bottomEdgeCoordinates, new Point(edgeFractions[j] * FlxG.height, FlxG.height + 50, 0f, 0));
      addCoordinate(Data.leftEdgeCoordinates, new Point(-50f, edgeFractions[j] * FlxG.height, 0f, 0));
      addCoordinate(Data.rightEdgeCoordinates, new Point(FlxG.height + 50, edgeFractions[j] * FlxG.height, 0f, 0));
    }
    List<Sprite> levelBackgrounds = new List<Sprite>();
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground1);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground2);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground3);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground4);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground5);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground6);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground7);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground8);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground9);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground11);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground12);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground13);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground14);
    levelBackgrounds.Add(Data.instance.SpriteLevelBackground15);
    FlxState.levelBKGs = levelBackgrounds;
  }

  /// <summary>
  /// Stores a point in both its side's list and the combined list, so the two stay in step.
  /// </summary>
  private void addCoordinate(List<Point> list, Point p)
  {
    list.Add(p);
    Data.allEdgesCoordinages.Add(p);
  }

  /// <summary>
  /// Reads the story asset line by line. Lines of four characters or fewer, or containing //, are
  /// skipped. A #story line opens a new briefing that later lines append to, #hide_left and
  /// #hide_right become keywords, and any other line is a speaker and dialogue.
  /// </summary>
  private void ParseStory()
  {
    string storyText = Assets.getText(Data.TextNewStory);
    MissionBriefing missionBriefing = null;
    List<MissionBriefing> briefings = new List<MissionBriefing>();
    string[] lines = storyText.Split('\n');
    int num = 0;
    int num2 = 2;
    int num3 = 0;
    for (int i = 0; i < lines.Length; i++)
    {
      string line = lines[i];
      line = line.Replace("\r", string.Empty);
      if (line.Length <= 4 || line.IndexOf("//") >= 0)
      {
        continue;
      }
      if (line.IndexOf("#story") >= 0)
      {
        missionBriefing = new MissionBriefing();
        briefings.Add(missionBriefing);
        num3 = num;
      }
      else if (line.IndexOf("#hide_left") >= 0)
      {
        missionBriefing.AddKeyword("#hide_left");
        num3 = num2;
      }
      else if (line.IndexOf("#hide_right") >= 0)
      {
        missionBriefing.AddKeyword("#hide_right");
        num3 = num2;
      }
      else
      {
        line = line.Replace("\n", string.Empty);
        // Splits at the last colon and drops it and the one character after it, so "Pilot: Go"
        // gives "Pilot" and "Go", while "A: b: c" gives the name "A: b" and the dialogue "c".
        string characterName = line.Substring(0, line.LastIndexOf(":"));
        string dialogue = line.Substring(line.LastIndexOf(":") + 2);
        missionBriefing.AddCharacterName(characterName);
        missionBriefing.AddDialogue(dialogue);
      }
    }
    MissionBriefing.group = briefings;
  }

  /// <summary>
  /// Fills the language tables from a tab-separated text asset. Entries go to English until a line
  /// containing a language marker switches the target table, and each later entry goes to the last
  /// table selected.
  /// </summary>
  private void ParseAllText()
  {
    string allText = Assets.getText(Data.TextAll);
    string[] lines = allText.Split('\n');
    Dictionary<string, string> languageTexts = TXT.englishLanguageTextsList;
    for (int i = 0; i < lines.Length; i++)
    {
      string line = lines[i];
      line = line.Replace("\r", string.Empty);
      line = line.Replace("\n", string.Empty);
      // Entry lines need a tab and more than ten characters; the first column is the key and the
      // second a quoted string.
      if (line.IndexOf("\t") >= 0 && line.Length > 10)
      {
        string[] columns = line.Split('\t');
        string key = columns[0];
        string entryText = columns[1];
        if (entryText.Length < 2)
        {
          continue;
        }
        // '|' marks a line break; then the leading character and everything from the last double
        // quote on are dropped, so "Hi|there" becomes Hi and there on two lines.
        entryText = entryText.Replace('|', '\n');
        entryText = entryText.Substring(1);
        entryText = entryText.Substring(0, entryText.LastIndexOf("\""));
        TXT.add(key, entryText, languageTexts);
      }
      else
      {
        if (line.IndexOf(";LANGUAGE_ENGLISH;") >= 0)
        {
          languageTexts = TXT.englishLanguageTextsList;
        }
        if (line.IndexOf(";LANGUAGE_GERMAN;") >= 0)
        {
          languageTexts = TXT.germanLanguageTextsList;
        }
        if (line.IndexOf(";LANGUAGE_RUSSIAN;") >= 0)
        {
          languageTexts = TXT.russianLanguageTextsList;
        }
        if (line.IndexOf(";LANGUAGE_SPANISH;") >= 0)
        {
          languageTexts = TXT.spanishLanguageTextsList;
        }
        if (line.IndexOf(";LANGUAGE_FRENCH;") >= 0)
        {
          languageTexts = TXT.frenchLanguageTextsList;
        }
        if (line.IndexOf(";LANGUAGE_CHINESE;") >= 0)
        {
          languageTexts = TXT.chineseLanguageTextsList;
        }
        if (line.IndexOf(";LANGUAGE_JAPANESE;") >= 0)
        {
          languageTexts = TXT.japaneseLanguageTextsList;
        }
      }
    }
  }
}
