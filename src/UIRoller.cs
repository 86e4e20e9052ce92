using UnityEngine;

/// <summary>
/// The rolling award picture of a task entry.
/// </summary>
public class UIRoller : MonoBehaviour
{
}
