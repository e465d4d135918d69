// The scene table: AllCardShow (SCENES.md).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void AllCardShow()
    {
    }
}
