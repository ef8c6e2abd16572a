// The start: launches the game on the engine stand-in and plays it as a player would (main menu,
// character select, a single-player fight to its end, back to the menu), printing what is shown.
using System;
using System.Linq;
using Controller;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public static class Program
{
    private static int heard;

    /// <summary>
    /// Read through GameController.instance on every use instead of being cached, so each use
    /// reaches whatever UIController that instance holds at that moment.
    /// </summary>
    private static UIController ui => GameController.instance.uiControl;

    public static void Main()
    {
        // Launch registers the scenes, loads the main menu and runs one frame, so the menu's Start
        // methods have run before any panel is used.
        Scenes.Launch();
        Show("Launched");
        ui.ShowHelpPanel();
        Show("Help clicked");
        ui.HideHelpPanel();
        ui.ShowAboutPanel();
        Show("Help closed, About clicked");
        ui.HideAboutPanel();
        ui.ShowCharSelPanel();
        ui.SelectPlayer1(2);
        Show("Character select: fighter 2 picked");
        Console.WriteLine($"  player 1 = {GameController.instance.selectedPlayer1}, AI opponent = {GameController.instance.selectedPlayer2}, play button interactable: {ui.playButtonCharSel.interactable}");
        ui.HideCharSelPanel();

        ui.LoadSinglePlayer();
        // Any scene load requested so far is carried out only at the start of the next Step, so
        // one frame is run before the fight is shown.
        Host.Step();
        Show("Single-player fight loaded");
        // Host.Run counts frames of 0.02 s, so 2 s is Math.Round(2 / 0.02) = 100 Step calls.
        Host.Run(2f);
        Show("2 s later");
        Host.Run(1f);
        Show("3 s later");
        Fight(GameController.instance.player1Script, GameController.instance.player2Script);
        Host.Run(1f);
        Show("Round over");
        Console.WriteLine("  unlocked (prefs char0..char5): " + string.Join(" ", Enumerable.Range(0, 6).Select(i => PlayerPrefs.GetInt("char" + i))));
        Console.WriteLine($"  interstitial ads asked for: {AdsController.interstitialRequests}");

        ui.BackToMainMenu();
        Host.Step();
        Show("Back to the main menu");
        // The key stays held, so the Update calls of the next Step see Escape down.
        Input.SetKey(KeyCode.Escape, true);
        Host.Step();
        Console.WriteLine(Application.quitCalled ? "Escape on the main menu: the game quits." : "Escape on the main menu: the game is still running.");
    }

    /// <summary>Walks up to the AI and attacks every 0.6 s, using the super as soon as its button shows, until the round ends.</summary>
    private static void Fight(Player player, Player ai)
    {
        float nextAttack = 0f;
        string last = "";
        // The loop has no frame limit and ends only when one of the three result panels is active.
        while (!ui.gameWinPanel.activeSelf && !ui.gameOverPanel.activeSelf && !ui.gameDrawPanel.activeSelf)
        {
            // Positive when the AI stands to the player's right; for example, AI at 3 and player
            // at -3 gives 6.
            float toAI = ai.transform.position.x - player.transform.position.x;
            // For example, toAI = 1.5 with Time.time past nextAttack attacks, while toAI = 1.7
            // does not, however long ago the last attack was.
            bool attack = Mathf.Abs(toAI) <= 1.6f && Time.time >= nextAttack;
            // Moves at full axis toward the AI only beyond 1.4 units, so between 1.4 and 1.6 the
            // player both walks and attacks; toAI = -2 gives -1.
            CrossPlatformInputManager.SetAxis("1Horizontal", Mathf.Abs(toAI) > 1.4f ? Math.Sign(toAI) : 0f);
            CrossPlatformInputManager.SetAxis("1Fire1", attack ? 1f : 0f);
            // Only an attack pushes the cooldown 0.6 s ahead; otherwise the earlier time is kept.
            nextAttack = attack ? Time.time + 0.6f : nextAttack;
            if (ui.superButton.activeSelf)
            {
                Console.WriteLine("  super button shown: the player clicks it");
                player.Super1();
            }
            Host.Step();

            // A line is printed only when health or power changes from the last printed frame,
            // which keeps the output short.
            string now = $"health {player.health} vs {ai.health}, power {player.power} vs {ai.power}";
            if (now != last)
            {
                Console.WriteLine($"  {GameController.instance.curCountdownTimer,5:F2} s  {now}, bars {ui.player1Health.fillAmount:F2} / {ui.player2Health.fillAmount:F2}, timer {ui.levelTimerText.text}");
                last = now;
            }
        }
    }

    private static void Show(string title)
    {
        AudioManager audio = GameController.instance.audioMan;
        // Lists, by field name, every public GameObject field of UIController whose object is
        // active in the hierarchy.
        string panels = string.Join(", ", typeof(UIController).GetFields()
            .Where(f => f.FieldType == typeof(GameObject) && ((GameObject)f.GetValue(ui)).activeInHierarchy).Select(f => f.Name));
        // Only clips played since the previous Show are listed; heard then moves to the end of the
        // record.
        string sounds = string.Join(", ", AudioSource.played.Skip(heard).Select(c => c.name));
        heard = AudioSource.played.Count;
        Console.WriteLine($"[{SceneManager.GetActiveScene().name}] {title}");
        Console.WriteLine($"  shown: {panels}; timer label \"{ui.levelTimerText.text}\"; sound {(GameController.MUTE == 0 ? "on" : "off")}");
        Console.WriteLine($"  music: {audio.this_audioSrc.clip?.name} (playing {audio.this_audioSrc.isPlaying}, volume {audio.this_audioSrc.volume}); sounds: {(sounds == "" ? "none" : sounds)}");
    }
}
