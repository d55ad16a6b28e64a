using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the player's chosen effect settings and a randomly generated target effect; AreEqual
/// compares the two sets of indices.
/// </summary>
public class ParticleBuilder : MonoBehaviour {
    //The Spawn Points for the Similar Particles
	public Transform Spawn_Point, Game_Particle_SpawnPoint;

	public Animator Start_Game;

    // The Particel Material, which is a sharable material, so that we can change the texture of it,
    // And use the same material for other particles
	public Material Particle_Material; 

    //The Default Material Particle that is not able for us to change texture
	public Material Default_Particle_Material;


    // the Particle Prefab that the Player deal with,
    // player particle prefab is not able to change texture, becuase it is not sharable any way!
	public GameObject player_Particles_Prefab;
	//the Player Variables
    GameObject player_Particle_GameObject;//the Prefab Instatiate in the Scene, so that we can use it
    public ParticleSystem Player_ParticleSystem;//The Particle Component in the Instantiated GameObject, to Change its Parameters, and use it
    Material player_Particle_Material;//the material of the Player Particles

    /// <summary>
    /// Colour and texture start at -1, an index no pick uses, so a round cannot be won until the
    /// player has chosen both.
    /// </summary>
    int player_Emittion_shape = 1,player_Emittion_Rate = 1,player_Particle_Size = 1,player_Particle_Color = -1,player_Particle_Shape=-1;//These are the Player Selected Parameters for using in comparison

    //The Game Variables
    GameObject game_Particle_GameObject;//the Prefab Instatiate in the Scene, so that we can use it
    public ParticleSystem game_ParticleSystem;//The Particle Component in the Instantiated GameObject, to Change its Parameters, and use it
    Material game_Particle_Material;//the material of the Game Particles

    int game_Emittion_shape, game_Emittion_Rate,game_Particle_Size,game_Particle_Color,game_Particle_Shape;//These are the Game Selected Parameters for using in comparison

    public List<ParticleSystem> PartacleComponents;//the List of the Particle Shape
    public List<Texture> PartacleTexures;//the UI of the Particle Shape
    public List<Color> colors;//the Available Paramater Colors
	
	// Use this for initialization
	void Start ()
    {

		Instantiate_Player_Particle ();
		Instantiate_Game_Particle ();
		
	}
	
	// Update is called once per frame
	void Update ()
    {

		
	}

	void Instantiate_Player_Particle(){

		// Index 1 is the Line shape, matching player_Emittion_shape's starting value of 1.
		player_Particle_GameObject = Instantiate (PartacleComponents [1].gameObject);//The Line shape would be selected as default

		Player_ParticleSystem = player_Particle_GameObject.GetComponent<ParticleSystem> ();

		// CalculatePartacleCount reads player_Emittion_shape, so the shape must be set before the
		// rate is computed.
		Player_ParticleSystem.emissionRate = CalculatePartacleCount (player_Emittion_Rate);
		Player_ParticleSystem.startSize = CalculateStartSize (player_Particle_Size);

		player_Particle_GameObject.transform.position = Spawn_Point.position;//Change its Spawn Position to player spawn point
		player_Particle_GameObject.transform.localEulerAngles = new Vector3 (270, 0, 0);//Change its Rotation angle, so that it has been shown correctly to the boy
		if (player_Particle_Material != null) {
			
			player_Particle_GameObject.GetComponent<Renderer> ().sharedMaterial = player_Particle_Material;;
		}
    }

