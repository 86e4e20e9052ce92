// Stand-in for the wiki's mirror reflection script: holds the layers to reflect; nothing is rendered here.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
    public LayerMask m_ReflectLayers = -1;
}
