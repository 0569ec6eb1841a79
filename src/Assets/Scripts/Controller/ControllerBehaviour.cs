/*
 * Runs the game's top-level flow. Each frame it eases the camera toward the origin object for the
 * current gameState and lets the player pick mode and difficulty on the mode screen.
 * InitialiseMode starts a run: it spawns the player and the mode controller, starts the music and
 * lays out the score texts. Once the player object disappears during a run, Update records best
 * scores, clears the play field and slides the game-over text and buttons into place. Pause
 * toggles a static flag and swaps pausable objects for coloured markers and back. Scores, the
 * pause flag and the sound helpers are static, so other scripts reach them without a reference.
 */
using UnityEngine;

public class ControllerBehaviour : MonoBehaviour
{
    /// <summary>
    /// Compared against the literal names Endurance, Mechanism, Increment and Nemesis; "None" means
    /// no mode is picked yet.
    /// </summary>
    public string gameMode    = "None";
    /// <summary>
    /// Names the current screen: Update looks for a scene object called "Origin " plus this value
    /// to aim the camera, and the values "Game" and "Mode" switch on the in-run and selection
    /// logic.
    /// </summary>
    public string gameState   = "Menu";
    /// <summary>
    /// Kept within 0 to 2 by the selection code; it indexes the second dimension of the score
    /// arrays and the three-entry music arrays.
    /// </summary>
    public int    gameDifficulty;

    /// <summary>
    /// Dead zone for the Vertical and Horizontal axes: readings within ±0.1 are ignored when
    /// stepping through the menus.
    /// </summary>
    public static float axisThreshold = 0.1f;
    /// <summary>
    /// Shared pause flag flipped by Pause; while it is true, the end-of-run branch in Update does
    /// not run.
    /// </summary>
    public static bool paused = false;

    /// <summary>
    /// Best plain score per mode (0 Endurance, 1 Mechanism, 2 Increment, 3 Nemesis) and per
    /// difficulty 0 to 2.
    /// </summary>
    public static float[,] bestScore = new float [4,3]; //gameMode, difficulty
    /// <summary>
    /// The last index holds the two extra values that UpdateAdditionalScore compares, first value
    /// first.
    /// </summary>
    public static float[,,] bestExtraScore = new float [4,3,2]; //gameMode, difficulty, score
    /// <summary>
    /// Score of the current run; InitialiseMode resets it, and Update halves it after a run when
    /// eraseScore is set.
    /// </summary>
    public static float score;
    public static bool eraseScore;
    /// <summary>
    /// Chooses which end text Update shows when the run finishes; Start and InitialiseMode clear
    /// it.
    /// </summary>
    public static bool win;

    public GameObject playerPrefab;
    public GameObject endurancePrefab;
    public GameObject mechanismPrefab;
    public GameObject pauseObjectPrefab;

    public AudioClip gameStartAudio;
    public AudioClip gamePauseAudio;
    public AudioClip gameResumeAudio;
    public AudioClip[] blipAudio;
    public AudioClip[] musicEnduranceAudio = new AudioClip[3];
    public AudioClip[] musicMechanismAudio = new AudioClip[3];
    public AudioClip   musicIncrementAudio;
    public AudioClip   musicNemesisAudio;
    /// <summary>
    /// Chosen by InitialiseMode from the mode and difficulty; a mode with no case there leaves the
    /// previous clip in place.
    /// </summary>
    AudioClip music;

    /// <summary>
    /// The spawned player; when this becomes null while gameState is "Game", Update treats the run
    /// as over.
    /// </summary>
    GameObject player;

