/*
 * On enable, shows the stored percentage for nameWeapon and hides panelNo; with no key, nothing
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class DropCheck : MonoBehaviour
{
	private void OnEnable()
	{
		if (PlayerPrefs.HasKey(this.nameWeapon))
		{
			this.panelNo.SetActive(false);
			// Inventori adds 100 per drop, so eleven drops store 1100 and show 999 %.
			if (PlayerPrefs.GetInt(this.nameWeapon) > 999)
			{
				this.textInterest.text = "999 %";
			}
			else
			{
				this.textInterest.text = PlayerPrefs.GetInt(this.nameWeapon).ToString() + " %";
			}
			Debug.Log(this.nameWeapon);
			return;
		}
		Debug.Log("No Drop");
	}

	public string nameWeapon;

	public Text textInterest;

	public GameObject panelNo;
}
