/*
 * Switches a group of panels: ObiAcrtiv hides every entry of obj, then shows activeObj, so
 * activeObj ends up active even if it is also in the list.
 */
using UnityEngine;

public class ObjActive : MonoBehaviour
{
    public GameObject[] obj;
    public GameObject activeObj;
    
    public void  ObiAcrtiv()
    {
       for(int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(false);
        }
        activeObj.SetActive(true);

    }
}
