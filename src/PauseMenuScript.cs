using UnityEngine;
using UnityEngine.Advertisements;

public class PauseMenuScript : MonoBehaviour 
{
	public GameObject PauseDialog;
	public static bool isGamePaused;
	public GameObject buttonschecked;
	public GameObject steeringchecked;
	public GameObject tiltchecked;
	public GameObject Steering;
	public GameObject LeftButton;
	public GameObject RightButton;
	int busNo;

	void Start () 
	{
		if(PlayerPrefs.GetInt("Controls",1)==1)
		{
			//buttons
			buttonschecked.SetActive(true);
			steeringchecked.SetActive(false);
			tiltchecked.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Controls",1)==2)
		{
			//steering
			steeringchecked.SetActive(true);
			buttonschecked.SetActive(false);
			tiltchecked.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Controls",1)==3)
		{
			//Tilt
			tiltchecked.SetActive(true);
			buttonschecked.SetActive(false);
			steeringchecked.SetActive(false);
		}

		busNo =PlayerPrefs.GetInt("SelectedBus", 1);
		// Static fields keep their value across scene loads, so the flag is cleared here at the
		// start of each level.
		isGamePaused=false;
	}
	void Update () 
	{
	
	}
	public void ShowPauseDailog()
	{
		PauseDialog.SetActive(true);
		Time.timeScale=0;
	}
	public void HidePauseDialog()
	{
		PauseDialog.SetActive(false);
		Time.timeScale=1;
	}
	public void PauseButtonClicked()
	{ 
		// Setting the static flag stops GameplayScript's countdown and its game over check.
		isGamePaused=true;
		ShowPauseDailog();
		Time.timeScale=0;
		print (Time.timeScale);
		if (Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		else
		{
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
	}
	public void ResumeButtonClicked()
	{
		isGamePaused=false;
		HidePauseDialog();
	}
	public void RestartButtonClicked()
	{
		// Time.timeScale keeps its value across scene loads, so it is set back to 1 before
		// reloading or the new scene would start frozen.
		isGamePaused=false;
		Time.timeScale=1;
		Application.LoadLevel(Application.loadedLevel);
	}
	public void HomeButtonClicked()
	{
		isGamePaused=false;
		Time.timeScale=1;
		Application.LoadLevel("MainMenu");
	}
	public void ButtonsOptionClicked()
	{
		PlayerPrefs.SetInt("Controls" ,1);
		buttonschecked.SetActive(true);
		steeringchecked.SetActive(false);
		tiltchecked.SetActive(false);

		LeftButton.SetActive(true);
		RightButton.SetActive(true);
		Steering.SetActive(false);
	}
	public void SteeringOptionClicked()
	{
		PlayerPrefs.SetInt("Controls" , 2);
		buttonschecked.SetActive(false);
		steeringchecked.SetActive(true);
		tiltchecked.SetActive(false);

		LeftButton.SetActive(false);
		RightButton.SetActive(false);
		Steering.SetActive(true);
	}
	/// <summary>
	/// Tilt hides both the steering wheel and the left and right buttons, matching GameplayScript
	/// hiding all three buttons for Controls 3.
	/// </summary>
	public void TiltOptionClicked()
	{
		PlayerPrefs.SetInt("Controls", 3);
		buttonschecked.SetActive(false);
		steeringchecked.SetActive(false);
		tiltchecked.SetActive(true);
		Steering.SetActive(false);
		LeftButton.SetActive(false);
		RightButton.SetActive(false);
	}
}
