/*
 * Runs the game's screen flow across the Menu, SelectScene and GameScene scenes. Start restores
 * the saved sound setting and then branches on the active scene name: it plays the menu intro, or
 * it shows only the girl picked in SelectScene. Every frame Update copies nextscr into the curtain
 * Animator, so coroutines drive the curtain just by setting nextscr around scene loads and girl
 * swaps. girl1 reaches this class through the static instance field set in Awake and reports to it
 * through DoneGirl1, ChangeTheme2 and ReadytoFinal. The static theme field carries the choice from
 * SelectScene into GameScene, and g1done and g2done decide when the final comparison runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using TMPro;

public class Control : MonoBehaviour {

	/// <summary>
	/// Awake sets this, so girl1 can reach the current scene's Control from its own Start onward.
	/// Each scene's Control replaces the previous one.
	/// </summary>
	public static Control instance = null;

	AudioSource sounds;
	public AudioClip buttonsd;
	public Toggle soundBtn;
	/// <summary>
	/// MuteSound flips this. It starts false in every scene and is not loaded from the saved
	/// setting.
	/// </summary>
	bool mute;

	public GameObject Girl1;
	public GameObject Girl2;
	public GameObject startBtn;
	public GameObject setBoard;
	public GameObject adBoard;
	public GameObject bedRoom;
	public GameObject themBtn1;
	public GameObject themBtn2;
	public GameObject GirlList1;
	public GameObject GirlList2;
	public GameObject curtain;
	public GameObject doneBtn1;
	public GameObject doneBtn2;
	public GameObject exitBtn;
	public GameObject exitBoard;
	public GameObject moreBtn;
	public GameObject replayBtn;
	public GameObject pointBoard1;
	public GameObject pointBoard2;
	public GameObject Fireworks;
	public GameObject promoAds;

	public TextMeshProUGUI result1Text;
	public TextMeshProUGUI result2Text;

	/// <summary>
	/// Per-frame counters for the score count-up in Update. They start at zero each time GameScene
	/// loads.
	/// </summary>
	int run1;
	int run2;

	bool girlbu;

	/// <summary>
	/// Being static, the value set by StartTheme1 or StartTheme2 survives the load of GameScene.
	/// True starts with Girl1 and false starts with Girl2.
	/// </summary>
	public static bool theme;
	public static int noads;

	Animator anim;

	/// <summary>
	/// Update pushes this into the curtain Animator's nextmv parameter every frame. Coroutines set
	/// it true before a scene load or girl swap, and false once the new view is ready.
	/// </summary>
	public bool nextscr;
	/// <summary>
	/// These are set by DoneGirl1 and DoneGirl2. girl1 stops refreshing its done button once g1done
	/// is true, and it reads g2done to choose between the final look and switching girls.
	/// </summary>
	public bool g1done;
	public bool g2done;

	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start (){
		
		promoAds = GameObject.Find ("PromoAds");
		
		sounds = GetComponent<AudioSource> ();
		anim = curtain.GetComponent<Animator> ();

		// A stored 1 means sound on and any other stored value mutes. If no value has been saved,
		// the volume is left unchanged.
		if (PlayerPrefs.HasKey ("GameSound")) {
			int number = PlayerPrefs.GetInt ("GameSound");
			if (number == 1) {
				AudioListener.volume = 1;
			} else {
				AudioListener.volume = 0;
			}
		}

		if (SceneManager.GetActiveScene().name == "Menu") {
			if (PlayerPrefs.HasKey ("GameSound")) {
				int number = PlayerPrefs.GetInt ("GameSound");
				if (number == 1) {
					// The toggle is on when sound is muted, which is the reverse of the stored
					// value.
					soundBtn.GetComponent<Toggle> ().isOn = false;
				} else {
					soundBtn.GetComponent<Toggle> ().isOn = true;
				}
			}
			StartCoroutine (MenuStart ());
		}

		if (SceneManager.GetActiveScene().name == "GameScene") {

			// Only the chosen girl, her item list and her done button stay visible. GirlTheme1 and
			// GirlTheme2 bring in the other girl later.
			if(theme) {
				Girl2.SetActive(false);
				GirlList2.SetActive(false);
				doneBtn2.SetActive(false);
			} else {
				Girl1.SetActive(false);
				GirlList1.SetActive(false);
				doneBtn1.SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
			
		// Because this runs every frame, a coroutine only has to change nextscr to move the
		// curtain.
		anim.SetBool ("nextmv", nextscr);

		if (SceneManager.GetActiveScene().name == "Menu") {
			// The two girls slide toward each other until Girl1's x reaches -4.24. Both are then
			// snapped to fixed resting spots, so a long frame cannot leave them past their marks.
			if(girlbu) {
				Girl1.transform.Translate(Vector3.right * 7 * Time.deltaTime);
				Girl2.transform.Translate(Vector3.left * 7.5f * Time.deltaTime);
				if(Girl1.transform.position.x >= -4.24f){
					girlbu = false;
					Girl1.transform.position = new Vector3(-4.24f, -2.06f);
					Girl2.transform.position = new Vector3(4.57f, -2.01f);
				}
			}

			// GetKey is true on every frame the key is held, so QuitGame can be called repeatedly.
			if (Input.GetKey(KeyCode.Escape))
			{
				QuitGame();
			}
		}

		if (SceneManager.GetActiveScene().name == "GameScene") {
			// While a board is active, the counter rises by one per frame and is displayed.
			// Example: with totalp 71 the text reads 1, 2 … 70 and then stays at 71, even though
			// run1 keeps growing.
			if(pointBoard1 && pointBoard1.activeSelf) {
				run1++;
				result1Text.text = run1.ToString ();
				if(run1 >= Girl1.GetComponent<girl1>().totalp){
					result1Text.text = Girl1.GetComponent<girl1>().totalp.ToString();
				}
			}

			if(pointBoard2 && pointBoard2.activeSelf) {
				run2++;
				result2Text.text = run2.ToString ();
				if(run2 >= Girl2.GetComponent<girl2>().totalp){
					result2Text.text = Girl2.GetComponent<girl2>().totalp.ToString();
				}
			}
		}
	}

	public void PlayButtonSd(){
		sounds.PlayOneShot (buttonsd);
	}

	IEnumerator MenuStart() {
		yield return new WaitForSeconds(0.5f);
		girlbu = true;
		yield return new WaitForSeconds(1.5f);
		sounds.PlayOneShot (buttonsd);
		startBtn.SetActive(true);
	}

	public void MuteSound(){
		mute = !mute;
		
		if (mute ) {
			AudioListener.volume = 0;
			PlayerPrefs.SetInt ("GameSound", 0);
			PlayerPrefs.Save ();
		} else if (!mute){
			AudioListener.volume = 1;
			PlayerPrefs.SetInt ("GameSound", 1);
			PlayerPrefs.Save ();
		}
	
	}

	/// <summary>
	/// The board is shown when the argument is false and hidden when it is true, so the value bound
	/// to the button decides whether it opens or closes.
	/// </summary>
	public void ShowSetBoard (bool setbu){
		sounds.PlayOneShot (buttonsd);
		setbu = !setbu;
		setBoard.SetActive(setbu);
	}

	/// <summary>
	/// adBoard and setBoard are always set to opposite states.
	/// </summary>
	public void ShowAdBoard (bool adbu){
		sounds.PlayOneShot (buttonsd);
		adbu = !adbu;
		adBoard.SetActive(adbu);
		setBoard.SetActive(!adbu);
	}

	public void PrivacyURL(){
		sounds.PlayOneShot (buttonsd);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fashiongame");
	}

	public void QuitGame() 
	{
		//For Quit the application
		Application.Quit();
		
		PlayerPrefs.DeleteAll ();
	}

	public void MoreGames(){
		sounds.PlayOneShot (buttonsd);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.fashiongame");
	}

	public void BackMenu(){
		sounds.PlayOneShot (buttonsd);
		StartCoroutine (ExittoMenu ());
	}

	IEnumerator ExittoMenu(){
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("Menu");
	}

	public void SelectState(){
		sounds.PlayOneShot (buttonsd);
		StartCoroutine (StartSelectState ());
	}

	/// <summary>
	/// The button hides after 1 s, the curtain starts after another 0.5 s, and the scene loads 2 s
	/// later.
	/// </summary>
	IEnumerator StartSelectState(){
		yield return new WaitForSeconds(1);
		startBtn.SetActive (false);
		yield return new WaitForSeconds(0.5f);
		nextscr = true;
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("SelectScene");
		// The lines after LoadScene still run, because the load completes at the end of the frame.
		// The interstitial is requested only when Start found an object named PromoAds.
		if(promoAds){
			Ads.ad.ShowInterstitialAds ();
		}
	}

	public void SelectTheme1(){
		sounds.PlayOneShot (buttonsd);
		StartCoroutine (StartTheme1 ());
	}

	public void SelectTheme2(){
		sounds.PlayOneShot (buttonsd);
		StartCoroutine (StartTheme2 ());
	}

	/// <summary>
	/// Uses the same 1 s, 1 s, 2 s timing as StartTheme2 and differs only in the theme value and
	/// which button it hides.
	/// </summary>
	IEnumerator StartTheme1(){
		yield return new WaitForSeconds(1);
		themBtn1.SetActive (false);
		yield return new WaitForSeconds(1);
		theme = true;
		nextscr = true;
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("GameScene");
	}

	IEnumerator StartTheme2(){
		yield return new WaitForSeconds(1);
		themBtn2.SetActive (false);
		yield return new WaitForSeconds(1);
		theme = false;
		nextscr = true;
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("GameScene");
	}

	public void HitExitBoard (bool exit){
		sounds.PlayOneShot (buttonsd);
		exit = !exit;
		exitBoard.SetActive (exit);
	}

	public void DoneGirl1(){
		g1done = true;
	}

	public void DoneGirl2(){
		g2done = true;
	}

	public void ChangeTheme1(){
		StartCoroutine (GirlTheme1 ());
	}

	public void ChangeTheme2(){
		StartCoroutine (GirlTheme2 ());
	}

	/// <summary>
	/// The swap happens while nextscr is true, between 1 s and 3 s. Girl1 and her list appear,
	/// Girl2's set is hidden, and doneBtn2 is switched off so only the current girl's button can
	/// show.
	/// </summary>
	IEnumerator GirlTheme1(){
		yield return new WaitForSeconds(1);
		nextscr = true;
		yield return new WaitForSeconds(2);
		nextscr = false;
		Girl2.SetActive (false);
		GirlList2.SetActive (false);
		Girl1.SetActive (true);
		GirlList1.SetActive(true);
		doneBtn2.SetActive (false);
	}

	IEnumerator GirlTheme2(){
		yield return new WaitForSeconds(1);
		nextscr = true;
		yield return new WaitForSeconds(2);
		nextscr = false;
		Girl2.SetActive (true);
		GirlList2.SetActive (true);
		Girl1.SetActive (false);
		GirlList1.SetActive (false);
		doneBtn1.SetActive (false);
	}

	/// <summary>
	/// girl1 calls this once both girls are done. Both done buttons are hidden at once, before the
	/// 10-second FinalLook sequence begins.
	/// </summary>
	public void ReadytoFinal(){
		nextscr = true;
		doneBtn2.SetActive (false);
		doneBtn1.SetActive (false);
		StartCoroutine (FinalLook ());

	}

	IEnumerator FinalLook(){
		yield return new WaitForSeconds(1);
		Girl1.SetActive (false);
		Girl2.SetActive (false);
		GirlList1.SetActive (false);
		GirlList2.SetActive (false);

		yield return new WaitForSeconds(2);
		// With the bedroom and exit button hidden, the curtain reopens on the result view.
		bedRoom.SetActive(false);
		exitBtn.SetActive (false);
		nextscr = false;
		yield return new WaitForSeconds(1);
		Girl1.SetActive (true);
		Girl2.SetActive (true);
		// Girl2 is moved to a fixed spot for the side-by-side result. Girl1 keeps her current
		// position.
		Girl2.transform.position = new Vector3 (1, -0.59f, 77.6f);
		yield return new WaitForSeconds(2);
		// Activating the boards starts the count-up in Update.
		pointBoard1.SetActive (true);
		pointBoard2.SetActive (true);
		yield return new WaitForSeconds(2);

		// Fireworks are shown in both cases. Only when Girl1's total is not strictly higher, ties
		// included, are they moved to (4.82, 0).
		if (Girl1.GetComponent<girl1> ().totalp > Girl2.GetComponent<girl2> ().totalp) {
			Fireworks.SetActive (true);
		} else {
			Fireworks.SetActive(true);
			Fireworks.transform.position = new Vector2(4.82f,0);
		}
		yield return new WaitForSeconds(2);
		moreBtn.SetActive (true);
		replayBtn.SetActive (true);
	}

}
