/*
 * Trigger zone that destroys whatever enters it. A regular or gold box that reaches it unopened
 * also counts as a miss in SystemMiniGames.
 */
using UnityEngine;

public class PrefabDel : MonoBehaviour
{
    public GameObject systemMiniGames;
   
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.name  == "WarBox(Clone)")
        {
            systemMiniGames.GetComponent<SystemMiniGames>().Missing();
        }
        else if(other.gameObject.name  == "WarBoxGold(Clone)")
        {
            systemMiniGames.GetComponent<SystemMiniGames>().Missing();
            
        }

            Destroy(other.gameObject);
    }



}
