/*
 * Keeps one controller alive across scene loads to track character selection, unlocks, mute state
 * and the round timer, and to drive each fight's start and end. Awake subscribes to sceneLoaded
 * once, reads unlocks and the mute flag from PlayerPrefs and finds the AudioManager. Each later
 * scene load runs InitializeScene, which re-finds the UI and audio objects and resets the timer.
 * In fight scenes it also disables both fighters, plays the ready and fight animations, and
 * re-enables the fighters after three seconds. Update counts the round timer up and calls GameDraw
 * at COUNTDOWNTIMER seconds. GameOver, GameWin and GameDraw freeze the fighters, play a result
 * sound, show a panel and request an interstitial ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;


namespace Controller
{
    public class GameController : MonoBehaviour
    {
        /// <summary>
        /// Static reference that Player, Shadow and LoadLevelWiseContent read; it is set by the
        /// first GameController to wake.
        /// </summary>
        public static GameController instance = null;

        public static bool GAMEOVERBOOL = false; 
        /// <summary>
        /// Loaded from the "Mute" PlayerPrefs key; AudioManager plays effects only while this is 0.
        /// </summary>
        public static int MUTE;
        public static int SELECTEDLEVEL;
        
        public bool multiPlayer = false;
        public int totalChar = 5;
        /// <summary>
        /// One flag per character, read from the PlayerPrefs keys char0 to char4 when totalChar is
        /// 5; a missing key reads as 0.
        /// </summary>
        public int[] unlockedCharacters;

        public float COUNTDOWNTIMER = 60f;
        /// <summary>
        /// Seconds elapsed in the current round; Update counts it up only while levelTimerEnabled
        /// is true.
        /// </summary>
        public float curCountdownTimer = 0f;

        public UIController uiControl;
        public int selectedPlayer1;
        public int selectedPlayer2;
        public int powerIncreaseRate = 20;

        public GameObject hitParticle;

        public bool levelTimerEnabled = false;

        public AudioManager audioMan;

        public Player player1Script;
        public Player player2Script;
        public GameObject player1Shadow;
        public GameObject player2Shadow;

        public bool isMainMenu;        

        void Awake()
        {
            //Check if instance already exists
            if (instance == null)
            {
                //if not, set instance to this
                instance = this;
                // Only the instance that becomes the singleton subscribes, so InitializeScene runs
                // once per scene load.
                SceneManager.sceneLoaded += SceneManager_sceneLoaded;
            }

            //If instance already exists and it's not this:
            else if (instance != this)
            {
                //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of a GameManager.
                Destroy(gameObject);
            }
            
            // TestValues writes 1 to every char key just before they are read back, so
            // GetCharUnlocksFromPrefs then sees every flag as 1.
            TestValues();
            GetCharUnlocksFromPrefs();
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            MUTE = PlayerPrefs.GetInt("Mute");

            //Sets this to not be destroyed when reloading scene
            DontDestroyOnLoad(gameObject);

            // The lookup is by object name, so the scene needs an object called AudioManager that
            // has this component.
            audioMan = GameObject.Find("AudioManager").GetComponent<AudioManager>();
        }

        public void GetCharUnlocksFromPrefs()
        {
            unlockedCharacters = new int[totalChar];

            for (int i = 0; i < totalChar; i++)
            {
                unlockedCharacters[i] = PlayerPrefs.GetInt("char" + i.ToString());
            }
        }

        /// <summary>
        /// Picks the AI opponent: the lowest-indexed character other than player 1 whose flag is 0,
        /// or else a random character other than player 1. With player 1 = 2 and flags {1,1,1,0,0}
        /// it picks 3; with all flags at 1 it picks at random from 0, 1, 3 and 4.
        /// </summary>
        public void SelectAIPlayer()
        {
            uiControl.isPlayer1 = false;

            for (int i = 0; i < totalChar; i++)
            {
                if (i != selectedPlayer1 && unlockedCharacters[i] == 0)
                {
                    selectedPlayer2 = i;
                    uiControl.SelectPlayer2(selectedPlayer2);
                    return;
                }
            }

            selectedPlayer2 = SelectRandomWithoutThis(0, totalChar,  selectedPlayer1);
            uiControl.SelectPlayer2(selectedPlayer2);
        }

        /// <summary>
        /// Returns start..start+count-1 without thisNum; with count = 5 and thisNum = 2 it picks
        /// from 0, 1, 3, 4.
        /// </summary>
        private int SelectRandomWithoutThis(int start, int count, int thisNum)
        {
            System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();

            for (int i = 0; i < count; i++)
            {
                list.Add(start + i);
            }

            // Remove drops only the first match; if thisNum is outside the range, the list is left
            // unchanged.
            list.Remove(thisNum);
            
            int rand = Random.Range(0, list.Count);

            return list[rand];
        }

        private void TestValues()
        {
            for (int i = 0; i < totalChar; i++)
            {
                PlayerPrefs.SetInt("char" + i.ToString(), 1);
            }
        }

        void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
        {
            InitializeScene();
        }


        private void InitializeScene()
        {
            // Time scale is reset here because Win slows it to 0.3 and Pause sets it to 0, and
            // either value could still be in effect when a scene loads.
            Time.timeScale = 1f;
            
            uiControl = GameObject.Find("UIControl").GetComponent<UIController>();
            audioMan = GameObject.Find("AudioManager").GetComponent<AudioManager>();

            // The mode is taken from the scene name; DisablePlayScripts and EnablePlayScripts use
            // it to choose between the Player2 and AIPlayer objects.
            multiPlayer = SceneManager.GetActiveScene().name.Contains("PlayerVSPlayer");
            levelTimerEnabled = false;
            curCountdownTimer = 0f;

            GetCharUnlocksFromPrefs();

            uiControl.DisableSuper();

            if (SceneManager.GetActiveScene().name.Contains("SinglePlayer"))
            {
                uiControl.ShowMoveActionPanel();
                uiControl.SetInGamePlayerImages();

                audioMan.PlayGameplayBGSound();
                AssignShadows();
                // The fighters stay disabled through the ready and fight animations. The Countdown
                // coroutine re-enables them after 3 seconds, the same delay after which
                // StartLevelTimer starts the round clock.
                DisablePlayScripts();

                uiControl.PlayReadyAnim();
                uiControl.Invoke("DisableReadyText", 2f);
                uiControl.Invoke("PlayFightAnim", 2f);

                Invoke("StartLevelTimer", 3f);

                // WaitForSeconds in Countdown follows Time.timeScale, which was set to 1 at the
                // top of this method.
                StartCoroutine("Countdown");
            }

            if (SceneManager.GetActiveScene().name.Contains("PlayerVSPlayer"))
            {
                audioMan.PlayGameplayBGSound();
                AssignShadows();
                DisablePlayScripts();

                uiControl.PlayReadyAnim();
                uiControl.Invoke("DisableReadyText", 2f);
                uiControl.Invoke("PlayFightAnim", 2f);

                Invoke("StartLevelTimer", 3f);

                StartCoroutine("Countdown");

            }

            // This is an exact name match, unlike the Contains checks above; any other scene
            // clears isMainMenu.
            if (SceneManager.GetActiveScene().name == "MainMenu")
            {
                audioMan.PlayMainMenuBGSound();
                isMainMenu = true;
                selectedPlayer1 = 0;
                selectedPlayer2 = 0;
                uiControl.HideMoveActionPanel();
            }
            else
            {
                isMainMenu = false;
            }

            uiControl.CheckSoundOnOff();   
        
            GAMEOVERBOOL = false;         

        }

        private void AssignShadows()
        {
            player1Shadow = GameObject.Find("Player1Shadow");
            player2Shadow = GameObject.Find("Player2Shadow");
        }

        private void DisablePlayScripts()
        {
            // The fighters are looked up by object name on every call rather than cached, so fight
            // scenes need objects named Player and either Player2 or AIPlayer.
            player1Script = GameObject.Find("Player").GetComponent<Player>();
            if (multiPlayer)
            {
                player2Script = GameObject.Find("Player2").GetComponent<Player>();
            }
            else
            {
                player2Script = GameObject.Find("AIPlayer").GetComponent<Player>();
            }
            

            player1Script.enabled = false;
            player2Script.enabled = false;
        }

        private void EnablePlayScripts()
        {
            player1Script = GameObject.Find("Player").GetComponent<Player>();
            if (multiPlayer)
            {
                player2Script = GameObject.Find("Player2").GetComponent<Player>();
            }
            else
            {
                player2Script = GameObject.Find("AIPlayer").GetComponent<Player>();
            }

            player1Script.enabled = true;
            player2Script.enabled = true;
        }

        private void ChangeLayersRecursively(GameObject go, LayerMask layer)
        {
        }

        IEnumerator Countdown()  //Can use Invoke, but lazy :)
        {
            yield return new WaitForSeconds(3f);
            uiControl.DisableFightText();
            EnablePlayScripts();
        }

        /// <summary>
        /// Shuffles in place: each slot i swaps with a random slot from i to the end. The array
        /// passed in is itself changed and then returned.
        /// </summary>
        private GameObject[] ShuffleGameObjectArray(GameObject[] arr)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                GameObject temp = arr[i];
                int randomIndex = Random.Range(i, arr.Length);
                arr[i] = arr[randomIndex];
                arr[randomIndex] = temp;
            }

            return arr;
        }

        // Use this for initialization
        void Start()
        {
        }

        void Update()
        {
            // The round timer does not advance on frames when Escape is held, because the timing
            // code sits in the else branch.
            if (Input.GetKey(KeyCode.Escape))
            {
                if (SceneManager.GetActiveScene().name == "MainMenu")
                {
                    Application.Quit();
                }
                else
                {
                    uiControl.Pause();
                }
            }
            else
            {
                if (levelTimerEnabled)
                {
                    // Time.deltaTime is scaled, so a paused game (timeScale 0) stops the clock.
                    // With COUNTDOWNTIMER at 60, the draw fires on the first frame at or past 60
                    // seconds.
                    if (curCountdownTimer >= COUNTDOWNTIMER)
                    {
                        levelTimerEnabled = false;
                        GameDraw();
                    }
                    else
                    {
                        curCountdownTimer += Time.deltaTime;
                    }
                }
            }
        }

        public void RestartLevel()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

        public void Pause()
        {
            Time.timeScale = 0f;
        }

        public void Resume()
        {
            Time.timeScale = 1f;
        }

        public void GameOver()
        {
            uiControl.HideMoveActionPanel();

            DisablePlayScripts();
            
            audioMan.PlayGameOverLowScoreSound();

            if (uiControl == null)
            {
                uiControl = GameObject.Find("UIControl").GetComponent<UIController>();
            }

            uiControl.ShowGameLosePanel();
            // Clearing the flag keeps Update from also calling GameDraw after this result.
            levelTimerEnabled = false;

            AdsController.ShowIntAds();
        }

        public void GameWin()
        {
            uiControl.HideMoveActionPanel();

            DisablePlayScripts();

            audioMan.PlayGameOverHighScoreSound();         
            // A single-player win sets the unlock keys for the opponent's index and the next index
            // to 1; beating character 2 writes char2 and char3.
            PlayerPrefs.SetInt("char" + selectedPlayer2.ToString(), 1);
            PlayerPrefs.SetInt("char" + (selectedPlayer2 + 1).ToString(), 1);

            if (uiControl == null)
            {
                uiControl = GameObject.Find("UIControl").GetComponent<UIController>();
            }

            uiControl.ShowGameWinPanel();
            levelTimerEnabled = false;

            AdsController.ShowIntAds();
        }

        /// <summary>
        /// The two-player result: it passes the winner's playerNumber to the win panel and changes
        /// no unlock keys.
        /// </summary>
        public void GameWin(int winner)
        {
            uiControl.HideMoveActionPanel();

            DisablePlayScripts();

            audioMan.PlayGameOverHighScoreSound();

            if (uiControl == null)
            {
                uiControl = GameObject.Find("UIControl").GetComponent<UIController>();
            }

            uiControl.ShowGameWinPanel(winner);
            levelTimerEnabled = false;

            AdsController.ShowIntAds();
        }

        /// <summary>
        /// Update calls this when the round clock runs out; a draw uses the same low-score sound as
        /// a loss.
        /// </summary>
        public void GameDraw()
        {
            uiControl.HideMoveActionPanel();

            DisablePlayScripts();

            audioMan.PlayGameOverLowScoreSound();

            if (uiControl == null)
            {
                uiControl = GameObject.Find("UIControl").GetComponent<UIController>();
            }

            uiControl.ShowGameDrawPanel();
            levelTimerEnabled = false;

            AdsController.ShowIntAds();
        }

        public void LoadMainMenu()
        {
            SceneManager.LoadScene("MainMenu");
        }

        /// <summary>
        /// Called by name through Invoke 3 seconds after a fight scene loads.
        /// </summary>
        public void StartLevelTimer()
        {
            levelTimerEnabled = true;
        }
    }
}
