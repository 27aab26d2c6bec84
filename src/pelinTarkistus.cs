using UnityEngine;

public class pelinTarkistus : MonoBehaviour {
	
	public int lives = 1; //amount of chances you have
	
	private GameObject apu;
    private bool leveliloppu;			//moves on to next level
	private bool havio;					//shows game over screen and goes back to menu
	public HiiriKontrolli hiirikontrollit;	//see menuscript
	private GameObject pelaaja;			
    private bool pausemenu;				//used in pause menu
	
	void Awake () {
		// Time.timeScale carries over between loaded levels, and every menu here sets it to 0, so
		// it is reset when the scene starts.
		Time.timeScale = 1;
	}

	void Start () {
		
		pelaaja = GameObject.FindGameObjectWithTag("Player");
	
	}
	//keys are read every frame, as a frame may have no physics step; ESC pauses only while time runs
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale > 0) {	//pause by pressing ESC
				pausemenu = true;
			}
	}
	//updates every physics step
	void FixedUpdate () {
		GameObject tileHaku = GameObject.FindGameObjectWithTag("tile");		//searches tiles
		GameObject ammuttavaHaku =GameObject.FindGameObjectWithTag("tileAmmuttava");		//searches shootable tiles
		// The level ends only when no object carries either tile tag; ball and position checks
		// stop once it has ended.
		if((tileHaku == null) && (ammuttavaHaku == null)){		//tiles gone = level complete
			leveliloppu = true;
		}
		else{
			//pelin tarkistukset
			tarkistaSijainnit();
		}
	}
	//game mechanics:
	void tarkistaSijainnit () {
		
		float spawny = pelaaja.transform.position.y;
		
		// Falling out of the level ends the game at once, whatever lives remain.
		if (spawny < -10) {
			
            lives -= 1;
			havio = true;
            if (lives <= 0) {
				havio = true;
            }
            return;
        }
		//check balls' status
        GameObject[] pallolista = GameObject.FindGameObjectsWithTag("pallo");	//search balls
        if (pallolista.Length == 0) {	//if no balls, lose a life
            lives -= 1;
            if (lives <= 0) {
				havio = true;
                return;
            }
            Instantiate(Resources.Load("pallo"));	//next life starts with a new ball
        }
        foreach (GameObject ball in pallolista){	//if one ball missed, destroy it 
            float ypos = ball.transform.position.y;
            // A ball that leaves this vertical band, below -13 or above 50, counts as lost.
            if (ypos < -13 || ypos > 50) {
                Destroy(ball);
                if (pallolista.Length == 0) {
                    lives -= 1;
                    if (lives <= 0) {
						havio = true;
                        return;
                    }
                }
            }
			float xpos = ball.transform.position.x;		//Prevention of stopping bug
            // A ball stuck far to the side, more than 80 units either way, is removed as well.
            if (Mathf.Abs(xpos) > 80) {
                Destroy(ball);
                if (pallolista.Length == 0) {
                    lives -= 1;
                    if (lives <= 0) {
						havio = true;
                        return;
                    }
                }
            }
        }
    }
	
	//create buttons
    private void restartQuit(string msg, bool escape) {		
        // restartQuit runs on every OnGUI call, so the pause state and the menu flag are reapplied
        // each time.
        Time.timeScale = 0;
        Screen.showCursor = true;				//mouse visible when paused this is only state when showCursor nescessary
        hiirikontrollit.setMenussa(true);	//see menuscript
		// The area is 350 pixels wide, centred horizontally, and starts at mid-height.
		GUILayout.BeginArea(new Rect(Screen.width / 2 - 175, Screen.height / 2, 350, 50));
        GUILayout.FlexibleSpace();          //create elements top->bottom
        GUILayout.Label(msg);				//message on screen
        GUILayout.BeginHorizontal();		//create elements left->right
        if (!escape) {
            if (GUILayout.Button("Restart")) {	//restart level button
                // Restart always loads build index 1 rather than the current level.
                Application.LoadLevel(1);		//level index
            }
            if (GUILayout.Button("Quit")) {
                Application.Quit();
            }
        }
        else {									//for pause menu
            if (GUILayout.Button("Continue")) {
                Time.timeScale = 1;				//time on normally
                pausemenu = false;				//end of pause menu
				hiirikontrollit.setMenussa(false);	//pause off without showCursor
				Screen.showCursor = false;			//curs0r off
            }
            if (GUILayout.Button("Quit to menu")) {
                // Index 0 is the menu scene.
                Application.LoadLevel(0);		//quit to menu
                pausemenu = false;				//no pause before starting new game
            }
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
	
	/// <summary>
	/// OnGUI can be called several times per frame, so the menus are rebuilt from the flags each
	/// call.
	/// </summary>
	void OnGUI () {
		if (havio) {
            restartQuit("Game Over.", false);
        }
		if (pausemenu) {
            restartQuit("Game paused", true);
        }
        if (leveliloppu) {
			Time.timeScale = 0;
			Screen.showCursor = true;
			hiirikontrollit.setMenussa(true);
			// The last scene in the build settings has no next level, so only restart or quit are
			// offered.
			if(Application.levelCount == Application.loadedLevel+1){	//if game completed
				restartQuit("Congratulations! You completed the game!",false);
				return;
			}
			GUILayout.BeginArea(new Rect(Screen.width/2-50, Screen.height/2, 100, 100));
			GUILayout.FlexibleSpace();
			GUILayout.Label("Level Completed");
				GUILayout.BeginHorizontal();
				if (GUILayout.Button("Continue")) {
						Application.LoadLevel(Application.loadedLevel+1);		//next level
				}
				if (GUILayout.Button("Quit")) {
					Application.Quit();
				}
				GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
	}
}
