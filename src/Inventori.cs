/*
 * Adds 100 to the PlayerPrefs value named by each drop, starting it at 100.
 */
using UnityEngine;

public class Inventori : MonoBehaviour
{
	public void SaveDrop(string nameDrop)
	{
		if (!PlayerPrefs.HasKey(nameDrop))
		{
			PlayerPrefs.SetInt(nameDrop, 100);
		}
		else
		{
			PlayerPrefs.SetInt(nameDrop, PlayerPrefs.GetInt(nameDrop) + 100);
		}
	}
}
