// The game's one scene, as the host builds it (Unity would load it from the scene file, which is not here):
// the objects that carry the game's scripts, with their inspector values, and blank placeholders for art and sound.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GameScene
{
	public static void Build()
	{
		// TODO (scene helper)
	}
}
