/*
 * Handles a tap on a falling box in the mini game. A regular or gold box pays a random coin prize
 * to the SystemMiniGames on MiniGames1, adds a hit and starts its "go" animation. Any other box
 * counts as a miss and is destroyed at once. Each frame the box also destroys itself once the
 * game-over panel is active.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BoxBttn : MonoBehaviour
{

    public Text reward;
    private int prize;
    private GameObject gameOver;
    // Start is called before the first frame update
    void Start()
    {
        // Transform.Find reaches the GameOver child even while it is inactive, which
        // GameObject.Find would not.
        gameOver = GameObject.Find("MiniGames1").transform.Find("GameOver").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        
        if (gameOver.activeSelf == true)
        {
            Destroy(gameObject);

        }
    }
    public void Press()
    {
        // An opened box pays once; it stays until its animation destroys it.
        if (prize != 0)
        {
            return;
        }
        if(gameObject.name == "WarBox(Clone)")
        {
            
            // Integer Range excludes its upper bound, so regular boxes pay 10 to 59 and gold boxes
            // pay 20 to 119. Prize is therefore never 0 after a payout, which the guard above
            // relies on.
            prize = UnityEngine.Random.Range(10, 60);
            GameObject.Find("MiniGames1").GetComponent<SystemMiniGames>().Score();
            GameObject.Find("MiniGames1").GetComponent<SystemMiniGames>().EarnedCoins(prize);
            reward.text = "+" + prize.ToString();
            gameObject.GetComponent<Animator>().SetBool("go", true);
        }
        else if (gameObject.name == "WarBoxGold(Clone)")
         {
            
            prize = UnityEngine.Random.Range(20, 120);
            GameObject.Find("MiniGames1").GetComponent<SystemMiniGames>().Score();
            GameObject.Find("MiniGames1").GetComponent<SystemMiniGames>().EarnedCoins(prize);
            reward.text = "+" + prize.ToString();
            gameObject.GetComponent<Animator>().SetBool("go", true);
         }
        else
        {
            GameObject.Find("MiniGames1").GetComponent<SystemMiniGames>().Missing();
            Destroy(gameObject);
            
        }
    }
    public void DestroyObj()
    {
        Destroy(gameObject);
        
    }
   
     
   
}
