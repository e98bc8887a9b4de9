using UnityEngine;

/// <summary>
/// The level's controller object: holds the level's settings and scene objects and publishes them
/// through the shared controller before any Start runs.
/// </summary>
public class controllerController : MonoBehaviour {

	public GameObject gameCanvas;
	public GameObject stopButton;
	public GameObject jumpButton;
	public GameObject levelCamera;
	public messageController messenger;
	// A mine blows after mineTimer + 1 close checks.
	public int mineTimer = 4;
	public bool minePass;
	public bool enableCheckpoint;
	public bool partyMode;
	// Whether this device may use high graphics.
	public bool privateGraphics = true;

	void Awake () {
		controller.controllercontroller = this;
		controller.gameCanvas = gameCanvas;
		controller.stopButton = stopButton;
		controller.jumpButton = jumpButton;
		controller.camera = levelCamera;
		controller.mineTimer = mineTimer;
		controller.minePass = minePass;
		controller.enableCheckpoint = enableCheckpoint;
		controller.partyMode = partyMode;
	}

	public bool getPrivateGraphics () {
		return privateGraphics;
	}

	/// <summary>
	/// Marks a party-mode milestone with the message banner.
	/// </summary>
	public void party () {
		controller.message = "Party!";
		messenger.trigger = true;
	}
}
