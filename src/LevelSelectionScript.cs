/*
 * Level picker: Start locks every entry and then unlocks the first totalLevels of them. A click
 * saves the chosen level and loads the bus selection scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelSelectionScript : MonoBehaviour {
	public GameObject[] locks;
	// Use this for initialization
	void Start () {
			// Restores normal time, because the gameplay scene leaves Time.timeScale at 0 or 0.01
			// when a level ends.
			Time.timeScale=1;
			int totalLevels = PlayerPrefs.GetInt("totalLevels",1);
			for(int i =0 ;i<10;i++)
			{
				locks[i].SetActive(true);
			}
			for(int i =0;i<totalLevels && i<locks.Length;i++)
			{
				locks[i].SetActive(false);
			}
	}
	public void LevelButtonClicked(int level)
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// The button index is zero-based, so button 0 stores CurrentLevel 1, which matches the
		// default used by GameplayScript.
		PlayerPrefs.SetInt("CurrentLevel" , level+1);
		GameObject.Find ("Loading").GetComponent<Image>().enabled = true;
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel ("BusSelection");
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void BackButtonClicked()
	{
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel ("MainMenu");
	}
}
