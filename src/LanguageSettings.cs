/*
 * Shows the current language's icon on the language button, saves a newly chosen code to
 * PlayerPrefs and then reloads the LoadApp scene, so text is set again as components start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LanguageSettings : MonoBehaviour
{

    public Sprite[] iconLanguage;
    public Button language;
    public GameObject panelSelectLanguage;


    // Start is called before the first frame update
    void Start()
    {
        // iconLanguage[0] is used for RU and [1] for EN; any other value leaves the sprite
        // unchanged.
        if (PlayerPrefs.GetString("Language") == "RU")
        {
            language.GetComponent<Image>().sprite = iconLanguage[0];
        }
        if (PlayerPrefs.GetString("Language") == "EN")
        {
            language.GetComponent<Image>().sprite = iconLanguage[1];
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

  public void LanguageSelection(string language)
    {
        PlayerPrefs.SetString("Language", language);
        SceneManager.LoadSceneAsync("LoadApp");
    }
}
