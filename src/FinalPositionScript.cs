using UnityEngine;

public class FinalPositionScript : MonoBehaviour {

	public static int PassengerCount;
	// Use this for initialization
	void Start ()
	{
		PassengerCount =0;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//All passengers reached the final position
		if(PassengerCount==3 && !GameplayScript.isGameComplete)
		{
			FindObjectOfType<GameplayScript>().ShowGameComplete();
		}
	}
}