	void Instantiate_Game_Particle(){
		//Since we would have more than one particles, thats why we have random generator
		//in this line of code
		game_Emittion_shape = Random.Range (0, PartacleComponents.Count);

		game_Particle_GameObject = Instantiate (PartacleComponents [game_Emittion_shape].gameObject);

		game_ParticleSystem = game_Particle_GameObject.GetComponent<ParticleSystem> ();

		//all particles with different shapes would spawn at the different spawn points!
		game_Particle_GameObject.transform.localEulerAngles = new Vector3 (270, 0, 0);
		// Shapes 4 and 2 are raised by 7 and 2 units above the spawn point; the player side uses
		// the same offsets in SetShape.
		if (game_Emittion_shape == 4) {

			game_Particle_GameObject.transform.position = Game_Particle_SpawnPoint.position + Vector3.up * 7;

		} else if (game_Emittion_shape == 2) {
			game_Particle_GameObject.transform.position = Game_Particle_SpawnPoint.position + Vector3.up * 2;
		} else {
			game_Particle_GameObject.transform.position = Game_Particle_SpawnPoint.position;
		}

		// A copy of the shared material is made so changing the target's texture and colour does
		// not affect other particles.
		game_Particle_GameObject.GetComponent<Renderer>().sharedMaterial = game_Particle_Material = new Material(Particle_Material);

		game_Particle_Shape = Random.Range (0, PartacleTexures.Count);//randomly Pick a texture
		Texture game_Particle_Texture = PartacleTexures[game_Particle_Shape];

		game_Particle_Material.mainTexture = game_Particle_Texture;

		game_Particle_Color = Random.Range (0, colors.Count);

		game_Particle_Material.color = colors[game_Particle_Color];


			// Gives 1, 2 or 3; the upper bound is excluded. The rates below match
			// CalculatePartacleCount so equal indices look alike.
			game_Emittion_Rate = Random.Range(1, 4);
		
		switch(game_Emittion_Rate){
		case 1:
			if (game_Emittion_shape == 1)//if it was line we can have at most 5 cards because the compare method in Game Manager could not work well
						game_ParticleSystem.emissionRate = 5;
			else
				game_ParticleSystem.emissionRate = 25;

			break;
		case 2:
			if (game_Emittion_shape == 1)//if it was line we can have at most 15 cards because the compare method in Game Manager could not work well
						game_ParticleSystem.emissionRate = 15;
			else
				game_ParticleSystem.emissionRate = 80;
			break;
		case 3:
			if (game_Emittion_shape == 1)//if it was line we can have at most 30 cards because the compare method in Game Manager could not work well
						game_ParticleSystem.emissionRate = 30;
			else
				game_ParticleSystem.emissionRate = 120;
			
			break;
		default:
			game_ParticleSystem.emissionRate = 5;
			
			break;
		}

		game_Particle_Size = Random.Range (1, 4);
		game_ParticleSystem.startSize = CalculateStartSize (game_Particle_Size);

	}
    //this method get the selected shape
	public void SetShape(string Type){

		switch (Type)
        {
			
		case "Fountain":
			player_Emittion_shape = 0;
			
			break;
		case "Line":
			player_Emittion_shape = 1;
			
			break;
		case "o":
			player_Emittion_shape = 2;
			
			break;	
		case "v":
			player_Emittion_shape = 3;
			
			break;
		case "x":
			player_Emittion_shape = 4;
			
			break;	
			
		}
        //delete the instantiated player particle and instantiate another one with new shape
		Color startColor = Player_ParticleSystem.startColor;
		Destroy (player_Particle_GameObject);
	
		// Relies on Type being one of the five names; any other string leaves the previous shape
		// index in use.
		player_Particle_GameObject = Instantiate(PartacleComponents[player_Emittion_shape].gameObject);
		Player_ParticleSystem=player_Particle_GameObject.GetComponent<ParticleSystem>();
		Player_ParticleSystem.startColor = startColor;

		player_Particle_GameObject.transform.position = Spawn_Point.position;
		player_Particle_GameObject.transform.localEulerAngles=new Vector3(270,0,0);

		// The player's chosen material is carried over to the new instance so texture and colour
		// survive a shape change.
		if (player_Particle_Material != null) {
			
			player_Particle_GameObject.GetComponent<Renderer> ().sharedMaterial = player_Particle_Material;
		}

		if (player_Emittion_shape == 4) {

			player_Particle_GameObject.transform.position = Spawn_Point.position + Vector3.up * 7;

		} else if (player_Emittion_shape == 2) {
			player_Particle_GameObject.transform.position = Spawn_Point.position + Vector3.up * 2;
		} else {
			player_Particle_GameObject.transform.position = Spawn_Point.position;
		}

		// The rate is recomputed because Line uses lower counts, for example index 2 gives 15 on
		// Line and 80 on other shapes.
		Player_ParticleSystem.emissionRate=CalculatePartacleCount(player_Emittion_Rate);
		Player_ParticleSystem.startSize=CalculateStartSize(player_Particle_Size);

	}

