/*
 * Holds only an integer level, set in the inspector.
 */
using UnityEngine;

public class HandEffectLevel : MonoBehaviour
{
    public int level;
}
