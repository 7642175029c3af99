/*
 * Serializable game over timing values: a delay, a time scale (0.1 by default) and a duration.
 */
using System;
using UnityEngine;
	
[System.Serializable]
public class GameOverTimeSettings
{
    public float delay = 0.1f;
    public float timeScale = 0.1f;
    public float duration = 1f;
}
