/*
 * Holds the active FlxState, turns state names into Unity scene loads, and applies a reset
 * requested through FlxG on its next Update.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlxGame : MonoBehaviour
{
    public string _iState;
    public FlxState state;
    public bool requestedReset = false;
    public String currentStateName = String.Empty;
    public String requestedState = String.Empty;

    private void Awake()
    {

    }
    
    public void switchState(String requestedState)
    {
        this.requestedState = requestedState;
        String next = requestedState;
        // currentStateName keeps the requested name, so resetState sends "IniState" through the
        // same mapping to "Project".
        currentStateName = requestedState;
        // This clears the parameter only; the requestedState field keeps the name.
        requestedState = String.Empty;

        if(next == "IniState")
        {
            next = "Project";
        }

        SceneManager.LoadScene(next);
    }

    private void resetGame()
    {
        FlxG.reset();
    }

    void Start()
    {
        
    }

    void Update()
    {
        update();
    }

    void update()
    {
        if (requestedReset)
        {
            resetGame();
            // The flag is cleared after one reset, so each request resets once.
            requestedReset = false;
        }
    }
}
