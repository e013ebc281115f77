using UnityEngine;

public class ClickSound : MonoBehaviour
{
    /// <summary>
    /// Each scene instantiates its own click sound; the last one awakened plays.
    /// </summary>
    static ClickSound clickSound;

    public void Awake()
    {
        clickSound = this;
    }

    public static void Click()
    {
        clickSound.GetComponent<AudioSource>().Play();
    }
}
