// The scene table: Battlefield (SCENES.md).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void Battlefield()
    {
    }
}
