/*
 * Sets the Text on this object to textRU or textEN, depending on the saved "Language" preference,
 * at Start and again on the first frame Update finds a match.
 */
using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour
{
    
    [Multiline]
    public string textRU;
    [Multiline]
    public string textEN;

    [SerializeField]
    private bool launchStatus;

    // Start is called before the first frame update
    void Start()
    {
        LoadLanguage();
    }

    private void LoadLanguage()
    {
        if(PlayerPrefs.GetString("Language") == "RU")
        {
            gameObject.GetComponent<Text>().text = textRU;
        }
        if (PlayerPrefs.GetString("Language") == "EN")
        {
            gameObject.GetComponent<Text>().text = textEN;
        }

    }
    // Update is called once per frame
    void Update()
    {
        // launchStatus stops repeated writes. While the preference is neither RU nor EN it stays
        // false, so Update keeps checking every frame and the text keeps its authored value.
        if(launchStatus == false)
        {
            if (PlayerPrefs.GetString("Language") == "RU")
            {
                gameObject.GetComponent<Text>().text = textRU;
                launchStatus = true;
            }
            if (PlayerPrefs.GetString("Language") == "EN")
            {
                gameObject.GetComponent<Text>().text = textEN;
                launchStatus = true;
            }
        }
    }
}
