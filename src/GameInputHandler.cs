/*
 * Flags enum of input device kinds, plus a parameterless change delegate.
 */
using Rewired;
using System;
using UnityEngine;

[Flags]
public enum GameInputType
{
    None = 0,
    Keyboard = 1 << 0,
    Mouse = 1 << 1,
    Joystick = 1 << 2,
    Touch = 1 << 3,
}

public delegate void GameInputsChanged();