    //this method get the selected particle count
	public void SetParticleCount(int i)
    {

		player_Emittion_Rate = i;

		Player_ParticleSystem.emissionRate = CalculatePartacleCount (i);
        print(player_Emittion_Rate + " " + game_Emittion_Rate);
	}

    //this method get the selected particle shape
	public void SetParticleShape(string Type){
		switch (Type)
        {

		case "dots":
			player_Particle_Shape = 0;
			break;
		case "flower":
			player_Particle_Shape = 1;		
			break;
		case "square":
			player_Particle_Shape = 2;
			break;	
		case "star":
			player_Particle_Shape = 3;
			break;
		case "swirl":
			player_Particle_Shape = 4;
			break;	
		}
		
		// The first texture choice creates the player's own material copy and takes over the
		// colour already set on the particle system.
		if (player_Particle_Material == null) {


			player_Particle_GameObject.GetComponent<Renderer> ().sharedMaterial = player_Particle_Material=new Material(Particle_Material);
			player_Particle_Material.color =	Player_ParticleSystem.startColor;
			player_Particle_Material.mainTexture = PartacleTexures [player_Particle_Shape];

		}else{


			player_Particle_Material.mainTexture = PartacleTexures[player_Particle_Shape];
			
		}
        print(player_Particle_Shape + " " + game_Particle_Shape);
	
	}

    //this method get the selected particle color
	public void SetColor(int c){
		
		player_Particle_Color = c;
		
		// Before a material exists the colour goes to startColor, which the block above later
		// copies into the material.
		if (player_Particle_Material == null) {
					Player_ParticleSystem.startColor = colors[c];
			}
			else {
				
				player_Particle_Material.color = colors [c];
			}


        print(player_Particle_Color + " " + game_Particle_Color);
	}

    //this method get the selected particle size
	public void SetSize(int S){

		player_Particle_Size = S;

		
		Player_ParticleSystem.startSize = CalculateStartSize (player_Particle_Size);

        print(player_Particle_Size + " " + game_Particle_Size);
	}

	/// <summary>
	/// Maps count index 1..3 to an emission rate, with lower values for the Line shape; any other
	/// index gives 5.
	/// </summary>
	int CalculatePartacleCount(int num){

		switch(num){
		case 1:

			if (player_Emittion_shape == 1)//if it is line
				return 5;
			
			return 25;
			
			
		case 2:
			
            if (player_Emittion_shape == 1)//if it is line
				return 15;
			
			return 80;
			
			
		case 3:
			if (player_Emittion_shape == 1)//if it is line
				return 30;
			
			return 120;
			
		default:
            return 5;
		}
	
	}

	/// <summary>
	/// Maps size index 1..3 to a start size, for example 2 gives 0.4; any other index gives 0.9.
	/// </summary>
	float CalculateStartSize(int num){

		switch(num){
		case 1:
			return 0.25f;
		case 2:
			return 0.4f;
		case 3:
			return 0.55f;
		default:
			return 0.9f;

		}

	}
    //this method is to compare the player parameters with the game parameters
	public bool AreEqual(){
		// Compares indices, not the resulting particle values, so all five choices must match
		// exactly.
		if (player_Emittion_Rate == game_Emittion_Rate && player_Particle_Size == game_Particle_Size && player_Particle_Color == game_Particle_Color && game_Emittion_shape == player_Emittion_shape && game_Particle_Shape == player_Particle_Shape)
						return true;
		return false;
    }

