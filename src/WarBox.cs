/*
 * Drives the box purchase screen. ContentBox shows the chosen box's items and a ladder of prices.
 * BuyBox buys up to five boxes through Coins, and DropBox spawns the bought boxes one every half
 * second. OpenBox rolls a drop for each bought box, records it in Inventori or as XP on Profil,
 * and resets the screen. numberBox, the count of boxes bought, links these steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarBox : MonoBehaviour
{
    private Coins Coins;
    /// <summary>
    /// Price labels: index 0 shows the next price to pay, and index k shows the price of the k-th
    /// box. BuyBox reads the cost back from these texts.
    /// </summary>
    public GameObject[] pricentText;
    public GameObject bttnBuy;
    public GameObject bttnOpen;
    public Image[] contentBox = new Image[8];
    public Box[] box; 

    public GameObject boxPrefabs;
    public GameObject spawnPoint;
    public GameObject prefabsTape;

    private int pricents;
    private int numberBox;
    private int generatedBox;
    private int boxNumbers;
    /// <summary>
    /// Starts above 0.5, so the first box after DropBox appears on the next frame; OpenBox restores
    /// this value.
    /// </summary>
    private float timerSpawnBox = 1;
    private float timer;
    private bool startTimer;
    private bool spawnBox;

    // Start is called before the first frame update
    void Start()
    {
        Coins = GameObject.Find("System").GetComponent<Coins>();

    }
   
    // Update is called once per frame
    void Update()
    {
        // Waits 2 s after a purchase, then plays the WarBox animation. A purchase made during the
        // wait restarts it, because BuyBox zeroes timer.
        if (startTimer == true)
        {
            timer += Time.deltaTime;
            if (timer > 2)
            {
                gameObject.transform.Find("WarBox").transform.Find("BoxAnimation").GetComponent<Animator>().Play("WarBox");
                startTimer = false;
                timer = 0;
            }
        }

        // Spawns one boxPrefabs under spawnPoint every 0.5 s until generatedBox reaches numberBox;
        // three bought boxes take about 1 s.
        if (spawnBox == true)
        {
            timerSpawnBox += Time.deltaTime;
            if (timerSpawnBox > 0.5f)
            {
                if (generatedBox < numberBox)
                {
                    Instantiate(boxPrefabs, spawnPoint.transform.position, Quaternion.identity, spawnPoint.transform);
                    timerSpawnBox = 0;
                    generatedBox += 1;
                }
                else
                {
                    spawnBox = false;
                }
            }
        }
        
    }
    
    /// <summary>
    /// Stores the box index and base price for OpenBox, fills the preview and writes the price
    /// ladder. Labels 0 and 1 get the base price and each later label is 3 lower, so base 50 gives
    /// 50, 50, 47, 44, 41, 38.
    /// </summary>
    public void ContentBox(int boxNumber, int pricentBox)
    {
        boxNumbers = boxNumber;
        pricents = pricentBox;
        int price = pricentBox;
    
        for (int i = 0;  i < box[boxNumber].items.Length; i++)
        {
            contentBox[i].sprite = box[boxNumber].items[i];
        }
        for (int i = 0; i < pricentText.Length; i++)
        {
           
            pricentText[i].GetComponent<Text>().text = price.ToString();
            if(i != 0)
            {
                price -= 3;
            }
           
        }
       gameObject.transform.Find("Content").transform.Find("1").transform.Find("Name").GetComponent<Text>().text = box[boxNumbers].itemsNameGroups1[0];

    }
    
    /// <summary>
    /// Buys the next box only if Coins.AbundanceCoins accepts the price on label numberBox+1. It
    /// then takes the coins, disables the close button, starts the animation wait and advances
    /// numberBox. A refused purchase changes nothing. At five boxes the buy button is disabled.
    /// </summary>
    public void BuyBox(Button close)
    {
        if (numberBox != 5)
        {
            
            if (Coins.AbundanceCoins(int.Parse(pricentText[numberBox + 1].GetComponent<Text>().text)))
            {

                close.enabled = false;
                Coins.AwayCoins(int.Parse(pricentText[numberBox+ 1].GetComponent<Text>().text));
                startTimer = true;
                numberBox += 1;
                timer = 0;

                if (numberBox != 5)
                {
                    
                    // Label 0 now mirrors the next box's price; the just-bought label stops
                    // animating and turns white, and the highlight moves on.
                    pricentText[0].GetComponent<Text>().text = pricentText[numberBox+1].GetComponent<Text>().text;
                    pricentText[numberBox].GetComponent<Animator>().enabled = false;
                    pricentText[numberBox].GetComponent<Text>().color = Color.white;
                    pricentText[numberBox+1].GetComponent<Animator>().enabled = true;
                    
                }
            }
           


           
        }
       
       
        if (numberBox == 5)
        {
            bttnBuy.GetComponent<Button>().enabled = false;
        }

    }
    
    public void DropBox()
    {
        spawnBox = true;
    }

    public void OpenBox()
    {
        Inventori inventori = GameObject.Find("System").GetComponent<Inventori>();
        int randomDrop = 0;
        for (int i = 0; i < numberBox; i++)
        {
            randomDrop = Random.Range(0, 1000);
            GameObject tape = Instantiate(prefabsTape, spawnPoint.transform.position, Quaternion.identity, transform.Find("Panel").transform.Find("Open").transform);
            // Rolls 0..50 (about 5%) give the top prize. In a gold box, 11..20 give groups1[0] and
            // the rest of the band give groups1[1]; a regular box always gives groups1[0]. Each
            // prize is saved with Inventori.SaveDrop.
            if (randomDrop <= 50) 
            {
                if (box[boxNumbers].gold) 
                {
                    if(randomDrop > 10 && randomDrop <= 20)
                    {
                        tape.transform.Find("Panel").transform.Find("Items1").GetComponent<Image>().sprite = box[boxNumbers].groups1[0];
                        tape.transform.Find("Panel").transform.Find("Items1").transform.Find("Name").GetComponent<Text>().text = box[boxNumbers].itemsNameGroups1[0];
                        inventori.SaveDrop(box[boxNumbers].itemsNameGroups1[0]);
                        Debug.Log("Главный приз! gold");
                    }
                    else
                    {
                        tape.transform.Find("Panel").transform.Find("Items1").GetComponent<Image>().sprite = box[boxNumbers].groups1[1];
                        tape.transform.Find("Panel").transform.Find("Items1").transform.Find("Name").GetComponent<Text>().text = box[boxNumbers].itemsNameGroups1[1];
                        inventori.SaveDrop(box[boxNumbers].itemsNameGroups1[1]);
                        Debug.Log("Главный приз! gold");
                    }
                }
                else
                {
                    tape.transform.Find("Panel").transform.Find("Items1").GetComponent<Image>().sprite = box[boxNumbers].groups1[0];
                    tape.transform.Find("Panel").transform.Find("Items1").transform.Find("Name").GetComponent<Text>().text = box[boxNumbers].itemsNameGroups1[0];
                    inventori.SaveDrop(box[boxNumbers].itemsNameGroups1[0]);
                    Debug.Log("Главный приз!");
                }
                
            }
            else if (randomDrop > 50 && randomDrop <= 400)
            {
                // Rolls 51..400 (35%) give a middle item. Range excludes its top, so a gold box
                // draws indices 2 to Length-2 and a regular box 1 to Length-2; with Length 6 these
                // are 2..4 and 1..4.
                if (box[boxNumbers].gold)
                {
                    int f = Random.Range(2, box[boxNumbers].groups1.Length - 1);
                    tape.transform.Find("Panel").transform.Find("Items1").GetComponent<Image>().sprite = box[boxNumbers].groups1[f];
                    tape.transform.Find("Panel").transform.Find("Items1").transform.Find("Name").GetComponent<Text>().text = box[boxNumbers].itemsNameGroups1[f];
                    inventori.SaveDrop(box[boxNumbers].itemsNameGroups1[f]);
                    Debug.Log("Приз 2! gold");
                }
                else
                {
                    int f = Random.Range(1, box[boxNumbers].groups1.Length - 1);
                    tape.transform.Find("Panel").transform.Find("Items1").GetComponent<Image>().sprite = box[boxNumbers].groups1[f];
                    tape.transform.Find("Panel").transform.Find("Items1").transform.Find("Name").GetComponent<Text>().text = box[boxNumbers].itemsNameGroups1[f];
                    inventori.SaveDrop(box[boxNumbers].itemsNameGroups1[f]);
                    Debug.Log("Приз 2!");
                }
                
            }
            else
            {
               
                // Rolls 401..999 (about 60%) show the last groups1 image and award 150 to 4999 XP
                // instead of an item; the amount stands in as the name.
                tape.transform.Find("Panel").transform.Find("Items1").GetComponent<Image>().sprite = box[boxNumbers].groups1[box[boxNumbers].groups1.Length - 1];
                int f = Random.Range(150, 5000);
                tape.transform.Find("Panel").transform.Find("Items1").transform.Find("Name").GetComponent<Text>().text = f.ToString();
                GameObject.Find("Profil").GetComponent<Profil>().AddXp(f);
                Debug.Log(f);
            }

            // The groups2 item is only shown on the tape; it is not saved to Inventori.
            int q = Random.Range(0, box[boxNumbers].groups2.Length);
            tape.transform.Find("Panel").transform.Find("Items2").GetComponent<Image>().sprite = box[boxNumbers].groups2[q];
            tape.transform.Find("Panel").transform.Find("Items2").transform.Find("Name").GetComponent<Text>().text = box[boxNumbers].itemsNameGroups2[q];
        }
        // AddXp only updates the number, so the rank icon is recomputed once, after all rolls.
        GameObject.Find("Profil").GetComponent<Profil>().LoadRang();

        pricentText[0].GetComponent<Text>().text = pricents.ToString();
        // Stops the highlight on the label that is animating: label 5 after five purchases,
        // otherwise label numberBox+1.
        if (numberBox == 5)
        {
            pricentText[numberBox].GetComponent<Animator>().enabled = false;
            pricentText[numberBox].GetComponent<Text>().color = Color.white;
          
        }
        else
        {
            pricentText[numberBox+1].GetComponent<Animator>().enabled = false;
            pricentText[numberBox+1].GetComponent<Text>().color = Color.white;
        }
        numberBox = 0;
        generatedBox = 0;
        timer = 0;
        timerSpawnBox = 1;
        startTimer = false;
        spawnBox = false;
        // numberBox is now 0, so this highlights label 1 again, the first box's price.
        pricentText[numberBox+1].GetComponent<Animator>().enabled = true;
        bttnBuy.GetComponent<Button>().enabled = true;
        bttnOpen.GetComponent<Button>().enabled = false;
        foreach (Transform element in spawnPoint.transform)
        {
            Destroy(element.gameObject);
        }
    }
  
    /// <summary>
    /// Clears the result tapes that OpenBox left under Panel/Open.
    /// </summary>
    public void Ok()
    {
        foreach (Transform element in transform.Find("Panel").transform.Find("Open").transform)
        {
            Destroy(element.gameObject);
        }
    }
}
