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
    // Game and room size both use the screen height for width and height, so the play area is a
    // square of side FlxG.height.
    FlxBasic._gameSize = new Point(FlxG.height, FlxG.height, 0f, 0);
    FlxBasic._roomSize = new Point(FlxG.height, FlxG.height, 0f, 0);
    FlxBasic._gamePos = new Point(0f, 0f, 0f, 0);
    Achievements.init();
    // Volumes are read from save data, so SaveData.Construct above must run first or these reads
    // come before the store exists.
    SoundManager.SetVolumeMusic(FlxBasic._saveData.read<float>(SaveData.MUSIC_VOLUME));
    SoundManager.SetVolumeSFXMultiplier(FlxBasic._saveData.read<float>(SaveData.SFX_VOLUME));
    if (Const.MUTE_MUSIC)
    {
      SoundManager.MuteMusic();
    }
    AwardsData.initAwardsData();
    // All interface text is parsed before TXT.init, and the story before it as well, so TXT starts
    // with the filled language tables.
    ParseAllText();
    ParseStory();
    TXT.init();
    List<float> list = new List<float>();
    int num = 24;
    for (int i = 0; i < num; i++)
    {
      // 0.041666668 is 1/24, so the 24 fractions run from 0 up to 23/24; on a 480 high screen that
      // gives x or y steps of 20, from 0 to 460.
      list.Add(i * 0.041666668f);
    }
    for (int j = 0; j < list.Count; j++)
    {
      // Each edge point sits 50 units outside the square play area, so spawns begin off screen.
      addCoordinate(Data.topEdgeCoordinates, new Point(list[j] * FlxG.height, -50f, 0f, 0));
      addCoordinate(Data.bottomEdgeCoordinates, new Point(list[j] * FlxG.height, FlxG.height + 50, 0f, 0));
      addCoordinate(Data.leftEdgeCoordinates, new Point(-50f, list[j] * FlxG.height, 0f, 0));
      addCoordinate(Data.rightEdgeCoordinates, new Point(FlxG.height + 50, list[j] * FlxG.height, 0f, 0));
    }
    List<Sprite> list2 = new List<Sprite>();
    list2.Add(Data.instance.SpriteLevelBackground1);
    list2.Add(Data.instance.SpriteLevelBackground2);
    list2.Add(Data.instance.SpriteLevelBackground3);
    list2.Add(Data.instance.SpriteLevelBackground4);
    list2.Add(Data.instance.SpriteLevelBackground5);
    list2.Add(Data.instance.SpriteLevelBackground6);
    list2.Add(Data.instance.SpriteLevelBackground7);
    list2.Add(Data.instance.SpriteLevelBackground8);
    list2.Add(Data.instance.SpriteLevelBackground9);
    // This list has no SpriteLevelBackground10, so from the tenth entry on, list index plus one no
    // longer equals the number in the field name.
    list2.Add(Data.instance.SpriteLevelBackground11);
    list2.Add(Data.instance.SpriteLevelBackground12);
    list2.Add(Data.instance.SpriteLevelBackground13);
    list2.Add(Data.instance.SpriteLevelBackground14);
    list2.Add(Data.instance.SpriteLevelBackground15);
    FlxState.levelBKGs = list2;
  }

  /// <summary>
  /// Every point goes both to its own edge list and to the shared list of all edges.
  /// </summary>
  private void addCoordinate(List<Point> list, Point p)
  {
    list.Add(p);
    Data.allEdgesCoordinages.Add(p);
  }

  private void ParseStory()
  {
    string text = Assets.getText(Data.TextNewStory);
    MissionBriefing missionBriefing = null;
    List<MissionBriefing> list = new List<MissionBriefing>();
    string[] array = text.Split('\n');
    int num = 0;
    int num2 = 2;
    int num3 = 0;
    for (int i = 0; i < array.Length; i++)
    {
      string text2 = array[i];
      text2 = text2.Replace("\r", string.Empty);
      // Lines of four characters or fewer, and any line holding "//", are skipped as blank or
      // comment lines.
      if (text2.Length <= 4 || text2.IndexOf("//") >= 0)
      {
        continue;
      }
      if (text2.IndexOf("#story") >= 0)
      {
        // A "#story" line opens a new briefing, and every line after it belongs to that briefing;
        // a dialogue or hide line before the first "#story" finds missionBriefing null.
        missionBriefing = new MissionBriefing();
        list.Add(missionBriefing);
        num3 = num;
      }
      else if (text2.IndexOf("#hide_left") >= 0)
      {
        missionBriefing.AddKeyword("#hide_left");
        num3 = num2;
      }
      else if (text2.IndexOf("#hide_right") >= 0)
      {
        missionBriefing.AddKeyword("#hide_right");
        num3 = num2;
      }
      else
      {
        text2 = text2.Replace("\n", string.Empty);
        string characterName = text2.Substring(0, text2.LastIndexOf(":"));
        // The name is split at the last colon, and two characters are skipped so the space after
        // the colon is dropped; "Pilot: Go" gives "Pilot" and "Go".
        string dialogue = text2.Substring(text2.LastIndexOf(":") + 2);
        missionBriefing.AddCharacterName(characterName);
        missionBriefing.AddDialogue(dialogue);
      }
    }
    MissionBriefing.group = list;
  }

  private void ParseAllText()
  {
    string text = Assets.getText(Data.TextAll);
    string[] array = text.Split('\n');
    Dictionary<string, string> dictionary = TXT.englishLanguageTextsList;
    for (int i = 0; i < array.Length; i++)
    {
      string text2 = array[i];
      text2 = text2.Replace("\r", string.Empty);
      text2 = text2.Replace("\n", string.Empty);
      // A data row needs a tab and more than 10 characters; any other line is only checked for a
      // language marker.
      if (text2.IndexOf("\t") >= 0 && text2.Length > 10)
      {
        string[] array2 = text2.Split('\t');
        string key = array2[0];
        string text3 = array2[1];
        if (text3.Length < 2)
        {
          continue;
        }
        // '|' stands for a line break; the first character and everything from the last double
        // quote on are removed, so a quoted value loses its quotes.
        text3 = text3.Replace('|', '\n');
        text3 = text3.Substring(1);
        text3 = text3.Substring(0, text3.LastIndexOf("\""));
        TXT.add(key, text3, dictionary);
      }
      else
      {
        if (text2.IndexOf(";LANGUAGE_ENGLISH;") >= 0)
        {
          // Rows before any marker go into the English table.
          dictionary = TXT.englishLanguageTextsList;
        }
        if (text2.IndexOf(";LANGUAGE_GERMAN;") >= 0)
        {
          dictionary = TXT.germanLanguageTextsList;
        }
        if (text2.IndexOf(";LANGUAGE_RUSSIAN;") >= 0)
        {
          dictionary = TXT.russianLanguageTextsList;
        }
        if (text2.IndexOf(";LANGUAGE_SPANISH;") >= 0)
        {
          dictionary = TXT.spanishLanguageTextsList;
        }
        if (text2.IndexOf(";LANGUAGE_FRENCH;") >= 0)
        {
          dictionary = TXT.frenchLanguageTextsList;
        }
        if (text2.IndexOf(";LANGUAGE_CHINESE;") >= 0)
        {
          dictionary = TXT.chineseLanguageTextsList;
        }
        if (text2.IndexOf(";LANGUAGE_JAPANESE;") >= 0)
        {
          dictionary = TXT.japaneseLanguageTextsList;
        }
      }
    }
  }
}
