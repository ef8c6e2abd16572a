/*
 * Drives the game's on-screen UI: it shows and hides panels, animates the health and power bars,
 * and reflects character choices and the mute setting. Nearly every action reads or calls the
 * shared GameController.instance, which holds the timer values, the selected characters, the audio
 * manager, the pause state and scene loading. Bar updates go through iTween. UpdatePlayerHealth or
 * UpdatePlayerPower starts a half-second value tween, and iTween calls the matching Tween method
 * by name on each update to set the image fill. Character selection stores an index in
 * GameController, and SetInGamePlayerImages later reads both stored indices to pick the in-fight
 * portraits.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Controller
{
    public class UIController : MonoBehaviour
    {
        #region Private Fields
        
        #endregion


        #region Public Fields
        /// <summary>
        /// Panels are plain GameObjects switched with SetActive. Start picks between mainMenuPanel
        /// and inGamePanel, and the Show and Hide methods below toggle the rest.
        /// </summary>
        public GameObject mainMenuPanel;
        public GameObject inGamePanel;
        public GameObject gameOverPanel;
        public GameObject gameWinPanel;
        public GameObject gameDrawPanel;
        public GameObject pausePanel;
        public GameObject helpPanel;
        public GameObject aboutPanel;
        public GameObject charSelPanel;
        public GameObject moveActionPanel;
        /// <summary>
        /// The four bar images change only through fillAmount, which the Tween callbacks set to a 0
        /// to 1 fraction. Their fillOrigin is set again on every update.
        /// </summary>
        public Image player1Health;
        public Image player2Health;
        public Image player1Power;
        public Image player2Power;
        /// <summary>
        /// arrPlayerImages and arrPlayerNameImages are indexed by the same character number, so
        /// entry i of each must belong to the same character. Both need an entry for every number
        /// the selection buttons pass in.
        /// </summary>
        public Sprite[] arrPlayerImages;
        public Sprite[] arrPlayerNameImages;
        public Image selectedPlayerName1;
        public Image selectedPlayerName2;
        public Image selectedPlayerImage1;
        public Image selectedPlayerImage2;
        public Image inGamePlayer1Image;
        public Image inGamePlayer2Image;
        public Button playButtonCharSel;
        public Button finalBossButton;
        public GameObject fightText;
        public GameObject readyText;
        public bool isPlayer1 = true;
        public Text levelTimerText;
        public Button soundBtnMM;
        public Button soundBtnInGame;
        public Sprite soundOff;
        public Sprite soundOn;
        public GameObject superButton;
        #endregion


        /// <summary>
        /// Chooses the starting panel by the active scene's name. Only a scene named exactly
        /// "MainMenu" shows the main menu; every other scene shows the in-game panel.
        /// </summary>
        private void Start()
        {
            if(SceneManager.GetActiveScene().name == "MainMenu")
            {
                mainMenuPanel.SetActive(true);
                inGamePanel.SetActive(false);
            }
            else
            {
                mainMenuPanel.SetActive(false);
                inGamePanel.SetActive(true);
            }
            
        }

        private void Update()
        {
            // Runs every frame in every scene, the main menu included, so GameController.instance
            // and levelTimerText must exist wherever this component is active.
            UpdateLevelTimer();
        }

        private void UpdateLevelTimer()
        {
            // Shows the whole seconds left, rounded up: with COUNTDOWNTIMER 90 and
            // curCountdownTimer 12.3 the label reads "78". The custom "####" format prints nothing
            // for zero, so the label goes blank when the remainder is exactly 0.
            levelTimerText.text = Mathf.Ceil(GameController.instance.COUNTDOWNTIMER - GameController.instance.curCountdownTimer).ToString("####");
        }
        #region Life and Power Management
        /// <summary>
        /// Values are on a 0 to 100 scale, because the callbacks divide by 100. Going from 80 to 55
        /// animates the fill from 0.8 to 0.55 over half a second. A playerNo other than 1 or 2 does
        /// nothing.
        /// </summary>
        public void UpdatePlayerHealth(int prevHealth, int health, int playerNo)
        {
            if(playerNo == 1)
            {
                // Player 1's bar uses fill origin 0 and player 2's uses origin 1, so the two bars
                // fill from opposite ends.
                player1Health.fillOrigin = 0;
                // The tween runs on the health image's object, but onupdatetarget sends each
                // interpolated value back to TweenHealth1 on this object. Because the method is
                // named by a string, renaming it breaks the animation without a compile error.
                Hashtable hash = iTween.Hash("from", prevHealth * 1f, "to", health * 1f, "time", 0.5f, "onupdate", "TweenHealth1", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInOutExpo);
                iTween.ValueTo(player1Health.gameObject, hash);
            }
            else if(playerNo == 2)
            {
                player2Health.fillOrigin = 1;
                Hashtable hash = iTween.Hash("from", prevHealth * 1f, "to", health * 1f, "time", 0.5f, "onupdate", "TweenHealth2", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInOutExpo);
                iTween.ValueTo(player2Health.gameObject, hash);
            }
        }

        /// <summary>
        /// Follows the same flow and 0 to 100 scale as UpdatePlayerHealth. It uses a cubic ease-in,
        /// so the bar starts slowly and speeds up toward the new value.
        /// </summary>
        public void UpdatePlayerPower(int prevPower, int power, int playerNo)
        {
            if(playerNo == 1)
            {
                player1Power.fillOrigin = 0;
                Hashtable hash = iTween.Hash("from", prevPower*1f, "to", power*1f, "time", 0.5f, "onupdate", "TweenPower1", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInCubic);
                iTween.ValueTo(player1Power.gameObject, hash);
            }
            else if(playerNo == 2)
            {
                player2Power.fillOrigin = 1;
                Hashtable hash = iTween.Hash("from", prevPower*1f, "to", power*1f, "time", 0.5f, "onupdate", "TweenPower2", "onupdatetarget", gameObject, "easetype", iTween.EaseType.easeInCubic);
                iTween.ValueTo(player2Power.gameObject, hash);
            }
        }

        /// <summary>
        /// iTween finds this callback by name. It turns the tweened value into a fill fraction, so
        /// 37.5 becomes 0.375.
        /// </summary>
        void TweenHealth1(float newValue)
        {
            player1Health.fillAmount = newValue/100;
        }

        void TweenHealth2(float newValue)
        {
            player2Health.fillAmount = newValue/100;
        }

        void TweenPower1(float newValue)
        {
            player1Power.fillAmount = newValue/100;
        }

        void TweenPower2(float newValue)
        {
            player2Power.fillAmount = newValue/100;
        }

        #endregion

        /// <summary>
        /// The super button is only shown or hidden here. Callers decide when it becomes available.
        /// </summary>
        public void DisableSuper()
        {
            superButton.SetActive(false);
        }

        public void EnableSuper()
        {
            superButton.SetActive(true);
        }
        public void DisableReadyText()
        {
            readyText.SetActive(false);
        }

        public void DisableFightText()
        {
            fightText.SetActive(false);
        }
        #region Animations
        /// <summary>
        /// These only activate the text objects. DisableReadyText and DisableFightText are their
        /// counterparts that hide them again.
        /// </summary>
        public void PlayReadyAnim()
        {
            readyText.SetActive(true);
        }

        public void PlayFightAnim()
        {
            fightText.SetActive(true);
        }
        #endregion

        #region Single Player Panel Activation/Deactivation

        /// <summary>
        /// Ons the single player button click.
        /// Loads the single player scene.
        /// This scene handles single player fight
        /// </summary>
        public void LoadSinglePlayer()
        {
            GameController.instance.audioMan.ButtonClickSound();
            SceneManager.LoadScene("SinglePlayer");
        }
        
        #endregion

        #region Character Select Panel Activation/Deactivation
        /// <summary>
        /// Shows the character selection panel.
        /// </summary>
        public void ShowCharSelPanel()
        {
            GameController.instance.audioMan.ButtonClickSound();
            // Lowers the audio manager's volume to 0.2 when the character screen opens.
            // HideCharSelPanel plays a click but leaves the volume as it is.
            GameController.instance.audioMan.SetVolume(0.2f);
            charSelPanel.SetActive(true);
        }

        /// <summary>
        /// Hides the character selection panel.
        /// </summary>
        public void HideCharSelPanel()
        {
            GameController.instance.audioMan.ButtonClickSound();
            charSelPanel.SetActive(false);
        }

        /// <summary>
        /// Refs the on play button click.
        /// Loads the 2 player scene
        /// This scene handles player vs player fight
        /// </summary>
        public void LoadPlayerVSPlayer()
        {
            GameController.instance.audioMan.ButtonClickSound();
            SceneManager.LoadScene("PlayerVSPlayer");
        }
        #endregion

        #region Move Action Panel Activation/Deactivation
        public void ShowMoveActionPanel()
        {
            moveActionPanel.SetActive(true);
        }

        public void HideMoveActionPanel()
        {
            moveActionPanel.SetActive(false);
        }
        #endregion

        #region Help Panel Activation/Deactivation
        /// <summary>
        /// Shows the help panel.
        /// </summary>
        public void ShowHelpPanel()
        {
            GameController.instance.audioMan.ButtonClickSound();
            helpPanel.SetActive(true);
        }

        /// <summary>
        /// Hides the help panel.
        /// </summary>
        public void HideHelpPanel()
        {
            GameController.instance.audioMan.ButtonClickSound();
            helpPanel.SetActive(false);
        }
        #endregion

        #region About Panel Activation/Deactivation
        /// <summary>
        /// Shows the about panel.
        /// </summary>
        public void ShowAboutPanel()
        {
            GameController.instance.audioMan.ButtonClickSound();
            aboutPanel.SetActive(true);
        }

        /// <summary>
        /// Hides the about panel.
        /// </summary>
        public void HideAboutPanel()
        {
            GameController.instance.audioMan.ButtonClickSound();
            aboutPanel.SetActive(false);
        }
        #endregion

        #region Game Over Panel Activation/Deactivation

        /// <summary>
        /// Shows the game lose panel.
        /// </summary>
        public void ShowGameLosePanel()
        {
            gameOverPanel.SetActive(true);
        }
        #endregion

        #region Game Won Panel Activation/Deactivation
        /// <summary>
        /// Shows the game won panel.
        /// Same as the overload taking the winner.
        /// </summary>
        public void ShowGameWinPanel()
        {
            gameWinPanel.SetActive(true);
        }

        /// <summary>
        /// Shows the game win panel.
        /// </summary>
        /// <param name="winner">Winner.</param>
        public void ShowGameWinPanel(int winner)
        {
            gameWinPanel.SetActive(true);
        }
        #endregion

        #region Game Draw Panel Activation/Deactivation
        /// <summary>
        /// Shows the game draw panel.
        /// </summary>
        public void ShowGameDrawPanel()
        {
            gameDrawPanel.SetActive(true);
        }
        #endregion

        #region Pause Panel Activation/Deactivation
        /// <summary>
        /// Pause the game.
        /// </summary>
        public void Pause()
        {
            // Pause and Resume mirror each other. Here the move controls are hidden and the pause
            // panel is shown. Resume restores the controls and hides the panel after telling
            // GameController to resume.
            HideMoveActionPanel();
            GameController.instance.audioMan.ButtonClickSound();
            GameController.instance.Pause();
            pausePanel.SetActive(true);
        }

        /// <summary>
        /// Resume the game.
        /// </summary>
        public void Resume()
        {
            ShowMoveActionPanel();
            GameController.instance.audioMan.ButtonClickSound();
            GameController.instance.Resume();
            pausePanel.SetActive(false);
        }
        #endregion

        #region GameController Dependant Funcs
        /// <summary>
        /// Backs to main menu.
        /// </summary>
        public void BackToMainMenu()
        {
            // GameController performs the scene change; this method only adds the click sound
            // first.
            GameController.instance.audioMan.ButtonClickSound();
            GameController.instance.LoadMainMenu();
        }

        /// <summary>
        /// Restart the game.
        /// </summary>
        public void Restart()
        {
            GameController.instance.audioMan.ButtonClickSound();
            GameController.instance.RestartLevel();
        }
        #endregion

        #region Player Select
        /// <summary>
        /// Handles the selection of Player 1
        /// Updates the UI and informs GameController
        /// </summary>
        /// <param name="charNo">Char no.</param>
        public void SelectPlayer1(int charNo)
        {
            // Picking player 1 is what enables the play button. SelectPlayer2 never touches it, so
            // the button is usable once player 1 has a choice.
            playButtonCharSel.interactable = true;
            // The name and portrait are hidden, given their new sprites and shown again on every
            // call, even when the same character is picked twice.
            selectedPlayerName1.gameObject.SetActive(false);
            selectedPlayerImage1.gameObject.SetActive(false);
            GameController.instance.audioMan.PlayCharSound(charNo);
            GameController.instance.selectedPlayer1 = charNo;
            // If charNo is outside either sprite array, this throws after selectedPlayer1 has
            // already been stored, and the name and portrait stay hidden.
            selectedPlayerName1.sprite = arrPlayerNameImages[charNo];
            selectedPlayerImage1.sprite = arrPlayerImages[charNo];
            selectedPlayerName1.gameObject.SetActive(true);
            selectedPlayerImage1.gameObject.SetActive(true);
            // Called only after selectedPlayer1 is stored, so GameController already holds the new
            // choice when SelectAIPlayer runs.
            GameController.instance.SelectAIPlayer();
        }

        /// <summary>
        /// Handles the selection of Player2
        /// Updates the UI and informs GameController
        /// </summary>
        /// <param name="charNo">Char no.</param>
        public void SelectPlayer2(int charNo)
        {
            selectedPlayerName2.gameObject.SetActive(false);
            selectedPlayerImage2.gameObject.SetActive(false);
            // Player 2 gets the generic click sound, while player 1 gets the character's own sound
            // through PlayCharSound.
            GameController.instance.audioMan.ButtonClickSound();
            GameController.instance.selectedPlayer2 = charNo;
            selectedPlayerName2.sprite = arrPlayerNameImages[charNo];
            selectedPlayerImage2.sprite = arrPlayerImages[charNo];
            selectedPlayerName2.gameObject.SetActive(true);
            selectedPlayerImage2.gameObject.SetActive(true);
        }
        #endregion

        #region SoundSettings
        /// <summary>
        /// Only refreshes a button sprite to match the stored MUTE value, without touching audio.
        /// Exactly 1 shows soundOff, and any other value shows soundOn. isMainMenu decides which of
        /// the two buttons is updated; the other keeps its sprite.
        /// </summary>
        public void CheckSoundOnOff()
        {
            //If sound is off, change UI
            if(GameController.MUTE == 1)
            {
                if(GameController.instance.isMainMenu)
                {
                        soundBtnMM.image.sprite = soundOff;
                }
                else
                {
                        soundBtnInGame.image.sprite = soundOff;
                }
            }
            else
            {
                if(GameController.instance.isMainMenu)
                {
                    soundBtnMM.image.sprite = soundOn;
                }
                else
                {
                        soundBtnInGame.image.sprite = soundOn;
                }
            }
        }
        /// <summary>
        /// Flips MUTE between 0 and 1; any non-zero value counts as muted and becomes 0. Only
        /// audioMan's two audio sources are muted or unmuted. The choice is kept in pref "Mute".
        /// </summary>
        public void SoundOnOff()
        {
            //If sound is on, turn if off
            if(GameController.MUTE == 0)
            {
                GameController.MUTE = 1;
                // As in CheckSoundOnOff, only the button for the current context, main menu or in
                // game, gets the new sprite.
                if(GameController.instance.isMainMenu)
                {
                        soundBtnMM.image.sprite = soundOff;
                }
                else
                {
                        soundBtnInGame.image.sprite = soundOff;
                }
                GameController.instance.audioMan.this_audioSrc.mute = true;
                GameController.instance.audioMan.crowd_audioSrc.mute = true;
            }
            //If sound is off, turn it on
            else
            {
                GameController.MUTE = 0;
                if(GameController.instance.isMainMenu)
                {
                        soundBtnMM.image.sprite = soundOn;
                }
                else
                {
                        soundBtnInGame.image.sprite = soundOn;
                }
                GameController.instance.audioMan.this_audioSrc.mute = false;
                GameController.instance.audioMan.crowd_audioSrc.mute = false;
            }
            // Saved after either branch, so the stored "Mute" value always equals the new MUTE: 1
            // after muting and 0 after unmuting.
            PlayerPrefs.SetInt("Mute", GameController.MUTE);
        }
        #endregion

        /// <summary>
        /// Reads both stored character numbers, so it needs both selections made first. Each number
        /// must index arrPlayerImages, and both portraits come from that same array.
        /// </summary>
        public void SetInGamePlayerImages()
        {
            inGamePlayer1Image.sprite = arrPlayerImages[GameController.instance.selectedPlayer1];
            inGamePlayer2Image.sprite = arrPlayerImages[GameController.instance.selectedPlayer2];
        }
    }
}