    // Use this for initialization
    void Start ()
    {
        // Seeds Unity's random generator from Network.time rounded to a whole number.
        Random.seed = Mathf.RoundToInt((float)Network.time);

        score = 0;
        eraseScore = false;
        win       = false;

        //initialise scores
        for (int m = 0; m < 4; m++)
        {
            // Zeroes all 12 best scores and all 24 extra scores; because they are static, they are
            // reset whenever a controller starts.
            for (int d = 0; d < 3; d++)
            {

                bestScore [m, d] = 0;
                for (int s = 0; s < 2 ; s++)
                {
                    bestExtraScore [m, d, s] = 0;
                }
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        //move camera
        string pos = "Origin " + gameState;
        if (GameObject.Find (pos) != null)
        {
            Transform origin = GameObject.Find (pos).transform;
            // Each frame the camera moves an eighth of the remaining x/y distance toward the
            // origin. For example, 8 units away it moves 1, then 0.875; once within 0.01 it snaps
            // onto the origin with z set to -10.
            if (Vector2.Distance(origin.position, Camera.main.transform.position) > 0.01f) {
                // Casting to Vector2 and back leaves z out of the step, so only x and y move.
                Camera.main.transform.position += (Vector3)((Vector2)origin.position - (Vector2)Camera.main.transform.position) / 8;
            } else {
                Camera.main.transform.position = new Vector3 (origin.position.x, origin.position.y, -10);
            }
        }

        //pause during game
        if (Input.GetButtonDown ("Pause") == true && gameState == "Game" && player != null)
        {
            // Pause uses the player object, so it is only called here while one exists.
            Pause();
        }

        //fullscreen
        if (Input.GetButtonDown ("Fullscreen")) {
            Screen.fullScreen = !Screen.fullScreen;
        }

        //change difficulty
        if (gameState == "Mode")
        {
            //vertical movement for difficulty
            if (gameMode != "None" && Input.GetButtonDown ("Vertical"))
            {
                // Up lowers the difficulty and down raises it, clamped to 0 to 2; GetButtonDown
                // limits this to one step per press.
                if (Input.GetAxis ("Vertical") > axisThreshold && gameDifficulty > 0)
                {
                    PlayAudio (blipAudio[2], 0.5f);
                    gameDifficulty--;
                }
                if (Input.GetAxis ("Vertical") < -axisThreshold && gameDifficulty < 2)
                {
                    PlayAudio (blipAudio[2], 0.5f);
                    gameDifficulty++;
                }
            }
            //horizontal movement for mode
            string[] modeArray = new string[]{"None", "Endurance", "Mechanism", "Increment", "Nemesis"};
            int modeIndex = 0;
            //find out which mode we're on
            for (int i = 0; i < 5; i++)
            {
                // A gameMode that is not in the list leaves modeIndex at 0, so the write below
                // resets it to "None".
                if (modeArray [i] == gameMode)
                {
                    modeIndex = i;
                    break;
                }
            }
            // Only indices 0 to 2 are reachable: right stops at Mechanism (2) and left stops at
            // Endurance (1), so "None" is left on the first right press and never returned to.
            if (Input.GetButtonDown ("Horizontal"))
            {
                if (Input.GetAxis ("Horizontal") > axisThreshold && modeIndex < 2)
                {
                    PlayAudio (blipAudio[2], 0.5f);
                    modeIndex++;
                }
                if (Input.GetAxis ("Horizontal") < -axisThreshold && modeIndex > 1)
                {
                    PlayAudio (blipAudio[2], 0.5f);
                    modeIndex--;
                }
            }
            gameMode = modeArray [modeIndex];
        }

        //keep music at full volume
        if (Camera.main.transform.FindChild ("MusicSource") != null)
        {
            Transform musicSourceObject = Camera.main.transform.FindChild ("MusicSource");
            if (musicSourceObject.GetComponent<AudioSource>() != null)
            {
                AudioSource musicSource =  musicSourceObject.GetComponent<AudioSource>();
                // Forced back to full volume every frame, whatever changed it.
                musicSource.volume = 1;
            }
        }

        //after player dies...
        if (player == null && gameState == "Game" && paused == false)
        {

            //make mouse visible
            Cursor.visible = true;

            //determine mode index
            int modeIndex = 0;
            // This branch runs on every frame after the player is gone, not once, so the score
            // recording and the button slides below repeat until gameState changes. The mapping
            // here matches the score arrays; "None" or an unknown mode falls to 0.
            if (gameMode == "Endurance")
            {
                modeIndex = 0;
            }
            else if (gameMode == "Mechanism")
            {
                modeIndex = 1;
            }
            else if (gameMode == "Increment")
            {
                modeIndex = 2;
            }
            else if (gameMode == "Nemesis")
            {
                modeIndex = 3;
            }

            //record high score
            if (gameMode == "Endurance" || gameMode == "Increment") {
                // Endurance and Increment keep a single best score; the other modes go to the
                // extra-score pair, which UpdateAdditionalScore records only for Mechanism.
                UpdateHighScore (modeIndex, gameDifficulty);
            } else {
                UpdateAdditionalScore (modeIndex, gameDifficulty);
            }

            //halve score for next game
            if (eraseScore)
            {
                // Runs after the best score is recorded, and the flag is cleared so the halving
                // happens once per run: 10 becomes 5, while 0.8 drops to 0.
                if (score <= 1)
                {
                    score = 0;
                }
                else
                {
                    score /= 2;
                }
                eraseScore = false;
            }

            //mute music
            if (Camera.main.transform.FindChild ("MusicSource") != null)
            {
                Transform musicSourceObject = Camera.main.transform.FindChild ("MusicSource");
                if (musicSourceObject.GetComponent<AudioSource>() != null)
                {
                    // Stop rather than Pause, so the next Play in InitialiseMode starts the clip
                    // from its beginning.
                    musicSourceObject.GetComponent<AudioSource>().Stop ();
                }
            }

            //destroy all objects
            GameObject[] collidersArray = GameObject.FindGameObjectsWithTag("PlayerColliders");
            if (collidersArray != null) {
                foreach(GameObject collider in collidersArray) {
                    // Gear bullets whose parent is their pool are only deactivated, so the pool
                    // keeps them. RedCircle and RedBoss stay in the scene but lose their
                    // Collider2D, and every other tagged collider is destroyed.
                    if (collider.transform.parent != null && collider.transform.parent.name == "RedBossBulletGearPool") {
                        collider.SetActive(false);
                    } else if (collider.name != "RedCircle" && collider.name != "RedBoss") {
                        Destroy(collider);
                    } else if (collider.GetComponent<Collider2D>() != null) {
                        Destroy(collider.GetComponent<Collider2D>());
                    }
                }
            }
            // Blue gears, mode controllers and spawners are destroyed outright, with no pool
            // exception.
            GameObject[] gearsArray = GameObject.FindGameObjectsWithTag("BlueGears");
            if (gearsArray != null) {
                foreach(GameObject gear in gearsArray) {
                    Destroy(gear);
                }
            }
            GameObject[] controllersArray = GameObject.FindGameObjectsWithTag("ModeControllers");
            if (controllersArray != null) {
                foreach(GameObject controller in controllersArray) {
                    Destroy(controller);
                }
            }
            GameObject[] spawnersArray = GameObject.FindGameObjectsWithTag("Spawners");
            if (spawnersArray != null) {
                foreach(GameObject spawner in spawnersArray) {
                    Destroy(spawner);
                }
            }

            //show final text
            if (win)
            {
                // InitialiseMode parks the end texts at local y -5; this moves the matching one
                // back to its parent's origin.
                if (GameObject.Find ("Text Game End Win") != null)
                {
                    GameObject.Find ("Text Game End Win").transform.localPosition = new Vector3 (0, 0, 0);
                }
            }
            else
            {
                if (GameObject.Find ("Text Game End Lose") != null)
                {
                    GameObject.Find ("Text Game End Lose").transform.localPosition = new Vector3 (0, 0, 0);
                }
            }

            //show game over menu
            if (GameObject.Find ("Button Retry") != null)
            {
                // Both buttons ease from their parked y of -5 toward their goal by an eighth of
                // the gap per frame, then snap once within 0.01. For example, going from -5 toward
                // -2.4, the Retry button moves 0.325 on the first frame.
                Vector3 goalPosition = new Vector3 (0, -2.4f, 0);
                GameObject retryButton = GameObject.Find ("Button Retry");
                if (Vector3.Magnitude(goalPosition - retryButton.transform.localPosition) > 0.01f) {
                    retryButton.transform.localPosition += (goalPosition - retryButton.transform.localPosition) / 8;
                } else {
                    retryButton.transform.localPosition = goalPosition;
                }
            }
            if (GameObject.Find ("Button Back from Game") != null)
            {
                Vector3 goalPosition = new Vector3 (0, -3.2f, 0);
                GameObject backButton = GameObject.Find ("Button Back from Game");
                if (Vector3.Magnitude(goalPosition - backButton.transform.localPosition) > 0.01f) {
                    backButton.transform.localPosition += (goalPosition - backButton.transform.localPosition) / 8;
                } else {
                    backButton.transform.localPosition = goalPosition;
                }
            }
        }
        
    }

    /// <summary>
    /// Starts a run in the given mode. It needs a scene object named "Origin Game" as the spawn
    /// point. The score-text layout further down reads the gameMode field rather than the mode
    /// argument.
    /// </summary>
    public void InitialiseMode (string mode)
    {
        //make cursor invisible
        Cursor.visible = false;

        //reset score and win status
        score = 0;
        win   = false;

        //create player
        player = Instantiate (playerPrefab, new Vector3 (0, 0, 0) + GameObject.Find ("Origin Game").transform.position, Quaternion.identity) as GameObject;
        // Drops Unity's "(Clone)" suffix so the object is named Player.
        player.name = "Player";

        //create mode
        switch (mode)
        {
            // Modes other than these two get no controller here, and music and eraseScore keep
            // their values from the previous run.
            case "Endurance":
                GameObject enduranceController = Instantiate (endurancePrefab, new Vector3 (0, 0, 0), Quaternion.identity) as GameObject;
                if (enduranceController.GetComponent<EnduranceControllerBehaviour> () != null)
                {
                    // Difficulty scales the endurance settings. spawnEnemyArray entries 3 and 4
                    // turn on at difficulty 1 and 2. At difficulty 0 the pattern level, pattern
                    // percent, circle speed, enemy speed and spawn delay are 1, 0.1, 0.5, 1 and 1;
                    // at difficulty 2 they are 5, 0.3, 0.7, 1.4 and 0.8.
                    enduranceController.GetComponent<EnduranceControllerBehaviour>().spawnEnemyArray[3] = gameDifficulty >= 1;
                    enduranceController.GetComponent<EnduranceControllerBehaviour>().spawnEnemyArray[4] = gameDifficulty >= 2;
                    enduranceController.GetComponent<EnduranceControllerBehaviour>().spawnPatternLevel   = gameDifficulty * 2 + 1;
                    enduranceController.GetComponent<EnduranceControllerBehaviour>().patternPercent      = gameDifficulty * 0.1f + 0.1f;

                    enduranceController.GetComponent<EnduranceControllerBehaviour>().circleSpeed = 0.5f + gameDifficulty * 0.1f;
                    enduranceController.GetComponent<EnduranceControllerBehaviour>().enemySpeed  = 1     + gameDifficulty * 0.2f;
                    enduranceController.GetComponent<EnduranceControllerBehaviour>().spawnDelay  = 1     - gameDifficulty * 0.1f;

                    for (int e = 0; e < 2; e++)
                    {
                        // The first two spawnEnemyLevelArray entries become 2 at difficulty 2 and
                        // 1 otherwise.
                        enduranceController.GetComponent<EnduranceControllerBehaviour>().spawnEnemyLevelArray[e] = gameDifficulty >= 2 ? 2 : 1;
                    }
                }
                music = musicEnduranceAudio [gameDifficulty];
                eraseScore = false;
                break;
            case "Mechanism":
                Instantiate(mechanismPrefab, new Vector3(0,0,0), Quaternion.identity);
                music = musicMechanismAudio [gameDifficulty];
                // Set so that Update halves the score after the player dies; Endurance clears it
                // instead.
                eraseScore = true;
                break;
        }

        //hide scores
        string[] scoreNames = new string[]{"Text Score", "Text Highscore"};
        // Repositions both score texts and switches the extra-score display. Mechanism moves them
        // aside, sets them at size 96 and zeroes their extra pairs; every other mode restores the
        // default spot and size 128.
        for (int i = 0; i < 2; i++)
        {
            if (GameObject.Find (scoreNames [i]) != null && GameObject.Find (scoreNames [i]).GetComponent<TextScoreBehaviour> () != null)
            {
                RectTransform rectTransform = GameObject.Find (scoreNames [i]).GetComponent<RectTransform> ();
                TextScoreBehaviour textScoreBehaviour = GameObject.Find (scoreNames [i]).GetComponent<TextScoreBehaviour> ();
                UnityEngine.UI.Text text = GameObject.Find (scoreNames [i]).GetComponent<UnityEngine.UI.Text> ();

                //move objects to corner on mechanism mode or reset to original position
                if (gameMode == "Mechanism")
                {
                    if (i == 0) {
                        rectTransform.localPosition = new Vector3 (-390, 100, 0);
                    } else {
                        rectTransform.localPosition = new Vector3 (-330, -100, 0);
                    }
                    textScoreBehaviour.useAdditionalScores = true;
                    textScoreBehaviour.additionalScore [0] = 0;
                    textScoreBehaviour.additionalScore [1] = 0;
                    text.fontSize = 96;
                }
                else
                {
                    if (i == 0) {
                        rectTransform.localPosition = new Vector3 (-400, 100, 0);
                    } else {
                        rectTransform.localPosition = new Vector3 (-320, -100, 0);
                    }
                    textScoreBehaviour.useAdditionalScores = false;
                    text.fontSize = 128;
                }
            }
        }

        //play start sound
        PlayAudio (gameStartAudio, 0.5f);

        //start music
        if (Camera.main.transform.FindChild ("MusicSource") != null)
        {
            Transform musicSourceObject = Camera.main.transform.FindChild ("MusicSource");
            if (musicSourceObject.GetComponent<AudioSource>() != null)
            {
                AudioSource musicSource =  musicSourceObject.GetComponent<AudioSource>();
                musicSource.clip = music;
                // Looping clip on the camera's MusicSource child; Update keeps it at volume 1, and
                // Pause pauses or resumes it.
                musicSource.loop = true;
                musicSource.Play ();
            }
        }
        //hide end texts
        if (GameObject.Find ("Text Game End Win") != null)
        {
            // Parks the end texts and game-over buttons at local y -5, the start point from which
            // the end-of-run branch of Update moves them.
            GameObject.Find ("Text Game End Win").transform.localPosition = new Vector3 (0, -5, 0);
        }
        if (GameObject.Find ("Text Game End Lose") != null)
        {
            GameObject.Find ("Text Game End Lose").transform.localPosition = new Vector3 (0, -5, 0);
        }
        if (GameObject.Find ("Button Retry") != null)
        {
            GameObject.Find ("Button Retry").transform.localPosition = new Vector3 (0, -5, 0);
        }
        if (GameObject.Find ("Button Back from Game") != null)
        {
            GameObject.Find ("Button Back from Game").transform.localPosition = new Vector3 (0, -5, 0);
        }
    }

    /// <summary>
    /// Each call flips the pause state, so a second call undoes the first. The player must not be
    /// null, because the player object is shown or hidden at the end.
    /// </summary>
    public void Pause ()
    {
        paused = !paused;
        Cursor.visible = paused;

        Transform pausablesPool   = null;
        if (GameObject.Find ("PausablesPool") != null)
        {
            pausablesPool = GameObject.Find ("PausablesPool").transform;

            // Walks backwards because a child may be moved to another parent inside the loop,
            // which shifts the indices of the children after it.
            for (int i = pausablesPool.childCount - 1; i >= 0; i--)
            {
                Transform child = pausablesPool.GetChild(i);
                if (child != null) {

                    // Pausing leaves a red marker at each player collider's position, since the
                    // collider itself is then deactivated.
                    if (paused && child.tag == "PlayerColliders") {
                        //make new game object as pause copy
                        GameObject pauseObject = Instantiate(pauseObjectPrefab, child.transform.position, Quaternion.identity) as GameObject;
                        if (pauseObject.GetComponent<SpriteRenderer>() != null) {
                            pauseObject.GetComponent<SpriteRenderer>().color = new Color(1f,0f,0f,1f);
                        }
                    }

                    

                    string compareName = "RedBossBulletGear";
                    // On resume, children whose names start with RedBossBulletGear go back to
                    // their own pool, undoing the move the second loop makes when pausing.
                    if (paused == false && child.name.Length >= compareName.Length && child.name.Substring(0,compareName.Length) == compareName && GameObject.Find("RedBossBulletGearPool") != null)
                    {
                        child.parent = GameObject.Find ("RedBossBulletGearPool").transform;
                    }

                    child.gameObject.SetActive(!paused);
                }
            }
        }

        // Runs after the loop above, so gears moved into PausablesPool here while pausing are not
        // visited twice. They are deactivated directly and return through the loop above on
        // resume; inactive gears stay in their pool untouched.
        if (GameObject.Find ("RedBossBulletGearPool") != null)
        {
            pausablesPool   = GameObject.Find ("RedBossBulletGearPool").transform;

            for (int i = pausablesPool.childCount - 1; i >= 0; i--)
            {
                Transform child = pausablesPool.GetChild(i);
                
                if (paused && child.gameObject.activeSelf == true) {
                    //make new game object as pause copy
                    GameObject pauseObject = Instantiate(pauseObjectPrefab, child.transform.position, Quaternion.identity) as GameObject;
                    if (pauseObject.GetComponent<SpriteRenderer>() != null) {
                        pauseObject.GetComponent<SpriteRenderer>().color = new Color(1f,0f,0f,1f);
                    }

                    if (GameObject.Find("PausablesPool") != null)
                    {
                        child.parent = GameObject.Find ("PausablesPool").transform;
                    }
                    child.gameObject.SetActive(false);
                }
            }
        }
        if (paused)
        {
            // The player's marker is blue, to set it apart from the red ones.
            GameObject pauseObject = Instantiate(pauseObjectPrefab, player.transform.position, Quaternion.identity) as GameObject;
            if (pauseObject.GetComponent<SpriteRenderer>() != null) {
                pauseObject.GetComponent<SpriteRenderer>().color = new Color(0f,0.5f,1f,1f);
            }
        }
        else
        {
            // Resuming destroys every object tagged PausedObjects, which covers the markers if
            // pauseObjectPrefab carries that tag.
            GameObject[] pauseObjectArray = GameObject.FindGameObjectsWithTag("PausedObjects");
            foreach (GameObject pauseObject in pauseObjectArray) {
                if (pauseObject != null) {
                    Destroy(pauseObject);
                }
            }
        }

        //pause player
        player.SetActive (!paused);

        //play/stop music
        if (Camera.main.transform.FindChild ("MusicSource") != null)
        {
            Transform musicSourceObject = Camera.main.transform.FindChild ("MusicSource");
            if (musicSourceObject.GetComponent<AudioSource>() != null)
            {
                AudioSource musicSource =  musicSourceObject.GetComponent<AudioSource>();

                if (paused)
                {
                    // Uses the one-argument PlayAudio, so these cues play at volume 1.
                    PlayAudio(gamePauseAudio);
                    musicSource.Pause ();
                }
                else
                {
                    PlayAudio(gameResumeAudio);
                    musicSource.UnPause();
                }
            }
        }

        //set resume button position
        if (GameObject.Find ("Set Resume") != null) {
            // The Set Resume object sits at local y 0 while paused and at y -5 otherwise.
            GameObject.Find ("Set Resume").transform.localPosition = new Vector3(0, paused ? 0 : -5, 0);
        }
    }

    public static void UpdateHighScore (int mode, int difficulty)
    {
        // Strictly greater, so a score equal to the best leaves it unchanged.
        if (score > bestScore [mode, difficulty])
        {
            bestScore [mode, difficulty] = score;
        }
    }

    public static void UpdateAdditionalScore (int mode, int difficulty)
    {
        // Only Mechanism (index 1) is recorded; other modes leave bestExtraScore untouched. The
        // pair is read from the TextScoreBehaviour on the Text Score object.
        if (mode == 1)
        {
            if (GameObject.Find ("Text Score") != null && GameObject.Find ("Text Score").GetComponent<TextScoreBehaviour> () != null)
            {
                TextScoreBehaviour textScoreBehaviour = GameObject.Find ("Text Score").GetComponent<TextScoreBehaviour> ();
                // Compares the pair first value first: against a best of 3-5, a run of 3-7 or 4-0
                // replaces it, while 2-9 or 3-5 does not.
                if (textScoreBehaviour.additionalScore[0] > bestExtraScore [mode, difficulty, 0])
                {
                    for (int i = 0; i < 2; i++)
                    {
                        bestExtraScore[mode, difficulty, i] = textScoreBehaviour.additionalScore[i];
                    }
                }
                else if (textScoreBehaviour.additionalScore[0] == bestExtraScore [mode, difficulty, 0] && textScoreBehaviour.additionalScore[1] > bestExtraScore [mode, difficulty, 1])
                {
                    for (int i = 0; i < 2; i++)
                    {
                        bestExtraScore[mode, difficulty, i] = textScoreBehaviour.additionalScore[i];
                    }
                }
            }
        }
    }
    /// <summary>
    /// Plays the clip at volume 1 on the first inactive child of the camera's AudioSourcePool that
    /// has an AudioSource; if no child is inactive, nothing plays. The chosen source is left
    /// active, so it is picked again only after something deactivates it.
    /// </summary>
    public static void PlayAudio (AudioClip audio) {
        //find pool
        if (Camera.main.transform.FindChild ("AudioSourcePool") != null) {
            Transform pool = Camera.main.transform.FindChild ("AudioSourcePool");
            //choose from pool
            foreach (Transform audioSource in pool) {
                //check if object is inactive
                if (audioSource.gameObject.activeSelf == false && audioSource.GetComponent<AudioSource>() != null) {
                    //activate source
                    audioSource.gameObject.SetActive(true);
                    //play audio clip
                    AudioSource source = audioSource.GetComponent<AudioSource>();
                    source.clip = audio;
                    source.volume = 1;
                    source.Play();

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Same pool search as the one-argument overload, but plays at the given volume.
    /// </summary>
    public static void PlayAudio (AudioClip audio, float volume) {
        //find pool
        if (Camera.main.transform.FindChild ("AudioSourcePool") != null) {
            Transform pool = Camera.main.transform.FindChild ("AudioSourcePool");
            //choose from pool
            foreach (Transform audioSource in pool) {
                //check if object is inactive
                if (audioSource.gameObject.activeSelf == false && audioSource.GetComponent<AudioSource>() != null) {
                    //activate source
                    audioSource.gameObject.SetActive(true);
                    //play audio clip
                    AudioSource source = audioSource.GetComponent<AudioSource>();
                    source.clip = audio;
                    source.volume = volume;
                    source.Play();

                    break;
                }
            }
        }
    }
}
