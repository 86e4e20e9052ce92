/*
 * Pins this object's world position to rolePosition every frame, overriding any other movement.
 */
using UnityEngine;

[AddComponentMenu("Tools/RolePosController")]
public class RolePosController : MonoBehaviour
{
    public Vector3 rolePosition;

    protected void Update()
    {
        transform.position = rolePosition;
    }
}
