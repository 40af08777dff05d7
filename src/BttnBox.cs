/*
 * Hands idBox and pricentBox to the Games panel's WarBox, then shows the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BttnBox : MonoBehaviour
{
	private void Start()
	{
		// Canvas/Main/Games must exist at Start; if any link is missing, this chain throws.
		this.gamesBox = GameObject.Find("Canvas").transform.Find("Main").transform.Find("Games").gameObject;
	}

	private void Update()
	{
	}

	public void ChoiceBox()
	{
		this.gamesBox.GetComponent<WarBox>().ContentBox(this.idBox, this.pricentBox);
		this.gamesBox.SetActive(true);
	}

	public int idBox;

	private GameObject gamesBox;

	public int pricentBox = 60;
}
