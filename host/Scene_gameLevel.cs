// The scene table: gameLevel (SCENES.md).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void gameLevel()
    {
    }
}
