using UnityEngine;
using UnityEngine.UI;

public class ButtonBehaviour : MonoBehaviour
{
	//Must be used/changed via inspector.
	public string buttonName;
	public Sprite hoverSprite, defaultSelectedSprite, hoverSelectedSprite; //These are assigned using the inspector.
	public bool useKeys;
	public string[] key;
	public bool hover, selected, disabled, keyActive;
	public bool useColours = true;
	private Sprite defaultSprite;
	private Vector2 mouse;
	private Collider2D col;
	/// <summary>
	/// Indexed [hover, selected], with 0 for off and 1 for on, so [1,0] is the hover sprite and
	/// [0,1] the selected one.
	/// </summary>
	private Sprite[,] spriteArray = new Sprite[2,2];
	private ControllerBehaviour control;

	//Initialisation
	void Start ()
	{
		control = GameObject.Find("Controller").GetComponent<ControllerBehaviour>();
		defaultSprite = GetComponent<SpriteRenderer>().sprite;
		col = GetComponent<Collider2D>();

		//Sets all events and script data into the sprite array.
		spriteArray[0,0] = defaultSprite;
		spriteArray[1,0] = hoverSprite;
		spriteArray[0,1] = defaultSelectedSprite;
		spriteArray[1,1] = hoverSelectedSprite;
	}
	
	//Updates all variables
	void Update ()
	{
		mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		hover = col.OverlapPoint(mouse);
		
		// keyActive is recomputed further down this Update, so the check here uses the value from
		// the previous frame.
		if(useKeys & keyActive & !disabled)
		{
			foreach(string i in key)
			{		
				if(Input.GetButtonDown(i))
				{
					DoFunction();
				}
			}
		}
		
		if(hover & Input.GetMouseButtonDown(0) & !disabled)
		{
			DoFunction();
		}
		
		//Allows the selected background to change.
		if(useColours) //Change to colour values.
		{
			Color newColour = Color.white;
			if(disabled) 
			{
				newColour = new Color(0.25f, 0.25f, 0.25f, 1);
			}
			else
			{
				// Later checks overwrite earlier ones: selected beats hover, both together get
				// their own colour, and disabled overrides everything.
				if(hover) 
				{
					newColour = new Color(1, 1, 0, 1);
				}
				if(selected)
				{
					newColour = new Color(0, 1, 0, 1);
				}
				if(hover && selected)
				{
					newColour = new Color(0.5F, 1, 0, 1);
				}
			}
			GetComponent<SpriteRenderer>().color = newColour;
		}
		else //Change to sprites.
		{
			// These indices follow the spriteArray layout [hover, selected].
			int hovering = 0, choosing = 0;
			if(hover) hovering = 1;
			if(selected) choosing = 1;
			GetComponent<SpriteRenderer>().sprite = spriteArray[hovering, choosing];
		}
		
		//Sets whether the button's keys are active.
		switch(this.name)
		{
		case "Button Play":
		case "Button Options":
		case "Button Info":
		case "Button Quit":
			keyActive = (control.gameState == "Menu");
			break;
		case "Button Back from Mode":
			keyActive = (control.gameState == "Mode");
			break;
		//Button Begin is active when:
		//	The game is in mode selection state.
		//	A mode has been selected.
		case "Button Begin":
			keyActive = ((control.gameState == "Mode") && (control.gameMode != "None"));
			break;
		case "Button Retry":
		case "Button Back from Game":
			// Keys only count once the button has moved above y = -3.6. For Resume and Quit from
			// Game, the parent's position is checked instead.
			keyActive = ((control.gameState == "Game") && (gameObject.transform.localPosition.y > -3.6f));
			break;
		case "Button Resume":
		case "Button Quit from Game":
			keyActive = ((control.gameState == "Game") && (gameObject.transform.parent.localPosition.y > -3.6f));
			break;
		case "Button Yes":
		case "Button No":
			keyActive = (control.gameState == "Quit");
			break;
		case "Button Back from Options":
			keyActive = (control.gameState == "Options");
			break;
		case "Button Back from Info":
			keyActive = (control.gameState == "Info");
			break;
		}
		//Difficulty buttons
		if(name == "Button Mode Difficulty Normal"
		 || name == "Button Mode Difficulty Hyper"
		 || name == "Button Mode Difficulty Ultra Hyper")
		{
			// Each frame the button slides 1/8 of the remaining x gap towards the selected mode
			// button. For example, a gap of 0.8 becomes 0.7. Within 0.01 it snaps exactly and
			// takes its fixed row height.
			string search = "Button Mode " + control.gameMode;
			//If selected button exists.
			if(GameObject.Find(search) != null)
			{
				Transform tMode = GameObject.Find(search).transform;
				//Lenient snap; less than 0.01f apart from selected button.
				if(Mathf.Abs(tMode.localPosition.x - transform.localPosition.x) > 0.01f)
				{
					transform.localPosition += new Vector3((tMode.localPosition.x - transform.localPosition.x) / 8, 0, 0);
				}
				else
				{
					float snapPosition = 0;
					// Rows sit at fixed heights: Normal -0.4, Hyper -0.8, Ultra Hyper -1.2. y only
					// changes at the snap.
					if (name == "Button Mode Difficulty Normal") snapPosition = -0.4f;
					else if (name == "Button Mode Difficulty Hyper") snapPosition = -0.8f;
					else if (name == "Button Mode Difficulty Ultra Hyper") snapPosition = -1.2f;
					transform.localPosition = new Vector3(tMode.localPosition.x, snapPosition, 0);
				}
			}
		}
		//Difficulty begin button
		else if(name == "Button Begin")
		{
			string search = "Button Mode " + control.gameMode;
			//If selected button exists.
			if(GameObject.Find(search) != null)
			{
				Transform tMode = GameObject.Find(search).transform;
				//Lenient snap; less than 0.01f apart from selected button.
				if(Mathf.Abs(tMode.localPosition.x - transform.localPosition.x) > 0.01f)
				{
					transform.localPosition += new Vector3((tMode.localPosition.x - transform.localPosition.x) / 8, 0, 0);
				}
				else
				{
					// Begin shares the same slide, but its snap height is -3.2.
					transform.localPosition = new Vector3(tMode.localPosition.x, -3.2f, 0);
				}
			}
		}
		//Set the boolean.
		switch(this.buttonName)
		{
		//Mode selection
		case "Endurance":
		case "Mechanism":
		case "Increment":
			// For these names, selected is rebuilt from controller state every frame, so
			// ToggleSelected on them lasts only until the next Update.
			selected = (control.gameMode == buttonName);
			break;
		//Difficulty selection
		case "Normal":
			selected = (control.gameDifficulty == 0);
			break;
		case "Hyper":
			selected = (control.gameDifficulty == 1);
			break;
		case "Ultra Hyper":
			selected = (control.gameDifficulty == 2);
			break;
		case "Fullscreen":
			selected = (Screen.fullScreen);
			break;
		}
	}
	
