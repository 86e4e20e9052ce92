/*
 * Subclass with no members of its own, so every call falls through to the inert base defaults.
 */
using UnityEngine;

public class AudioSoundAndroid : AudioSound
{

}
