/*
 * Sets its GameObject's Text to one of four strings chosen by the shared static language index,
 * then removes itself so this happens once per object. The index is written by the menu's settings
 * code; a value of -1 is refreshed from the saved settings first.
 */
using UnityEngine;
using UnityEngine.UI;

public class Localization : MonoBehaviour 
{
	public string eng;
    public string rus;
    public string deu;
    public string cn;

    public static int cLanguage = 3;

    public void OnEnable() {

        if (cLanguage == -1)
        {
            cLanguage = GameSaver.LoadSettings()[0];
        }


        // An index outside 0–3 leaves the text as authored.
        if (cLanguage == 0)
        {
            gameObject.GetComponent<Text>().text = eng;
        }
        if (cLanguage == 1)
        {
            gameObject.GetComponent<Text>().text = rus;
        }
        if (cLanguage == 2)
        {
            gameObject.GetComponent<Text>().text = deu;
        }
        if (cLanguage == 3)
        {
            gameObject.GetComponent<Text>().text = cn;
        }
        // Destroying only the component keeps the Text; re-enabling the object does not reapply a
        // language.
        Destroy(this);
    }
}
