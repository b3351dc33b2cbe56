/*
 * Holds the level until the objective dialog is dismissed: Start hides the controls, and OK shows
 * them again and sets GameplayScript.isGameStarted, which starts the level timer.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {
	public GameObject ObjectiveDialog;
	// Use this for initialization
	void Start ()
	{
		FindObjectOfType<GameplayScript>().HideGameButtons();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	public void ShowObjectiveDialog()
	{
		ObjectiveDialog.SetActive(true);
	}
	public void HideObjectiveDialog()
	{
		ObjectiveDialog.SetActive(false);
	}
	public void OkButtonClicked()
	{
		FindObjectOfType<GameplayScript>().ShowGameButtons();
		GameplayScript.isGameStarted = true;
		HideObjectiveDialog();
	}
}
