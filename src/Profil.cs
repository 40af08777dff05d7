/*
 * Keeps the player's XP and name in PlayerPrefs and shows them next to a rank icon. On first
 * launch, when there is no XP key, it stores XP 0 and opens the firstRun panel, where FirstRun
 * saves the typed name. AddXp only updates the number; the icon changes when LoadRang runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profil : MonoBehaviour
{
    public Sprite[] rangImg;
    public int[] rangXp;
    public Text nameUser;
    public Text xpText;
    public Image rang;
    public GameObject vip;
    public GameObject firstRun;
   
    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.HasKey("XP"))
        {
            LoadRang();
            nameUser.text = PlayerPrefs.GetString("Name");
           
        }
        else
        {
            PlayerPrefs.SetInt("XP", 0);
            firstRun.SetActive(true);
            LoadRang();
        }
        
    }
    /// <summary>
    /// Picks the rank icon. XP up to 120 gets rangImg[0]; otherwise it uses the index i where XP is
    /// above rangXp[i] and not above the next threshold, if there is one. For example, with
    /// thresholds {0,120,500} and XP 300 it picks i=1. If nothing matches, the sprite stays as it
    /// was.
    /// </summary>
    public void LoadRang()
    {
        int xp = PlayerPrefs.GetInt("XP");
        for (int i = 0; i < rangXp.Length; i++)
        {
            if (xp <= 120)
            {
                rang.sprite = rangImg[i];
                break;
            }
            else
            {
                if (xp > rangXp[i] && (i + 1 == rangXp.Length || xp <= rangXp[i + 1]))
                {
                    rang.sprite = rangImg[i];
                    break;
                }
            }
        }
        xpText.text = PlayerPrefs.GetInt("XP").ToString();
        
    }

    public void AddXp(int value)
    {
        int xp = PlayerPrefs.GetInt("XP");
        PlayerPrefs.SetInt("XP", xp + value);
        xpText.text = PlayerPrefs.GetInt("XP").ToString();

    }

    public void FirstRun(Text name)
    {
        Debug.Log(name.text);
        PlayerPrefs.SetString("Name", name.text);
        firstRun.SetActive(false);
        nameUser.text = PlayerPrefs.GetString("Name");
    }
}
