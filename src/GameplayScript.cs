/*
 * Runs one timed level: Awake loads the city prefab, and the countdown starts only after another
 * script sets the static isGameStarted flag. Update counts the time down while the static pause
 * flag of PauseMenuScript is clear, and calls ShowGameOver when the time runs out.
 * ShowGameComplete may unlock the next level in PlayerPrefs and pays cash based on the scene name.
 * Both endings set isGameComplete and slow or stop time through Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;
public class GameplayScript : MonoBehaviour
{
	/// <summary>
	/// ShowGameButtons treats indexes 0 and 1 as one control set and index 2 as another, so this
	/// array needs at least three entries.
	/// </summary>
	public GameObject[] GameButtons;
	public static bool isGameStarted;
	public static bool isGameComplete;
	public Text TimeText;
	public float LevelTime;
	private float currentTime;
	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;
	void Awake()
	{
		//Initiate City
		
		Instantiate(Resources.Load("City_envoirnment_updated" ,typeof(GameObject)));
	}
	void Start ()
	{
		isGameStarted =false;
		isGameComplete=false;
		HideGameButtons();
		currentTime=LevelTime;
	}
	public void HideGameButtons()
	{
		foreach(GameObject g in GameButtons)
		{
			g.SetActive(false);
		}
	}
	public void ShowGameButtons(){
		foreach(GameObject g in GameButtons)
		{
			g.SetActive(true);
		}
		// Controls defaults to 1 when it was never saved. Value 1 hides index 2, value 2 hides
		// indexes 0 and 1, and value 3 hides all three; any other value leaves every button shown.
		int controlType= PlayerPrefs.GetInt("Controls" , 1);
		if(controlType==1)
		{
			GameButtons[2].SetActive(false);
		}
		else if(controlType==2)
		{
			GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);
		}
		else if(controlType==3)
		{
			GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);
			GameButtons[2].SetActive(false);
		}
	}
	void Update()
	{
		if(isGameStarted && currentTime>0 && !PauseMenuScript.isGamePaused)
		{
			currentTime-=Time.deltaTime;
			TimeText.text = ToMinuteSeconds(currentTime);
		}
		else if(isGameStarted && !isGameComplete && currentTime<=0 && !PauseMenuScript.isGamePaused)
		{
			ShowGameOver();
		}
	}
	public void ShowGameOver()
	{

		GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
		isGameComplete = true;
		HideGameButtons();
		GameFailDialog.SetActive(true);
		// A time scale of 0.01 leaves time nearly frozen instead of fully stopped, unlike the zero
		// used on completion.
		Time.timeScale=0.01f;
		print("GameOver");
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	public void ShowGameComplete()
	{
		GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
		int totalLevels = PlayerPrefs.GetInt("totalLevels",1);
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel" , 1);
		// The next level unlocks only when the finished level is the highest one unlocked. For
		// example, totalLevels 3 with CurrentLevel 3 saves 4, while replaying level 2 changes
		// nothing.
		if(currentLevel==totalLevels)
		{
			totalLevels++;
			PlayerPrefs.SetInt("totalLevels" ,  totalLevels);
		}
		isGameComplete = true;
		HideGameButtons();
		GameCompleteDialog.SetActive(true);
		Time.timeScale=0;
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		// The reward is 1000 times the level number for scenes Level1 to Level10; any other scene
		// name earns no cash.
		if(Application.loadedLevelName =="Level1")
		{
			AddCash(1000);
		}
		else if(Application.loadedLevelName =="Level2")
		{
			AddCash(2000);
		}
		else if(Application.loadedLevelName =="Level3")
		{
			AddCash(3000);
		}
		else if(Application.loadedLevelName =="Level4")
		{
			AddCash(4000);
		}
		else if(Application.loadedLevelName =="Level5")
		{
			AddCash(5000);
		}
		else if(Application.loadedLevelName =="Level6")
		{
			AddCash(6000);
		}
		else if(Application.loadedLevelName =="Level7")
		{
			AddCash(7000);
		}
		else if(Application.loadedLevelName =="Level8")
		{
			AddCash(8000);
		}
		else if(Application.loadedLevelName =="Level9")
		{
			AddCash(9000);
		}
		else if(Application.loadedLevelName =="Level10")
		{
			AddCash(10000);
		}
	}
	void AddCash(int cashWin)
	{
		// A missing UserCash key reads as 0, so the first reward starts from zero.
		int userTotalCash = PlayerPrefs.GetInt("UserCash");
		userTotalCash = userTotalCash + cashWin;
		PlayerPrefs.SetInt("UserCash" ,  userTotalCash);
	}
	string ToMinuteSeconds(float time)
	{
		// The cast drops the fraction. For example, 125.7 becomes 125, which gives 2 minutes and 5
		// seconds, shown as "2 : 05".
		int intTime = (int)time;
		int minutes = intTime / 60;
		int seconds = intTime % 60;
		
		if(seconds < 10)
			return  minutes +" : 0" + seconds ;
		
		else
			return minutes +" : "+ seconds;
	}
	
}
