/*
 * Asset holding a single integer, inputCount, which defaults to three.
 */
using UnityEngine;
using UnityEngine.Events;

public class GrabQTEProperties : ScriptableObject
{
    public int inputCount = 3;    
}
