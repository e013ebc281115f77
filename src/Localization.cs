using UnityEngine;
using UnityEngine.UI;

public class Localization : MonoBehaviour 
{
	public string eng;
    public string rus;
    public string deu;
    public string cn;

    /// <summary>
    /// -1 means read the language from saved settings. Otherwise 0 picks eng, 1 rus, 2 deu and 3
    /// cn.
    /// </summary>
    public static int cgl = 3;

    public void OnEnable() {

        if (cgl == -1)
        {
            cgl = GameSaver.LoadSettings()[0];
        }


        if (cgl == 0)
        {
            gameObject.GetComponent<Text>().text = eng;
        }
        if (cgl == 1)
        {
            gameObject.GetComponent<Text>().text = rus;
        }
        if (cgl == 2)
        {
            gameObject.GetComponent<Text>().text = deu;
        }
        if (cgl == 3)
        {
            gameObject.GetComponent<Text>().text = cn;
        }
        // The component removes itself once the text is set. A later language change only shows up
        // after the scene is loaded again.
        Destroy(this);
    }
}
