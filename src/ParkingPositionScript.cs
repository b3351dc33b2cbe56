/*
 * Bus stop trigger: while a collider tagged "Player" stays inside, a radial image fills, and when
 * it is full ActivateParking snaps the buses onto the stop, freezes them and switches cameras. The
 * gate button sends three child characters walking along their splines. Once the shared
 * PassengerCount reaches three, the buses are released, FinalPosition is enabled and this stop
 * object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class ParkingPositionScript : MonoBehaviour {
	bool isInParkingPosition;
	bool isReadyTostartParking;
	public Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject[] Buses;
	public GameObject OpenGateButton;

	/// <summary>
	/// Static so that other trigger scripts can count arriving passengers; Start resets it to 0 on
	/// every scene load.
	/// </summary>
	public static int PassengerCount;
	bool isPassengerIsInTheBus;
	public GameObject FinalPosition;
	// Use this for initialization
	void Start ()
	{
		PassengerCount =0;
		isPassengerIsInTheBus=false;
		isInParkingPosition = false;
		isReadyTostartParking=false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isInParkingPosition && parkingImage.fillAmount<1 && !isReadyTostartParking)
		{
			// fillAmount rises by 1 per second, so staying inside for about one second starts
			// parking; OnTriggerExit resets the fill.
			parkingImage.fillAmount+=Time.deltaTime;
		}
		else if(isInParkingPosition && !isReadyTostartParking)
		{
			ActivateParking();
		}

		//Passenger is in the bus drive Again
		if(PassengerCount==3 && !isPassengerIsInTheBus)
		{
			// The flag stops DriveBusAgain from running a second time.
			DriveBusAgain();
		}
	}
	void DriveBusAgain()
	{
		isPassengerIsInTheBus=true;
		MainCamera.SetActive(true);
		ParkingCamera.SetActive(false);
		foreach(GameObject g in Buses)
		{
			g.GetComponent<Rigidbody>().isKinematic=false;
		}
		FinalPosition.SetActive(true);
		Destroy(gameObject);
	}
	void ActivateParking()
	{
		parkingImage.fillAmount=0;
		
		// Once this is set, later frames skip both fill branches, so parking activates only once.
		isReadyTostartParking=true;
		foreach(GameObject g in Buses)
		{
			// Each bus keeps its own height but moves to this stop's x and z and takes its
			// rotation. Making it kinematic stops physics from moving it while passengers board.
			g.transform.position = new Vector3(transform.position.x , g.transform.position.y , transform.position.z);
			g.transform.rotation = transform.rotation;
			g.GetComponent<Rigidbody>().isKinematic=true;
		}
		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		OpenGateButton.SetActive(true);

		transform.GetChild(0).gameObject.SetActive(false);
	}
	public void DoorOpenButtonClicked()
	{
		// Expects a child named "Characters" with at least three children, each having a
		// splineMove and an Animator.
		GameObject character  = transform.Find("Characters").gameObject;
		character.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled=true;
		character.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled=true;
		character.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled=true;
		
		character.transform.GetChild(0).GetComponent<Animator>().SetBool("walk",true);
		character.transform.GetChild(1).GetComponent<Animator>().SetBool("walk",true);
		character.transform.GetChild(2).GetComponent<Animator>().SetBool("walk",true);
		
		OpenGateButton.SetActive(false);
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			isInParkingPosition=true;
			parkingImage.gameObject.SetActive(true);
		}
	}
	void OnTriggerExit(Collider other)
	{
		if(other.tag.Equals("Player"))
		{
			isInParkingPosition=false;
			parkingImage.fillAmount=0;
			parkingImage.gameObject.SetActive(false);
		}
	}
}
