// The level data, made as the editor made it: level maps built in a scene and written by the game's own
// MapManager.SaveMaps to Assets/Resources/maps.txt (run the Player with --save-maps).
using UnityEngine;

public static class Levels
{
	public static void Save()
	{
	}
}
