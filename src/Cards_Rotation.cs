using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Rotates the card ring one step per arrow key press, drives the card animator and ends the round
/// on a match or when LevelTime runs out.
/// </summary>
public class Cards_Rotation : MonoBehaviour {
	public GameObject BasePoint;

	public int pos = 1;
	//The Cards List
	List<GameObject> Cards;
	// angle and the position of the cards
	float ang;
	/// <summary>
	/// isRight is the direction of the current turn; ChangeGroup makes the hide animation fire once
	/// per turn instead of every frame.
	/// </summary>
	bool isRight,ChangeGroup;
	bool turn;
	//call the animator to play the correct animation
	public Animator Anim;
	float timer;//call the timer fo the level
	public float LevelTime;//set the needed time for every level
	bool won;//to check if they won or not

	bool gameEnded;//to check if the game has ended

	public ParticleBuilder pb=new ParticleBuilder();//to get the match between the parameters like, color and shape

	// Use this for initialization
	void Start ()
    {
        
        // Cards stays null if BasePoint is unset, so the foreach below needs BasePoint assigned.
        Anim.SetBool("Reset", false);
		if (BasePoint != null) {
			Cards = new List<GameObject> (); 
			//get the childs of pointer 
			// if the pointer exist and has childs it collect it into the list
			for(int i = 0; i < BasePoint.transform.childCount; i++){
				//take a chield of the group then get his pointer then add it to the list
				Cards.Add(BasePoint.transform.GetChild(i).gameObject);
			}
		}
		// The countdown is measured from this moment; GetTime and CheckState both subtract it from
		// Time.time.
		timer = Time.time;
		gameEnded=false;

		foreach (GameObject card in Cards) {
			card.transform.rotation = Quaternion.LookRotation (Vector3.forward);
		}
		
	}

	/// <summary>
	/// this works everytime we need the levels 
	/// we need to reset the level informations
	/// </summary>
	public void OnEnable(){
        // Runs each time the object is enabled, so the card list and countdown are rebuilt for a
        // new level.
        Anim.SetBool("Reset", false);
		if (BasePoint != null) {
			Cards = new List<GameObject> (); 

			for(int i = 0; i < BasePoint.transform.childCount; i++){
				Cards.Add(BasePoint.transform.GetChild(i).gameObject);
			}
		}
		gameEnded=false;
		timer = Time.time;

		foreach (GameObject card in Cards) {
			card.transform.rotation = Quaternion.LookRotation (Vector3.forward);
		}
	}

	// Update is called once per frame
	void Update ()
    {
		
		// CheckState can end the game, so it is checked again before reading input in the same
		// frame.
		if (!gameEnded) {
			CheckState();
			if(!gameEnded){
				Check_Inputs();
			}

		} 

		if (turn) {
			
			Turn();

			// Cards are turned back to face forward every frame while the ring spins, so they do
			// not rotate with it.
			foreach(GameObject card in Cards){
				card.transform.rotation=Quaternion.LookRotation(Vector3.forward);
			}
		}
		

	}
	/// <summary>
	/// this is the keyboard inputs(just as demo)
	/// </summary>
	void Check_Inputs()
    {
        // A new key press is ignored while a turn is in progress. Each step is 72 degrees, one
        // fifth of the circle, so five steps make a full ring.
        if (Input.GetKeyDown(KeyCode.LeftArrow) && turn == false)
        {
            ChangeGroup = true;
            turn = true;
            isRight = false;
            // From 0 a left step wraps to 288 instead of going to -72.
            if (ang == 0)
            {
                ang = 288;
            }
            else
            {
                ang = ang - 72;
            }
        }
        if (Input.GetKeyDown(KeyCode.RightArrow) && turn == false)
        {
            ChangeGroup = true;
            isRight = true;
            turn = true;
            if (ang == 360)
            {
                ang = 0;
            }
            else
            {
                ang = ang + 72;
            }
        }
    }

