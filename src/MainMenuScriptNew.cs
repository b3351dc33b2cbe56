/*
 * Main menu: Start resets time, initializes Unity Ads and counts menu visits in PlayerPrefs to
 * offer a rating dialog until the player rates. The free mode and level mode buttons save
 * ModeSelection before loading their scene. Escape or Quit opens an exit dialog and shows an ad,
 * preferring Unity Ads over the interstitial.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour {

	public GameObject MainMenuButtons;
	public GameObject RateUsDialog;
	public GameObject ExitDialog;
	// Use this for initialization
	void Awake ()
	{
		
	}
	void Start () {
		Time.timeScale = 1;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		RateUsDialog.SetActive(false);
		ExitDialog.SetActive(false);
		MainMenuButtons.SetActive (true);
		// The counter defaults to 1 and is incremented after the check, so the dialog appears on
		// the 3rd, 6th, 9th visit and so on. For example, the first run reads 1 and saves 2, and
		// the third run reads 3, where 3 % 3 == 0 shows the dialog.
		int showRateDialog = PlayerPrefs.GetInt("ShowRateDialog",1);
		int alreadyrated = PlayerPrefs.GetInt("AlreadyRated");
		if(alreadyrated==0 && (showRateDialog % 3==0))
		{
			ShowRateDialog();
		}
		showRateDialog ++;
		PlayerPrefs.SetInt("ShowRateDialog" , showRateDialog);
	}
	public void FreeModeButtonClicked()
	{
			PlayerPrefs.SetInt ("ModeSelection" ,0);
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();

			Application.LoadLevel ("Environment Selection");
	}
	public void PlayButtonClicked()
	{
			PlayerPrefs.SetInt ("ModeSelection" ,1);
			Application.LoadLevel ("LevelSelection");
	}
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ShowExitDialog();
		}
	}
	public void ShowRateDialog()
	{
		RateUsDialog.SetActive(true);
		MainMenuButtons.SetActive(false);
	}
	public void LikeButtonClicked()
	{
		// Setting AlreadyRated to 1 stops the rating prompt on every later visit; Later leaves it
		// unset, so the prompt returns.
		PlayerPrefs.SetInt("AlreadyRated" ,1);
		RateUsDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
		Application.OpenURL("market://details?id=com.quatenix.commercial.bus.driving.transport");
	}
	public void LaterButtonClicked()
	{
		RateUsDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
	}
	public void ShowExitDialog()
	{
		// Falls back to the interstitial when no Unity Ads ad is ready.
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		else
		{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		MainMenuButtons.SetActive(false);
		ExitDialog.SetActive(true);
	}
	public void YesButtonClicked()
	{
		Application.Quit();
	}
	public void NoButtonClicked()
	{
		MainMenuButtons.SetActive(true);
		ExitDialog.SetActive(false);
	}
	public void QuitButtonClicked()
	{
		ShowExitDialog();
	}
	public void MoreAppsButtonClicked()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
	}
}
