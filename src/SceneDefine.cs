/*
 * Scene object and target kinds, and a touch record using Unity's Touch field names but Vector3
 * positions, with start position and start time added.
 */
using UnityEngine;

[System.Serializable]
public enum ESceneObjType
{
    Sitable = 0,
    Toilet,
}

public enum ETargetType
{
    TargetScene = 0,
}

public struct STouch
{
    public Vector3 deltaPosition;
    public float deltaTime;
    public int fingerId;
    public TouchPhase phase;
    public Vector3 position;
    public int tapCount;
    public Vector3 startPosition;
    public float startTime;
}
