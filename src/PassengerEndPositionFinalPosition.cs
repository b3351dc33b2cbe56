using UnityEngine;

public class PassengerEndPositionFinalPosition : MonoBehaviour
{
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	void OnTriggerEnter(Collider other) {

		if(other.tag.Equals("passengers"))
		{
			// This works like PassengerEndPosition but feeds the FinalPositionScript counter. The
			// deactivation prevents counting twice.
			FinalPositionScript.PassengerCount++;
			other.gameObject.SetActive(false);
		}
		}
}