	public void StartGame(){
		Start_Game.Play ("Start_Game");
	}

	public void Reset(){




		player_Emittion_shape = 1;
		
		player_Emittion_Rate = 1;
		
		player_Particle_Size = 1;
		
		player_Particle_Color = -1;
		
		player_Particle_Shape = -1;




		Destroy (player_Particle_GameObject);
		player_Particle_GameObject = Instantiate (PartacleComponents [player_Emittion_shape].gameObject);//The Line shape would be selected as default
		
		Player_ParticleSystem = player_Particle_GameObject.GetComponent<ParticleSystem> ();

        player_Particle_GameObject.transform.position = Spawn_Point.position;//Change its Spawn Position to player spawn point
        player_Particle_GameObject.transform.localEulerAngles = new Vector3(270, 0, 0);//Change its Rotation angle, so that it has been shown correctly to the boy
		Player_ParticleSystem.emissionRate = CalculatePartacleCount (player_Emittion_Rate);
		Player_ParticleSystem.startSize = CalculateStartSize (player_Particle_Size);

		// Destroyed and cleared so the next texture choice builds a new material; until then the player particle
		// keeps its current one.
		if (player_Particle_Material != null) {
			Destroy (player_Particle_Material);
		}
		player_Particle_Material = null;



		game_Emittion_shape = Random.Range (0, PartacleComponents.Count);

		Destroy (game_Particle_GameObject);

		game_Particle_GameObject = Instantiate (PartacleComponents [game_Emittion_shape].gameObject);
		
		game_ParticleSystem = game_Particle_GameObject.GetComponent<ParticleSystem> ();
		
		//all particles with different shapes would spawn at the different spawn points!
		game_Particle_GameObject.transform.localEulerAngles = new Vector3 (270, 0, 0);

		if (game_Emittion_shape == 4) {
			
			game_Particle_GameObject.transform.position = Game_Particle_SpawnPoint.position + Vector3.up * 7;
			
		} else if (game_Emittion_shape == 2) {
			game_Particle_GameObject.transform.position = Game_Particle_SpawnPoint.position + Vector3.up * 2;
		} else {
			game_Particle_GameObject.transform.position = Game_Particle_SpawnPoint.position;
		}
		
		// The target material from Instantiate_Game_Particle is reused and only its texture and
		// colour are changed.
		game_Particle_GameObject.GetComponent<Renderer>().sharedMaterial = game_Particle_Material ;
		
		game_Particle_Shape = Random.Range (0, PartacleTexures.Count);//randomly Pick a texture
		Texture game_Particle_Texture = PartacleTexures[game_Particle_Shape];
		
		game_Particle_Material.mainTexture = game_Particle_Texture;
		
		game_Particle_Color = Random.Range (0, colors.Count);
		
		game_Particle_Material.color = colors[game_Particle_Color];
		
		
		game_Emittion_Rate = Random.Range(1, 4);
		
		switch(game_Emittion_Rate){
		case 1:
			if (game_Emittion_shape == 1)//if it was line we can have at most 5 cards because the compare method in Game Manager could not work well
				game_ParticleSystem.emissionRate = 5;
			else
				game_ParticleSystem.emissionRate = 25;
			
			break;
		case 2:
			if (game_Emittion_shape == 1)//if it was line we can have at most 15 cards because the compare method in Game Manager could not work well
				game_ParticleSystem.emissionRate = 15;
			else
				game_ParticleSystem.emissionRate = 80;
			break;
		case 3:
			if (game_Emittion_shape == 1)//if it was line we can have at most 30 cards because the compare method in Game Manager could not work well
				game_ParticleSystem.emissionRate = 30;
			else
				game_ParticleSystem.emissionRate = 120;
			
			break;
		default:
			game_ParticleSystem.emissionRate = 5;
			
			break;
		}
		
		game_Particle_Size = Random.Range (1, 4);
		game_ParticleSystem.startSize = CalculateStartSize (game_Particle_Size);
		
	}
}
