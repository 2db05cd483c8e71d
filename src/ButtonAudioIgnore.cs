/*
 * Marker with no members; its presence silences ButtonAudio on the same object.
 */
using UnityEngine;

public class ButtonAudioIgnore : MonoBehaviour
{
}
