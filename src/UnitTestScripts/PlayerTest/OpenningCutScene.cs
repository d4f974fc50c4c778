/*
 * Plays the opening walk-in in a test scene. Start takes the first five fielders from the fielder
 * manager, places them and both batsmen near one gathering point, and runs the walk-in coroutine;
 * the button replays it. The coroutine orbits the camera around the striker while both batsmen
 * walk 30 units along x. After three seconds it stops the camera and places the batsmen at their
 * crease positions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpenningCutScene : MonoBehaviour {

	public NewBatsman striker;
	public NewBatsman nonStriker;
	public FielderManager fielderManager;
	public Button button;
	public CameraAnimationManager cameraManager;

	private Fielder[] allFielders;
	private Fielder[] fielders;
	private Vector3 strikerReset = new Vector3(5.55f, 0.0f, -0.176f); 
	private Vector3 nonStrikerReset = new Vector3(-5.59f, 0.0f, -1.36f);
	private Vector3 destination = new Vector3(30.0f, 0.0f, 0.0f);

	void Awake()
	{
		button.onClick.AddListener(() => {
			StartCoroutine(PlayersWalkingTowardsPitch());	
		}
		);
	}

	// Use this for initialization
	void Start () {
		// Both arrays are replaced, and allFielders becomes whatever getAllFielders returns, so
		// TakeFiveFielders needs at least five entries in it.
		allFielders = new Fielder[9];
		fielders = new Fielder[5];
		allFielders = fielderManager.getAllFielders();
		TakeFiveFielders();
		PlayersStartLocation();
		StartCoroutine(PlayersWalkingTowardsPitch());
	}
	
	IEnumerator PlayersWalkingTowardsPitch () {
		cameraManager.RotateAroundPlayer(BuildPlayersEnterConfig());
		PlayersWalkIn();
		yield return new WaitForSeconds(3.0f);
		cameraManager.StopRotateAroundPlayer();
		ResetBatsMen();
        yield return new WaitForEndOfFrame();
    }

	private RotateAroundConfig BuildPlayersEnterConfig(){
		return new RotateAroundConfig{
			playerTransform = striker.transform, 
			radius = 10.0f, 
			initialAngle = 180.0f, 
			angularSpeed = -18.0f, 
			offset = new Vector3(0f, 1.5f, 0f),
			positionOffset = new Vector3(0f, 4f, 0f),
			moveSpeed = 20.0f
		};
	}

	private void PlayersStartLocation(){
		fielders[0].transform.position = new Vector3(-40.37f, 0.0f, 8.0f);
		fielders[1].transform.position = new Vector3(-41.6f, 0.0f, 6.56f);
		fielders[2].transform.position = new Vector3(-37.8f, 0.0f, 6.44f);
		fielders[3].transform.position = new Vector3(-38.49f, 0.0f, 8.68f);
		fielders[4].transform.position = new Vector3(-40.37f, 0.0f, 10.24f);

		// Both batsmen start on the same spot as fielders[0].
		striker.transform.position = new Vector3(-40.37f, 0.0f, 8.0f);
		nonStriker.transform.position = new Vector3(-40.37f, 0.0f, 8.0f);
	}

	private void TakeFiveFielders(){
		for(int i = 0; i < 5; i++){
			fielders[i] = allFielders[i];
		}
	}

	private void ResetBatsMen(){
		striker.transform.position = strikerReset;
		nonStriker.transform.position = nonStrikerReset;
	}

	private void PlayersWalkIn(){
		striker.transform.position = new Vector3(-40.37f, 0.0f, 8.0f);
		nonStriker.transform.position = new Vector3(-40.37f, 0.0f, 8.0f);
		striker.walkTo(striker.transform.position + destination);
		// The non-striker's target is computed from the striker's position, so both walk to the
		// same point, (-40.37 + 30, 0, 8), which is (-10.37, 0, 8).
		nonStriker.walkTo(striker.transform.position + destination);
	}
}
