/*
 * Blends every animation state of the attached Animation at start, if one exists.
 */
using UnityEngine;

public class MutiAnimPlay : MonoBehaviour {

    void Start() {
        if (animation) {
            foreach (AnimationState state in animation) {
                animation.Blend(state.name);
            }
        }
    }

}
