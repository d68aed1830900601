/*
 * Factory for runtime Flx objects: each method creates a static GameObject and adds the requested
 * component. The first two can also run Construct on it, and they create the shared "FlxInstances"
 * object on first use.
 */
using UnityEngine;

public class FlxNew : MonoBehaviour
{
    public static GameObject baseParent = null;

    public static T Create<T>(bool autoConstruct = false) where T : FlxBasic
    {
        if (baseParent == null)
        {
            baseParent = new GameObject();
            baseParent.name = "FlxInstances";
        }
        T x = new GameObject() { isStatic = true }.AddComponent<T>();
        // The _constructed check keeps Construct from running a second time on a component that is
        // already built.
        if (autoConstruct
                && !x._constructed)
            x.Construct();
        return x;
    }

    public static T CreateText<T>(bool autoConstruct = false) where T : FlxBasic
    {
        if (baseParent == null)
        {
            baseParent = new GameObject();
            baseParent.name = "FlxInstances";
        }

        // Text objects start as a copy of the Resources prefab instead of an empty GameObject.
        GameObject obj = Instantiate(Resources.Load("FlxTextPrefab")) as GameObject;
        obj.isStatic = true;
        T x = obj.AddComponent<T>();
        if (autoConstruct
                && !x._constructed)
            x.Construct();
        return x;
    }

    /// <summary>
    /// Creates neither the shared object nor calls Construct, so T can be any Component.
    /// </summary>
    public static T CreateGameObjectWithComponent<T>(bool autoConstruct = false) where T : Component
    {
        T x = new GameObject() { isStatic = true }.AddComponent<T>();
        return x;
    }
}
