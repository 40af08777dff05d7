/*
 * Cycles a VK prompt. After 300 s the Animator's VK parameter is set to 1, and 20 s later it is
 * set to 2, then the cycle repeats. A saved VK preference of 1 removes the object at start. VkOpen
 * hides the prompt, restarts the 300 s wait and opens the page in the browser.
 */
using UnityEngine;

public class VK : MonoBehaviour
{


    private float timer;
    private bool vkActive;

    // Start is called before the first frame update
    void Start()
    {
        if(PlayerPrefs.HasKey("VK")&& PlayerPrefs.GetInt("VK") == 1)
        {
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        
        if(vkActive == false)
        {
            if (timer >= 300f) 
            {  
                gameObject.GetComponent<Animator>().SetInteger("VK", 1);
                vkActive = true;
                timer = 0;
            }
        }
        else
        {
            if (timer >= 20f)
            {
                gameObject.GetComponent<Animator>().SetInteger("VK", 2);
                vkActive = false;
                timer = 0;
            }
        }
    }

    public void VkOpen()
    {
        gameObject.GetComponent<Animator>().SetInteger("VK", 2);
        vkActive = false;
        timer = 0;
        Application.OpenURL("https://vk.com/sample_studio");
    }
}
