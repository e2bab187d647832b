// The pooled prefabs (the pooling asset's inspector list): each name the game asks for, built with the scripts
// that the game asks that prefab and its children for. Engine parts appear blank on demand.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
	public static void Fill(Dictionary<string, Func<GameObject>> table)
	{
		// TODO (prefab helper)
	}
}
