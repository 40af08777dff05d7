/*
 * Holds the box mini game's round state. Score and EarnedCoins collect hits and coins from tapped
 * boxes. Missing counts misses and, at three, stops SpavnBox, computes XP and fills the game-over
 * panel. ResetGames and OpenMenu pay the round's coins to Coins and its XP to Profil, then start a
 * fresh round. OpenMenu also hides the mini game.
 */
using UnityEngine;
using UnityEngine.UI;

public class SystemMiniGames : MonoBehaviour
{
    public Text scoreText;
    public GameObject gameOver;
    /// <summary>
    /// score and earnedCoins start at offsets of 3 and 159, and every read subtracts them, so a
    /// fresh round shows 0 score and 0 coins.
    /// </summary>
    private int score = 3;
    private int missing;
    private int xp;
    private int earnedCoins = 159;
    private SpavnBox scriptSpawnBox;
    void Start()
    {
        scoreText.text = "score: 0";
        scriptSpawnBox =  transform.Find("Games").transform.Find("PanelSpavnPoint").GetComponent<SpavnBox>();
       
    }


    public void Missing()
    {
        missing += 1;
        // The games check makes misses after game over only count, so the end-of-round work runs
        // once per round.
        if(missing >= 3 && scriptSpawnBox.games)
        {
            gameOver.SetActive(true);
            scriptSpawnBox.games = false;
            // XP is the shown score times a random 100..199; for example, 5 hits and a roll of 150
            // give 750.
            xp = (score-3) * UnityEngine.Random.Range(100, 200);
            GameOver();
            
        }
    }

    public void Score()
    {
        score += 1;
        int shownScore = score - 3;
        scoreText.text = "score: " + shownScore.ToString();

    }

    public void ResetGames()
    {
        // Coins are read before ResetRound restores the offset; read afterwards, the payout would
        // be 0. ResetRound also sets games back to true, which restarts spawning.
        int coins = earnedCoins - 159;
        ResetRound();  
        GameObject.Find("System").GetComponent<Coins>().AddCoins(coins);
        GameObject.Find("Profil").GetComponent<Profil>().AddXp(xp);
        xp = 0;
        gameOver.SetActive(false);
   
    }
    public void OpenMenu()
    {
        int coins = earnedCoins - 159;
        ResetRound();
        GameObject.Find("System").GetComponent<Coins>().AddCoins(coins);
        GameObject.Find("Profil").GetComponent<Profil>().AddXp(xp);
        xp = 0;
        gameOver.SetActive(false);
        this.gameObject.SetActive(false);
    }

    private void ResetRound()
    {
        missing = 0;
        score = 3;
        scoreText.text = "score: 0";
        scriptSpawnBox.games = true;
        scriptSpawnBox.spawnTime = 1.2f;
        earnedCoins = 159;
    }

    public void EarnedCoins(int coins)
    {
        earnedCoins += coins;
    }
    
    private void GameOver()
    {
        int coins = earnedCoins - 159;
        gameOver.transform.Find("PanelPrize").transform.Find("Profil").GetComponent<Text>().text = PlayerPrefs.GetString("Name");
        gameOver.transform.Find("PanelPrize").transform.Find("Mone").GetComponent<Text>().text = coins.ToString();
        gameOver.transform.Find("PanelPrize").transform.Find("Xp").GetComponent<Text>().text = xp.ToString();

    }
   
}
