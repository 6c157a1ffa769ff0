// The scenes "MainMenu" and "ShipUpgrade", built as the editor would have them.
using UnityEngine;

public static partial class Scenes
{
    static void BuildMainMenu()
    {
    }

    static void BuildShipUpgrade()
    {
    }
}