	//Switches "selected" to opposite what it was.
	public void ToggleSelected()
	{
		selected = !selected;
	}
	
	//Actually does the button function.
	void DoFunction()
	{
		// Game and QuitGame play no blip.
		if (buttonName != "Game" && buttonName != "QuitGame")
		{
			ControllerBehaviour.PlayAudio(control.blipAudio[2], 0.5f);
		}
		switch(buttonName)
		{
		//Button function group 1: Enters a new state.
		case "Game":
			// The camera sits 10 units back on z from the game origin. gameState is set before
			// InitialiseMode runs.
			Camera.main.transform.position = GameObject.Find("Origin Game").transform.position;
			Camera.main.transform.position += new Vector3(0, 0, -10);
			control.gameState = buttonName;
			control.InitialiseMode(control.gameMode);
			break;
		//Button function group 2: Accesses the last state.
		case "Resume":
			control.Pause();
			break;
		case "QuitGame":
			control.Pause();
			// The player is looked up by name. If it is missing or lacks PlayerBehaviour, nothing
			// is destroyed.
			if(GameObject.Find("Player") != null && GameObject.Find("Player").GetComponent<PlayerBehaviour>() != null)
				GameObject.Find("Player").GetComponent<PlayerBehaviour>().DestroyDelayed(0f);
			break;
		//Button function group 3: Just go back. Primitive.
		case "Menu":
		case "Mode":
		case "Options":
		case "Info":
		case "Quit":
			control.gameState = buttonName;
			break;
		//Button function group 4: Mode selection.
		case "Endurance":
		case "Mechanism":
		case "Increment":
			control.gameMode = buttonName;
			break;
		//Button function group 5: Difficulty selection.
		case "Normal":
			control.gameDifficulty = 0;
			break;
		case "Hyper":
			control.gameDifficulty = 1;
			break;
		case "Ultra Hyper":
			control.gameDifficulty = 2;
			break;
		//Button function group 6: Options
		case "Fullscreen":
			Screen.fullScreen = !Screen.fullScreen;
			break;
		//Button function group 7: Exiting
		case "QuitFull":
			Application.Quit();
			break;
		}
	}
}
