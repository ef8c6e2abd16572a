// One test for each thing a player does, through the start's scenes and the engine stand-in's
// frames, then the rules and branches those rest on.
using System;
using System.Linq;
using Controller;
using GoogleMobileAds.Api;
using GoogleMobileAds.iOS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Both are read through GameController.instance on every use, so after a scene load they point
    /// at whichever instance survives; the launch test checks that this stays the same object.
    /// </summary>
    private static GameController game => GameController.instance;
    private static UIController ui => GameController.instance.uiControl;

    /// <summary>Launches, picks fighter 1 (and player 2's, if given), loads the fight and waits out its 3 s countdown.</summary>
    private static (Player, Player) StartFight(string scene = "SinglePlayer", int player2 = -1)
    {
        // Player one is always fighter 1. With player2 left at -1, the second fighter keeps the
        // pick that SelectPlayer1 made for it, as the picking test shows.
        Scenes.Launch();
        ui.SelectPlayer1(1);
        if (player2 >= 0)
        {
            ui.SelectPlayer2(player2);
        }
        SceneManager.LoadScene(scene);
        // The countdown is 2 s of Ready, then 1 s of Fight, as the single-player start test times
        // it; the extra 0.1 s makes sure the frame that enables the fighters and the timer has
        // run.
        Host.Run(3.1f);
        return (game.player1Script, game.player2Script);
    }

    /// <summary>Stands the second fighter 1.5 to the right of the first, within reach of its attacks.</summary>
    private static void StandClose(Player one, Player two)
    {
        // The offset is along x only, so two lands right of one at the same height; zeroing the
        // velocity and stepping one frame lets the placement settle before the caller acts.
        two.transform.position = one.transform.position + new Vector3(1.5f, 0f);
        two.rBody.velocity = Vector2.zero;
        Host.Step();
    }

    /// <summary>Sets an axis for one frame.</summary>
    private static void Press(string axis, float value)
    {
        // The axis goes back to 0 after a single frame, so one call is one press; tests that hold
        // an axis, such as walking or blocking, set and clear it themselves.
        CrossPlatformInputManager.SetAxis(axis, value);
        Host.Step();
        CrossPlatformInputManager.SetAxis(axis, 0f);
    }

    private static bool Heard(AudioClip clip) => AudioSource.played.Contains(clip);

    /// <summary>What every round's end shows: its panel and sound, both fighters frozen, the timer stopped, one ad asked for.</summary>
    private static void AssertRoundOver(GameObject panel, AudioClip sound, Player one, Player two)
    {
        // The round-end panel replaces the move buttons, and interstitialRequests must be exactly
        // 1, so a round end asks for one ad and no more.
        Assert.True(panel.activeSelf && !ui.moveActionPanel.activeSelf);
        Assert.True(Heard(sound));
        Assert.False(one.enabled || two.enabled || game.levelTimerEnabled);
        Assert.Equal(1, AdsController.interstitialRequests);
    }

    [Fact]
    public void LaunchShowsTheMainMenuWithOneGameController()
    {
        // Boot is used rather than Launch so the Mute pref can be set to 1 before the main menu
        // loads, and its effect on the first load can be seen.
        Scenes.Boot();
        PlayerPrefs.SetInt("Mute", 1);
        SceneManager.LoadScene("MainMenu");
        Host.Step();
        GameController first = game;

        // On a first run the prefs char0 to char4 are written as 1 and copied into
        // unlockedCharacters, so five fighters start unlocked.
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("char" + i)));
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, first.unlockedCharacters);
        Assert.Equal(1, GameController.MUTE);
        Assert.Same(ui.soundOff, ui.soundBtnMM.image.sprite);
        AudioSource music = first.audioMan.this_audioSrc;
        Assert.True(music.clip == first.audioMan.mainMenuBG && music.loop && music.isPlaying);
        Assert.True(ui.mainMenuPanel.activeSelf);
        Assert.False(ui.inGamePanel.activeSelf || ui.moveActionPanel.activeSelf || ui.superButton.activeSelf);
        // The timer text already reads 60 before any fight.
        Assert.Equal("60", ui.levelTimerText.text);

        // Loading the menu again must not leave a second GameController: the first one stays the
        // instance and is the only one found.
        first.LoadMainMenu();
        Host.Step();
        Assert.Same(first, GameController.instance);
        Assert.Same(first, UnityEngine.Object.FindObjectsOfType<GameController>().Single());
    }

    [Fact]
    public void HelpAndAboutPanelsOpenAndCloseWithAClick()
    {
        Scenes.Launch();
        ui.ShowHelpPanel();
        Assert.True(ui.helpPanel.activeSelf);
        ui.HideHelpPanel();
        ui.ShowAboutPanel();
        Assert.True(ui.aboutPanel.activeSelf && !ui.helpPanel.activeSelf);
        ui.HideAboutPanel();
        Assert.False(ui.aboutPanel.activeSelf);
        // Four clicks are expected, since each of the two shows and two hides plays the click
        // once.
        Assert.Equal(4, AudioSource.played.Count(c => c == game.audioMan.click));
    }

    [Fact]
    public void PickingPlayerOneShowsItAndPicksAnotherForTheAI()
    {
        Scenes.Launch();
        ui.ShowCharSelPanel();
        Assert.True(ui.charSelPanel.activeSelf);
        // Opening fighter selection lowers the music volume to 0.2.
        Assert.Equal(0.2f, game.audioMan.this_audioSrc.volume);

        ui.SelectPlayer1(2);
        Assert.True(ui.playButtonCharSel.interactable);
        Assert.Equal(2, game.selectedPlayer1);
        Assert.Same(ui.arrPlayerNameImages[2], ui.selectedPlayerName1.sprite);
        Assert.Same(ui.arrPlayerImages[2], ui.selectedPlayerImage1.sprite);
        Assert.True(Heard(game.audioMan.charSelSounds[2]));
        // Picking player one also picks a different fighter for player two and shows that
        // fighter's name and picture.
        Assert.NotEqual(2, game.selectedPlayer2);
        Assert.Same(ui.arrPlayerNameImages[game.selectedPlayer2], ui.selectedPlayerName2.sprite);
        Assert.Same(ui.arrPlayerImages[game.selectedPlayer2], ui.selectedPlayerImage2.sprite);

        ui.HideCharSelPanel();
        Assert.False(ui.charSelPanel.activeSelf);
    }

    [Fact]
    public void TheAITakesTheFirstLockedCharacterOtherThanPlayerOnes()
    {
        Scenes.Launch();
        // With fighters 1 and 3 locked and player one on 1, fighter 3 is the only other locked
        // one, and the AI takes it.
        game.unlockedCharacters[1] = 0;
        game.unlockedCharacters[3] = 0;
        ui.SelectPlayer1(1);
        Assert.Equal(3, game.selectedPlayer2);
        Assert.Same(ui.arrPlayerImages[3], ui.selectedPlayerImage2.sprite);
    }

    [Fact]
    public void SoundOffMutesAndHoldsAfterGoingBackToTheMenu()
    {
        Scenes.Launch();
        // Launch leaves sound on, so one toggle mutes: MUTE becomes 1, both sources mute, and the
        // help panel's click is then not heard.
        ui.SoundOnOff();
        Assert.Equal(1, GameController.MUTE);
        Assert.Same(ui.soundOff, ui.soundBtnMM.image.sprite);
        Assert.True(game.audioMan.this_audioSrc.mute && game.audioMan.crowd_audioSrc.mute);
        ui.ShowHelpPanel();
        Assert.False(Heard(game.audioMan.click));

        ui.SelectPlayer1(0);
        ui.LoadSinglePlayer();
        Host.Step();
        // The in-game button picks up the muted state on load. Toggling twice returns to muted
        // before going back, so the menu must still show sound off.
        Assert.Same(ui.soundOff, ui.soundBtnInGame.image.sprite);
        ui.SoundOnOff();
        Assert.Equal(0, GameController.MUTE);
        Assert.Same(ui.soundOn, ui.soundBtnInGame.image.sprite);
        Assert.False(game.audioMan.this_audioSrc.mute || game.audioMan.crowd_audioSrc.mute);
        ui.SoundOnOff();

        ui.BackToMainMenu();
        Host.Step();
        Assert.Equal(1, GameController.MUTE);
        Assert.Same(ui.soundOff, ui.soundBtnMM.image.sprite);
    }

    [Fact]
    public void SinglePlayerFightStartsAfterReadyAndFight()
    {
        Scenes.Launch();
        ui.SelectPlayer1(1);
        int aiChar = game.selectedPlayer2;
        ui.LoadSinglePlayer();
        Host.Step();
        Player player = game.player1Script, ai = game.player2Script;

        // In single player the second fighter is named AIPlayer, while the two-player test expects
        // Player2.
        Assert.Equal("AIPlayer", ai.name);
        Assert.True(ui.inGamePanel.activeSelf && ui.moveActionPanel.activeSelf && ui.readyText.activeSelf);
        Assert.Same(ui.arrPlayerImages[1], ui.inGamePlayer1Image.sprite);
        Assert.Same(ui.arrPlayerImages[aiChar], ui.inGamePlayer2Image.sprite);
        Assert.Same(game.audioMan.gameplayBG, game.audioMan.this_audioSrc.clip);
        // Each fighter's LoadLevelWiseContent shows only the entry at its chosen index: index 1
        // for player one and the AI's own index for the AI.
        Assert.Equal(new[] { 1 }, ShownContents(player));
        Assert.Equal(new[] { aiChar }, ShownContents(ai));
        Assert.False(player.enabled || ai.enabled);

        // At 2 s the Fight text replaces Ready, but the fighters and the timer stay off; they come
        // on only at 3 s, when Fight hides.
        Host.Run(2f);
        Assert.True(ui.fightText.activeSelf && !ui.readyText.activeSelf);
        Assert.False(player.enabled || game.levelTimerEnabled);
        Host.Run(1f);
        Assert.False(ui.fightText.activeSelf);
        Assert.True(player.enabled && ai.enabled && game.levelTimerEnabled);
    }

    /// <summary>
    /// Gives the indices of the active entries in the fighter's contents array.
    /// </summary>
    private static int[] ShownContents(Player fighter)
    {
        GameObject[] contents = fighter.GetComponent<LoadLevelWiseContent>().contents;
        return Enumerable.Range(0, contents.Length).Where(i => contents[i].activeSelf).ToArray();
    }

    [Fact]
    public void TwoPlayerFightHasTwoInputFightersFacingEachOtherAndNamesTheWinner()
    {
        (Player one, Player two) = StartFight("PlayerVSPlayer", player2: 4);
        Assert.True(game.multiPlayer);
        Assert.Equal("Player2", two.name);
        Assert.True(one.enabled && two.enabled && game.levelTimerEnabled);
        // Fighters start facing each other, and they swap facing once player two walks past player
        // one.
        Assert.True(one.facingRight && !two.facingRight);

        float x1 = one.transform.position.x;
        CrossPlatformInputManager.SetAxis("2Horizontal", -1f);
        Host.Run(0.8f);
        CrossPlatformInputManager.SetAxis("2Horizontal", 0f);
        Host.Step();
        // Player one has no input, so its x must not change while player two gets 0.8 s of left
        // input and one frame of release.
        Assert.Equal(x1, one.transform.position.x);
        Assert.True(two.transform.position.x < x1);
        Assert.True(!one.facingRight && two.facingRight);

        // With player two now 1.5 to player one's left, one attack from player two knocks out
        // player one at 10 health. No char5 pref is written, unlike in the single-player win.
        one.health = 10;
        two.transform.position = one.transform.position - new Vector3(1.5f, 0f);
        Press("2Fire1", 1f);
        Host.Run(0.7f);
        Assert.True(one.animCntrl.GetBool("lost") && two.animCntrl.GetBool("win"));
        Assert.True(ui.gameWinPanel.activeSelf);
        Assert.False(PlayerPrefs.HasKey("char5"));
    }

    [Fact]
    public void InputMovesJumpsAttacksAndBlocks()
    {
        (Player one, _) = StartFight("PlayerVSPlayer");
        float x = one.transform.position.x;
        CrossPlatformInputManager.SetAxis("1Horizontal", 1f);
        Host.Run(0.2f);
        // Full right input moves at maxSpeed, so after 0.2 s x has grown by 0.2 times maxSpeed, to
        // three decimals. Pressing left while facing right sets the back flag.
        Assert.Equal(x + 0.2f * one.maxSpeed, one.transform.position.x, 3);
        Assert.True(one.animCntrl.GetFloat("hSpeed") > 0f && !one.animCntrl.GetBool("back"));
        CrossPlatformInputManager.SetAxis("1Horizontal", -1f);
        Host.Step();
        Assert.True(one.animCntrl.GetBool("back"));
        CrossPlatformInputManager.SetAxis("1Horizontal", 0f);

        float y = one.transform.position.y;
        Press("1Vertical", 1f);
        Host.Run(0.1f);
        Assert.True(one.transform.position.y > y && one.animCntrl.GetFloat("vSpeed") > 0f);
        Host.Run(2f);

        // attack1 is still set 0.4 s after the press and is cleared by 0.6 s. A negative Fire1
        // value blocks instead of attacking, and block likewise clears within 0.8 s.
        Press("1Fire1", 1f);
        Host.Run(0.4f);
        Assert.True(one.animCntrl.GetBool("attack1"));
        Host.Run(0.2f);
        Assert.False(one.animCntrl.GetBool("attack1"));
        Press("1Fire2", 1f);
        Assert.True(one.animCntrl.GetBool("attack2"));
        Host.Run(0.6f);
        Press("1Fire1", -1f);
        Host.Run(0.6f);
        Assert.True(one.animCntrl.GetBool("block") && !one.animCntrl.GetBool("attack2"));
        Host.Run(0.2f);
        Assert.False(one.animCntrl.GetBool("block"));
    }

    [Fact]
    public void TheAIWalksUpAttacksJumpsAndUsesItsSuper()
    {
        (Player player, Player ai) = StartFight(player2: 3);
        float restY = ai.transform.position.y;
        bool jumped = false;
        int held = 0, longestHeld = 0;
        for (int frame = 0; frame < 400; frame++)
        {
            Host.Step();
            // held counts the consecutive frames with an attack or block flag set, and longestHeld
            // keeps its peak. jumped latches once the AI rises 0.1 above where it stood.
            held = ai.animCntrl.GetBool("attack1") || ai.animCntrl.GetBool("attack2") || ai.animCntrl.GetBool("block") ? held + 1 : 0;
            longestHeld = Math.Max(longestHeld, held);
            jumped |= ai.transform.position.y > restY + 0.1f;
        }
        Assert.True(jumped);
        // The longest flag run must last at least attackRate less one frame, leaving one frame of
        // slack for where the count starts. After 400 frames the AI must be within
        // attackDistanceAI plus 0.5 of the player and must have hurt it.
        Assert.True(longestHeld * Host.frameStep >= ai.attackRate - Host.frameStep);
        Assert.True(Mathf.Abs(ai.transform.position.x - player.transform.position.x) <= ai.attackDistanceAI + 0.5f);
        Assert.True(player.health < 100);

        // Health is raised so the player survives while the AI, now at full power, waits. Its
        // super sound has not played 0.45 s later but has by 2.05 s, and its power has dropped.
        player.health = 1000;
        ai.UpdatePower(100);
        Host.Run(0.45f);
        Assert.False(Heard(game.audioMan.superSounds[3]));
        Host.Run(1.6f);
        Assert.True(Heard(game.audioMan.superSounds[3]));
        Assert.True(ai.power < 100);
    }

    [Fact]
    public void AnAttackHitsTheOtherFighterOnceAndItsHealthBarFollows()
    {
        (Player one, Player two) = StartFight("PlayerVSPlayer");
        StandClose(one, two);
        Press("1Fire1", 1f);
        Host.Run(0.05f);
        // The hit costs exactly attackHitAmount[0], and the knockback pushes two to the right,
        // away from one on its left.
        Assert.Equal(100 - one.attackHitAmount[0], two.health);
        Assert.True(two.animCntrl.GetBool("hit") && two.hitParticle.activeSelf && two.isTakingHit);
        Assert.Contains(game.audioMan.hitSounds, Heard);
        Assert.True(two.rBody.velocity.x > 0f);
        Host.Run(0.1f);
        Assert.False(two.hitParticle.activeSelf);
        // The health bar lags: it is still full 0.15 s after the hit, and after about 1 s it
        // equals health over 100, so a hit of 10 would give 0.9.
        Assert.Equal(1f, ui.player2Health.fillAmount);

        Host.Run(0.9f);
        // One more second changes nothing, so one attack hits only once, and the attacker is
        // untouched.
        Assert.Equal(100 - one.attackHitAmount[0], two.health);
        Assert.Equal(100, one.health);
        Assert.Equal((100 - one.attackHitAmount[0]) / 100f, ui.player2Health.fillAmount, 4);
    }

    [Fact]
    public void ABlockingFighterTakesNoDamage()
    {
        (Player one, Player two) = StartFight("PlayerVSPlayer");
        StandClose(one, two);
        // The axis is left at -1 with no reset, so player two keeps blocking through the attack.
        CrossPlatformInputManager.SetAxis("2Fire1", -1f);
        Host.Step();
        Press("1Fire1", 1f);
        Host.Run(0.6f);
        Assert.Equal(100, two.health);
        Assert.True(Heard(game.audioMan.blockSound));
        Assert.DoesNotContain(game.audioMan.hitSounds, Heard);
        // A blocked hit gives the attacker no power.
        Assert.Equal(0, one.power);
    }

    [Fact]
    public void LandedHitsFillPowerAndOpenASuperWindow()
    {
        (Player one, Player two) = StartFight("PlayerVSPlayer");
        StandClose(one, two);
        Press("1Fire1", 1f);
        Host.Run(0.6f);
        // One landed hit adds powerIncreaseRate to power, and the power bar follows as power over
        // 100.
        Assert.Equal(game.powerIncreaseRate, one.power);
        Assert.Equal(game.powerIncreaseRate / 100f, ui.player1Power.fillAmount, 4);

        // Starting one hit short of 100, the next landed hit fills power and shows the super
        // button. It is still up 4.9 s after the hit and gone by 5.1 s, so the window lasts about
        // 5 s.
        one.power = 100 - game.powerIncreaseRate;
        StandClose(one, two);
        Press("1Fire2", 1f);
        Host.Run(0.1f);
        Assert.True(ui.superButton.activeSelf);
        Host.Run(4.8f);
        Assert.True(ui.superButton.activeSelf);
        Host.Run(0.2f);
        Assert.False(ui.superButton.activeSelf);
    }

    [Fact]
    public void ASuperLungesAtTheOpponentAndEmptiesPower()
    {
        (Player one, Player two) = StartFight("PlayerVSPlayer");
        StandClose(one, two);
        one.power = 100;
        // Super1 empties power and hides the button at once, then lunges right; within 0.2 s two
        // loses superHitAmount[0].
        one.EnableSuper();
        Assert.True(ui.superButton.activeSelf);
        one.Super1();
        Assert.Equal(0, one.power);
        Assert.False(ui.superButton.activeSelf);
        Assert.True(one.animCntrl.GetBool("super1"));
        Assert.True(one.rBody.velocity.x > 0f);
        Host.Run(0.2f);
        Assert.Equal(100 - one.superHitAmount[0], two.health);
    }

    [Fact]
    public void KnockingOutTheAIWinsAndUnlocksItsCharacters()
    {
        (Player player, Player ai) = StartFight(player2: 4);
        ai.health = 10;
        StandClose(player, ai);
        Press("1Fire1", 1f);
        Host.Run(0.7f);
        Assert.True(ai.animCntrl.GetBool("lost") && player.animCntrl.GetBool("win"));
        // A knockout slows time to 0.3 and, in single player, sets the char5 pref to 1.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("char5"));
        AssertRoundOver(ui.gameWinPanel, game.audioMan.gameOverHighScore, player, ai);
    }

    [Fact]
    public void TheAIKnockingOutThePlayerLoses()
    {
        (Player player, Player ai) = StartFight();
        player.health = 10;
        StandClose(player, ai);
        // Five seconds give the AI time to walk in and land a hit on the 10-health player. Losing
        // shows the game over panel, not the win panel.
        Host.Run(5f);
        Assert.True(player.animCntrl.GetBool("lost") && ai.animCntrl.GetBool("win"));
        Assert.False(ui.gameWinPanel.activeSelf);
        AssertRoundOver(ui.gameOverPanel, game.audioMan.gameOverLowScore, player, ai);
    }

    [Fact]
    public void TheTimerCountsDownAndEndsInADraw()
    {
        (Player player, Player ai) = StartFight();
        // The timer counts elapsed time up from 0 and shows what is left, so 60 - 12.3 = 47.7 is
        // shown as 48.
        game.curCountdownTimer = 12.3f;
        Host.Step();
        Assert.Equal("48", ui.levelTimerText.text);

        // From 59.99, another 0.1 s takes the count past 60, and the round ends in a draw with the
        // low-score sound.
        game.curCountdownTimer = 59.99f;
        Host.Run(0.1f);
        AssertRoundOver(ui.gameDrawPanel, game.audioMan.gameOverLowScore, player, ai);
    }

    [Fact]
    public void EscapePausesTheFightAndQuitsFromTheMenu()
    {
        StartFight();
        // Escape during a fight pauses with time scale 0, so a second of frames leaves the count
        // where it was. Resume brings the move buttons back, and the count rises again.
        Input.SetKey(KeyCode.Escape, true);
        Host.Step();
        Input.SetKey(KeyCode.Escape, false);
        Assert.True(ui.pausePanel.activeSelf && !ui.moveActionPanel.activeSelf);
        Assert.True(Heard(game.audioMan.click));
        Assert.Equal(0f, Time.timeScale);
        float timer = game.curCountdownTimer;
        Host.Run(1f);
        Assert.Equal(timer, game.curCountdownTimer);

        ui.Resume();
        Assert.True(!ui.pausePanel.activeSelf && ui.moveActionPanel.activeSelf);
        Host.Run(0.5f);
        Assert.True(game.curCountdownTimer > timer);
        Assert.False(Application.quitCalled);

        // On the main menu the same key quits instead.
        Scenes.Launch();
        Input.SetKey(KeyCode.Escape, true);
        Host.Step();
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void RestartReloadsTheFightAndBackToMenuClearsTheSelection()
    {
        (Player player, _) = StartFight();
        // Restart reloads the fight scene: a new Player at full health, time scale back to 1 after
        // the pause, and the Ready countdown again.
        player.health = 40;
        ui.Pause();
        ui.Restart();
        Host.Step();
        Assert.Equal("SinglePlayer", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(player, game.player1Script);
        Assert.Equal(100, game.player1Script.health);
        Assert.True(ui.readyText.activeSelf && !ui.pausePanel.activeSelf);

        ui.BackToMainMenu();
        Host.Step();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Same(game.audioMan.mainMenuBG, game.audioMan.this_audioSrc.clip);
        // Going back to the menu restores the menu music and resets the selections so that their
        // sum is 0.
        Assert.Equal(0, game.selectedPlayer1 + game.selectedPlayer2);
    }

    [Fact]
    public void AShadowFollowsItsFighterAndShrinksAsItRises()
    {
        (Player one, _) = StartFight("PlayerVSPlayer");
        // The shadow is found by name among active objects. Its x follows the fighter, and its
        // scale is 2 over the fighter's height above the ground, clamped to 0.5 to 1: a height of
        // 2.5 gives 0.8, and any height under 2 gives 1.
        Shadow shadow = GameObject.Find("Player1Shadow").GetComponent<Shadow>();
        Assert.Equal(1f, shadow.transform.localScale.x);
        Press("1Vertical", 1f);
        Host.Run(0.2f);
        float height = one.transform.position.y - shadow.ground.transform.position.y;
        Assert.Equal(one.transform.position.x, shadow.transform.position.x);
        Assert.Equal(Mathf.Clamp(2f / height, 0.5f, 1f), shadow.transform.localScale.x, 4);
        Assert.True(shadow.transform.localScale.x < 1f);
    }

    [Fact]
    public void TheBackgroundFillsTheViewWidth()
    {
        Scenes.Launch();
        Vector3 scale = GameObject.Find("Background").transform.localScale;
        // The 1920 by 1080 screen gives 10 / 1080 * 1920 / 10, about 1.778, and y gets the same
        // value so the aspect holds.
        Assert.Equal(10f / 1080f * 1920f / 10f, scale.x, 4);
        Assert.Equal(scale.x, scale.y);
    }

    [Fact]
    public void AnIOSAdRequestPassesWhatIsSet()
    {
        AdRequest request = new AdRequest
        {
            Keywords = { "fight" },
            TestDevices = { "device-1" },
            Birthday = new DateTime(2001, 2, 3),
            Gender = Gender.Female,
            TagForChildDirectedTreatment = true,
            Extras = { ["color"] = "red" }
        };
        // Every field that is set must reach the native request, with Gender passed as its int
        // value.
        Externs.NativeRequest native = Externs.Request(Utils.BuildAdRequest(request));
        Assert.Equal(new[] { "fight" }, native.Keywords);
        Assert.Equal(new[] { "device-1" }, native.TestDevices);
        Assert.Equal(new DateTime(2001, 2, 3), native.Birthday);
        Assert.Equal((int)Gender.Female, native.Gender);
        Assert.True(native.ChildDirected);
        Assert.Equal("red", native.Extras["color"]);
        Assert.Equal("unity-3.0.0", native.RequestAgent);

        // An empty request leaves the birthday, the gender and the child-directed flag null, while
        // the request agent is still set.
        Externs.NativeRequest plain = Externs.Request(Utils.BuildAdRequest(new AdRequest()));
        Assert.True(plain.Birthday == null && plain.Gender == null && plain.ChildDirected == null);
        Assert.Equal("unity-3.0.0", plain.RequestAgent);
    }
}
