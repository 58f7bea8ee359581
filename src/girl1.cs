/*
 * Handles one girl's dress-up in ten item categories. Each category is a set of toggles paired by
 * index with a sprite array. Every frame, Update copies the sprite of any selected toggle onto a
 * scene object found by name. It also shows the done button only once the outfit has either a
 * dress or both a shirt and pants. The toggle handlers play the button sound, re-score their
 * category and sum all categories into totalp, which Control counts up and compares at the end. A
 * dress excludes a shirt and pants, and either of those excludes a dress, by resetting the other
 * group to its toggle 0. NextList and BackList page through five panels of buttons. DoneChange
 * hands control back to Control.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class girl1 : MonoBehaviour {

	public GameObject hairList;
	public GameObject dressList;
	public GameObject shirtList;
	public GameObject panList;
	public GameObject shoeList;
	public GameObject glassList;
	public GameObject topList;
	public GameObject handList;
	public GameObject neckList;
	public GameObject earList;
	public GameObject Dress;
	public GameObject Pan;
	public GameObject Shirt;
	public GameObject doneBtn1;


	/// <summary>
	/// Entry i is shown when toggle i of the same category is on, so each array needs at least as
	/// many sprites as its category has toggles.
	/// </summary>
	public Sprite[] Hairs;
	public Sprite[] Shirts;
	public Sprite[] Pans;
	public Sprite[] Dresses;
	public Sprite[] Shoes;
	public Sprite[] Ears;
	public Sprite[] Tops;
	public Sprite[] Necks;
	public Sprite[] Hands;
	public Sprite[] Glasses;

	/// <summary>
	/// Start fills these in hierarchy order. That order is what pairs each toggle with a sprite
	/// index and a point value.
	/// </summary>
	Toggle[] allhairs;
	Toggle[] allshirts;
	Toggle[] allpans;
	Toggle[] alldresses;
	Toggle[] allshoes;
	Toggle[] allears;
	Toggle[] allnecks;
	Toggle[] alltops;
	Toggle[] allglasses;
	Toggle[] allhands;

	ToggleGroup DressTG;
	ToggleGroup ShirtTG;
	ToggleGroup PanTG;

	/// <summary>
	/// Five panels of category buttons. Only the panel at index change is shown at full scale.
	/// </summary>
	public GameObject[] List1;
	public GameObject[] List2;
	public GameObject[] List3;
	public GameObject[] List4;
	public GameObject[] List5;

	/// <summary>
	/// Index of the visible panel, from 0 to 4, where 0 is List1.
	/// </summary>
	int change;

	/// <summary>
	/// Per-category scores. totalp is only refreshed when CheckPoints runs.
	/// </summary>
	int hairp;
	int dressp;
	int shirtp;
	int panp;
	int shoep;
	int earp;
	int handp;
	int neckp;
	int topp;
	int glassp;
	public int totalp;

	// Use this for initialization
	void Start () {
		// Without the true argument, inactive toggles are skipped, which would shift the indexes
		// of every later toggle in that list.
		allhairs = hairList.GetComponentsInChildren<Toggle>();
		alldresses = dressList.GetComponentsInChildren<Toggle>();
		allshirts = shirtList.GetComponentsInChildren<Toggle>();
		allpans = panList.GetComponentsInChildren<Toggle>();
		allshoes = shoeList.GetComponentsInChildren<Toggle>();
		allears = earList.GetComponentsInChildren<Toggle>();
		// The true argument also collects inactive toggles. This keeps glasses, necks and tops
		// aligned with their sprites and scores even when some toggles start hidden.
		allglasses = glassList.GetComponentsInChildren<Toggle>(true);
		allnecks = neckList.GetComponentsInChildren<Toggle>(true);
		alltops = topList.GetComponentsInChildren<Toggle>(true);
		allhands = handList.GetComponentsInChildren<Toggle>();

		DressTG = dressList.GetComponent<ToggleGroup> ();
		ShirtTG = shirtList.GetComponent<ToggleGroup> ();
		PanTG = panList.GetComponent<ToggleGroup> ();

		// Only List1 starts visible. Panels are hidden by zero scale, so their objects stay
		// active.
		foreach (GameObject child in List1) {
			child.transform.localScale = new Vector3 (1, 1, 1);
		}

		foreach (GameObject child in List2) {
			child.transform.localScale = new Vector3 (0, 0, 0);
		}

		foreach (GameObject child in List3) {
			child.transform.localScale = new Vector3 (0, 0, 0);
		}

		foreach (GameObject child in List4) {
			child.transform.localScale = new Vector3 (0, 0, 0);
		}

		foreach (GameObject child in List5) {
			child.transform.localScale = new Vector3 (0, 0, 0);
		}

		// The outfit the toggles start with is scored here, so totalp is valid before any click.
		CheckHairPoints ();
		CheckDressPoints ();
		CheckShirtPoints ();
		CheckPanPoints ();
		CheckShoePoints ();
		CheckGlassPoints ();
		CheckTopPoints ();
		CheckEarPoints ();
		CheckHandPoints ();
		CheckNeckPoints ();
		CheckPoints ();
	}

	// Update is called once per frame
	void Update () {
		// If more than one toggle in a category is on, the last one in the loop wins. The target
		// object is looked up by name on every frame.
		for (int i = 0; i < allhairs.Length; i++) {
			if (allhairs[i].isOn){
				GameObject.Find("Hair1").GetComponent<SpriteRenderer>().sprite = Hairs[i];
			}
		}

		for (int i = 0; i < allshirts.Length; i++) {
			if (allshirts[i].isOn){
				GameObject.Find("Shirt1").GetComponent<SpriteRenderer>().sprite = Shirts[i];
			}
		}

		for (int i = 0; i < allpans.Length; i++) {
			if (allpans[i].isOn){
				GameObject.Find("Pan1").GetComponent<SpriteRenderer>().sprite = Pans[i];
			}
		}

		for (int i = 0; i < alldresses.Length; i++) {
			if (alldresses[i].isOn){
				GameObject.Find("Dress1").GetComponent<SpriteRenderer>().sprite = Dresses[i];
			}
		}
		
		for (int i = 0; i < allshoes.Length; i++) {
			if (allshoes[i].isOn){
				GameObject.Find("Shoe1").GetComponent<SpriteRenderer>().sprite = Shoes[i];
			}
		}

		for (int i = 0; i < allears.Length; i++) {
			if (allears[i].isOn){
				GameObject.Find("Ear1").GetComponent<SpriteRenderer>().sprite = Ears[i];
			}
		}

		for (int i = 0; i < allhands.Length; i++) {
			if (allhands[i].isOn){
				GameObject.Find("Hand1").GetComponent<SpriteRenderer>().sprite = Hands[i];
			}
		}

		for (int i = 0; i < allnecks.Length; i++) {
			if (allnecks[i].isOn){
				GameObject.Find("Neck1").GetComponent<SpriteRenderer>().sprite = Necks[i];
			}
		}

		for (int i = 0; i < alltops.Length; i++) {
			if (alltops[i].isOn){
				GameObject.Find("Top1").GetComponent<SpriteRenderer>().sprite = Tops[i];
			}
		}

		for (int i = 0; i < allglasses.Length; i++) {
			if (allglasses[i].isOn){
				GameObject.Find("Glass1").GetComponent<SpriteRenderer>().sprite = Glasses[i];
			}
		}

		// Tracing both tests, the button stays hidden whenever no real dress is chosen and either
		// the shirt or the pants is missing or at 0. It appears for any dress from 1 up, or for a
		// real shirt together with real pants. Once g1done is set, it is no longer touched here.
		if (!Control.instance.g1done) {
			if ((!DressTG.AnyTogglesOn () || alldresses[0].isOn) && (!ShirtTG.AnyTogglesOn () || allshirts[0].isOn)) {
				doneBtn1.SetActive (false);
			} else
			if ((!DressTG.AnyTogglesOn () || alldresses[0].isOn) && (!PanTG.AnyTogglesOn () || allpans[0].isOn)) {
				doneBtn1.SetActive (false);
			} else {
				doneBtn1.SetActive (true);
			}
		}
	}

	/// <summary>
	/// Shows the new panel and hides the one before it. Example: from 4 the index becomes 5 and
	/// wraps to 0, so List1 is shown and List5 hidden.
	/// </summary>
	public void NextList(){
		Control.instance.PlayButtonSd ();
		change++;
		if (change >= 5){
			change = 0;
		}

		if (change == 0) {
			foreach (GameObject child in List1) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List5) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
		
		if (change == 1) {
			foreach (GameObject child in List2) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List1) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}

		if (change == 2) {
			foreach (GameObject child in List3) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List2) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}

		if (change == 3) {
			foreach (GameObject child in List4) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List3) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}

		if (change == 4) {
			foreach (GameObject child in List5) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List4) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
	}

	/// <summary>
	/// Mirrors NextList going backwards. From 0 the index wraps to 4, so List5 is shown and List1
	/// hidden.
	/// </summary>
	public void BackList(){
		Control.instance.PlayButtonSd ();
		change--;
		if (change < 0){
			change = 4;
		}
		
		if (change == 0) {
			foreach (GameObject child in List1) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List2) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
		
		if (change == 1) {
			foreach (GameObject child in List2) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List3) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
		
		if (change == 2) {
			foreach (GameObject child in List3) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List4) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
		
		if (change == 3) {
			foreach (GameObject child in List4) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List5) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
		
		if (change == 4) {
			foreach (GameObject child in List5) {
				child.transform.localScale = new Vector3 (1, 1, 1);
			}
			
			foreach (GameObject child in List1) {
				child.transform.localScale = new Vector3 (0, 0, 0);
			}
		}
	}

	public void HairOn(){
		Control.instance.PlayButtonSd ();
		CheckHairPoints ();
		CheckPoints ();
	}

	/// <summary>
	/// If a shirt or pants was picked, that group is cleared and set to toggle 0, the zero-point
	/// entry, before all three categories are re-scored.
	/// </summary>
	public void DressOn (){
		Control.instance.PlayButtonSd ();
		if (ShirtTG.AnyTogglesOn ()) {
			ShirtTG.SetAllTogglesOff();
			allshirts[0].isOn = true;
		}

		if (PanTG.AnyTogglesOn ()) {
			PanTG.SetAllTogglesOff();
			allpans[0].isOn = true;
		}

		if (DressTG.AnyTogglesOn ()) {
			DressTG.ActiveToggles();
		} 

		CheckShirtPoints ();
		CheckPanPoints ();
		CheckDressPoints ();
		CheckPoints ();
	}

	/// <summary>
	/// Only a dress is reset here, so a shirt can still be combined with the current pants.
	/// </summary>
	public void ShirtOn (){
		Control.instance.PlayButtonSd ();
		if (ShirtTG.AnyTogglesOn ()) {
			ShirtTG.ActiveToggles();
		} 

		if (DressTG.AnyTogglesOn ()) {
			DressTG.SetAllTogglesOff();
			alldresses[0].isOn = true;
		}
		CheckShirtPoints ();
		CheckDressPoints ();
		CheckPoints ();
	}

	public void PanOn (){
		Control.instance.PlayButtonSd ();
		if (PanTG.AnyTogglesOn ()) {
			PanTG.ActiveToggles();
		} 

		if (DressTG.AnyTogglesOn ()) {
			DressTG.SetAllTogglesOff();
			alldresses[0].isOn = true;
		}
		CheckPanPoints ();
		CheckDressPoints ();
		CheckPoints ();
	}

	public void EarOn(){
		Control.instance.PlayButtonSd ();
		CheckEarPoints ();
		CheckPoints ();
	}

	public void GlassOn(){
		Control.instance.PlayButtonSd ();
		CheckGlassPoints ();
		CheckPoints ();
	}

	public void ShoeOn (){
		Control.instance.PlayButtonSd ();
		CheckShoePoints ();
		CheckPoints ();
	}

	public void NeckOn (){
		Control.instance.PlayButtonSd ();
		CheckNeckPoints ();
		CheckPoints ();
	}

	public void TopOn (){
		Control.instance.PlayButtonSd ();
		CheckTopPoints ();
		CheckPoints ();
	}

	public void HandOn (){
		Control.instance.PlayButtonSd ();
		CheckHandPoints ();
		CheckPoints ();
	}

	/// <summary>
	/// Hair has no zero-point entry, and its scores range from 12 to 18. If none of the first six
	/// toggles is on, hairp keeps its previous value.
	/// </summary>
	public void CheckHairPoints(){
			if (allhairs[0].isOn) {
				hairp = 12;
			} else if (allhairs[1].isOn) {
				hairp = 16;
			} else if (allhairs[2].isOn) {
				hairp = 17;
			} else if (allhairs[3].isOn) {
				hairp = 14;
			} else if (allhairs[4].isOn) {
				hairp = 15;
			} else if (allhairs[5].isOn) {
				hairp = 18;
			}
	}

	/// <summary>
	/// Toggle 0 scores 0 through a separate if, so any other dress that is also on overrides it. If
	/// no dress is on, dressp is unchanged. At least seven toggles are required.
	/// </summary>
	public void CheckDressPoints() {
		if (alldresses[0].isOn) {
			dressp = 0;
		}
		if (alldresses[1].isOn) {
			dressp = 39;
		} else if (alldresses[2].isOn) {
			dressp = 42;
		} else if (alldresses[3].isOn) {
			dressp = 38;
		} else if (alldresses[4].isOn) {
			dressp = 43;
		} else if (alldresses[5].isOn) {
			dressp = 44;
		} else if (alldresses[6].isOn) {
			dressp = 37;
		}
	}

	public void CheckShirtPoints() {
		if (allshirts[0].isOn) {
			shirtp = 0;
		}
		if (allshirts[1].isOn) {
			shirtp = 21;
		} else if (allshirts[2].isOn) {
			shirtp = 19;
		} else if (allshirts[3].isOn) {
			shirtp = 17;
		} else if (allshirts[4].isOn) {
			shirtp = 18;
		} else if (allshirts[5].isOn) {
			shirtp = 16;
		} else if (allshirts[6].isOn) {
			shirtp = 20;
		}
	}

	public void CheckPanPoints(){
		if (allpans[0].isOn) {
			panp = 0;
		}
		if (allpans[1].isOn) {
			panp = 22;
		} else if (allpans[2].isOn) {
			panp = 18;
		} else if (allpans[3].isOn) {
			panp = 17;
		} else if (allpans[4].isOn) {
			panp = 20;
		} else if (allpans[5].isOn) {
			panp = 21;
		} else if (allpans[6].isOn) {
			panp = 19;
		}
	}
	
	public void CheckShoePoints(){
		if (allshoes[0].isOn) {
			shoep = 0;
		}
		if (allshoes[1].isOn) {
			shoep = 12;
		} else if (allshoes[2].isOn) {
			shoep = 8;
		} else if (allshoes[3].isOn) {
			shoep = 10;
		} else if (allshoes[4].isOn) {
			shoep = 11;
		} else if (allshoes[5].isOn) {
			shoep = 13;
		} else if (allshoes[6].isOn) {
			shoep = 8;
		}
	}

	/// <summary>
	/// Tops need at least eight toggles, and toggle 1 gives the highest score, 10.
	/// </summary>
	public void CheckTopPoints(){
		if (alltops[0].isOn) {
			topp = 0;
		}
		if (alltops[1].isOn) {
			topp = 10;
		} else if (alltops[2].isOn) {
			topp = 5;
		} else if (alltops[3].isOn) {
			topp = 4;
		} else if (alltops[4].isOn) {
			topp = 7;
		} else if (alltops[5].isOn) {
			topp = 6;
		} else if (alltops[6].isOn) {
			topp = 8;
		} else if (alltops[7].isOn) {
			topp = 9;
		}
	}

	/// <summary>
	/// Toggles 0 to 4 give 0, 8, 7, 5 and 4 points.
	/// </summary>
	public void CheckNeckPoints(){
		if (allnecks[0].isOn) {
			neckp = 0;
		}
		if (allnecks[1].isOn) {
			neckp = 8;
		} else if (allnecks[2].isOn) {
			neckp = 7;
		} else if (allnecks[3].isOn) {
			neckp = 5;
		} else if (allnecks[4].isOn) {
			neckp = 4;
		} 
	}

	/// <summary>
	/// For glasses, and likewise for ears and hands, toggle 1 adds a fixed score and toggle 0 gives
	/// nothing.
	/// </summary>
	public void CheckGlassPoints(){
		if (allglasses[0].isOn) {
			glassp = 0;
		}
		if (allglasses[1].isOn) {
			glassp = 5;
		} 

	}

	public void CheckEarPoints(){
		if (allears[0].isOn) {
			earp = 0;
		}
		if (allears[1].isOn) {
			earp = 5;
		} 

	}

	public void CheckHandPoints(){
		if (allhands[0].isOn) {
			handp = 0;
		}
		if (allhands[1].isOn) {
			handp = 6;
		} 
		
	}

	/// <summary>
	/// Example: hair toggle 1 (16), dress toggle 2 (42), shoe toggle 5 (13) and every other
	/// category at 0 give totalp 71.
	/// </summary>
	public void CheckPoints(){
		totalp = hairp + dressp + shirtp + panp + shoep + earp + glassp + neckp + handp + topp;
	}

	public void DoneChange(){
		Control.instance.PlayButtonSd();
		StartCoroutine (ReadyNext ());
	}

	/// <summary>
	/// After 0.5 s the done button is hidden and the girl is marked done. If Girl2 is already done,
	/// the final look runs; otherwise Control swaps in Girl2.
	/// </summary>
	IEnumerator ReadyNext(){
		yield return new WaitForSeconds (0.5f);
		doneBtn1.SetActive (false);
		Control.instance.DoneGirl1 ();
		if (Control.instance.g2done) {
			Control.instance.ReadytoFinal();
		} else {
			Control.instance.ChangeTheme2();
		}
	}
}
