using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the countdown from Cards_Rotation on a UI Text.
/// </summary>
public class UpdateTime : MonoBehaviour {

	public Text text;
	public Cards_Rotation CD;

	int time;//temporary integer to show current time value

	// Use this for initialization
	void Start ()
    {

		// Without both references Update would fail each frame, so the component removes itself.
		if (text == null || CD == null) {
			Destroy (this);
		}

	}

	void OnEnable(){
		if (text == null || CD == null) {
			Destroy (this);
		}
	}
	
	// Update is called once per frame
	void Update ()
    {

		time=CD.GetTime ();

		// Once time runs out, the display stays at 0 instead of showing negative values.
		if (time <= 0) {
			time = 0;
			text.text = time.ToString ();
		}else if(time<=CD.LevelTime){
			text.text = time.ToString ();

		}
		
	}
}
