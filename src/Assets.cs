/*
 * Loads a TextAsset from a Resources path and returns its text.
 */
using UnityEngine;

public class Assets {

    static public string getText(string path) {
        TextAsset txtAsset = ((TextAsset)(Resources.Load(path, typeof(TextAsset))));
        string txt = txtAsset.text;
        return txt;
    }
}
