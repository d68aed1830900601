/*
 * Scene component that publishes itself through the static instance on Awake and holds inspector
 * data; WIDTH and HEIGHT copy FlxG's native size when the class first loads.
 */
using System.Collections.Generic;
using AdvancedInspector;
using UnityEngine;

public class Global : MonoBehaviour
{
  [Inspect(-20)]
  public GameObject powerupsDataList;

  [Inspect(-2)]
  public List<UpgradeData> upgrades;

  private void Awake()
  {
    Global.instance = this;
  }

  public static int WIDTH = FlxG.nativeWidth;

  public static int HEIGHT = FlxG.nativeHeight;

  public static Global instance;

  [Inspect(-2)]
  public static Renderer renderer;

  public static float MASTER_VOLUME = 2f;

  public static void trace(object t)
  {
  }
}