	/// <summary>
	/// Moves the ring one degree per frame toward ang and snaps to it exactly once it has passed.
	/// </summary>
	void Turn()
    {
		
		if (isRight) {
			
			transform.localEulerAngles = new Vector3 (0, transform.localEulerAngles.y + 1, 0);

			if(ChangeGroup){
				ChangeGroup=false;
				// pos is kept in 1..5 before it names the Hide_ clip, since it can drift to 6 or 0
				// after the increment or decrement below.
				if(pos > 5){

					pos = 1; 

				}else if(pos <= 0){
					pos = 5;
				}

				Anim.SetBool("isRight",true);
				Anim.Play("Hide_"+pos.ToString());
				pos++;
	
			}
		} else {

			transform.localEulerAngles= new Vector3(0,transform.localEulerAngles.y -1,0);

			if(ChangeGroup){
				ChangeGroup=false;
				if(pos <= 0){

					pos = 5;

				}else if(pos > 5){
					pos = 1;
				}
				Anim.SetBool("isRight",false);
				Anim.Play("Hide_"+pos.ToString());
				pos--;
			}
		}
		if (isRight) {

			// Near a full circle localEulerAngles wraps from 359 back to 0, so values above 357
			// are treated as arriving at 0.
			if(transform.localEulerAngles.y > 357 && transform.localEulerAngles.y <= 360){
				turn = false;

				transform.localEulerAngles=new Vector3(0,0,0);
				ang=0;

			}else if (transform.localEulerAngles.y > ang ) {
					
				turn = false;
				transform.localEulerAngles=new Vector3(0,ang,0);
				
			} 
			
		} else {



			// Turning left onto 0 cannot pass below it, so landing within 3 degrees of 0 counts as
			// arrival.
			if(transform.localEulerAngles.y <= 3 && transform.localEulerAngles.y >= 0){
			
				turn = false;
				
				transform.localEulerAngles=new Vector3(0,0,0);
				ang=0;
					}else if(transform.localEulerAngles.y < ang){
					turn = false;
					
					transform.localEulerAngles=new Vector3(0,ang,0);

			}
		}

	}

	public void CheckState(){

		won = pb.AreEqual ();

		if (won == true) {

			// gameEnded is set at the start of EndGame, so this coroutine starts only once per
			// round.
			StartCoroutine(EndGame());

			
		}else if(Time.time - timer>= LevelTime){
        
			StartCoroutine(EndGame());
		
		}
	}

	public void Reset(){
        Anim.SetBool("Reset", false);
        Anim.Play ("Restart_Game");
		pos = 1;
		ang = 0;
		turn = false;
		transform.localEulerAngles = new Vector3 (0, 0, 0);
		ChangeGroup = false;

		foreach (GameObject card in Cards) {
			card.transform.rotation = Quaternion.LookRotation (Vector3.forward);
		}
		// The extra 0.75 seconds delays the countdown, for example LevelTime 30 shows 31 until the
		// restart animation has had time to play.
		timer = Time.time+0.75f;
		gameEnded=false;
    }

	public IEnumerator EndGame(){

		
			gameEnded=true;
			// pos is clamped to 1..5 here too, for the same Hide_ clip naming.
			if (pos > 5) {
				
				pos = 1; 
				
			} else if (pos <= 0) {
				pos = 5;
			}

			Anim.SetBool ("Reset", true);
			Anim.Play ("Hide_" + pos);

		// The half second lets the hide animation play before the win or lose result is shown.
		yield return new WaitForSeconds (0.5f);

			if (won == true) {

				Anim.SetBool ("won", true);
			} else {
          
				Anim.SetBool ("won", false);
			}

			Anim.Play("Hide_InGame");
	}

	public void QuitGame(){
		Application.Quit ();
	}
	/// <summary>
	/// The +1 makes the display round up; with LevelTime 10 and 9.2 seconds gone it shows 1, not 0.
	/// </summary>
	public int GetTime(){
		//to calculate the time that the level has then the result is put in text to show it
		return (int)(LevelTime - (Time.time - timer)+1);
	}
}
