/*
 * Subclass with no members of its own, so it behaves exactly like the base microphone.
 */
using UnityEngine;

public class AudioMicrophoneAndroid : AudioMicrophone
{

}
