// The scene "Submarine", built as the editor would have it.
using UnityEngine;

public static partial class Scenes
{
    static void BuildSubmarine()
    {
    }
}
