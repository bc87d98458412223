// The tutorial's scene data (5_Main): the den's first room the tutorial has the new pet dig, 16 earth
// tiles from the surface row down to the geode's, clear of the HUD's bars under the tutorial's
// camera; the last one the tile its arrow points at when the pet's energy runs short.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static void TutorialScene(FSMTutorial fsm)
	{
		fsm.initialDenTiles = new List<Vector2>
		{
			new Vector2(2, 1), new Vector2(3, 1), new Vector2(1, 2), new Vector2(2, 2), new Vector2(3, 2),
			new Vector2(2, 3), new Vector2(3, 3), new Vector2(4, 3), new Vector2(2, 4), new Vector2(3, 4), new Vector2(4, 4),
			new Vector2(2, 5), new Vector2(3, 5), new Vector2(4, 5), new Vector2(5, 5), new Vector2(6, 5),
		};
	}
}
