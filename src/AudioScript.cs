/*
 * Pauses or resumes all audio at once through AudioListener.pause.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{
    public static void MuteAudio(bool a)
    {
        AudioListener.pause = a;
    }
}
