// The start's part of the engine: what Unity's scene files would hold. Builds the scenes MainMenu,
// SinglePlayer and PlayerVSPlayer from the project's classes, with blank placeholder sprites and
// clips, and registers them with the engine stand-in by name.
using System;
using System.Linq;
using System.Reflection;
using Controller;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>Forgets any earlier run and registers the scenes; nothing is loaded yet.</summary>
    public static void Boot(int seed = 1)
    {
        Host.Reset();
        GameController.instance = null;
        UnityEngine.Random.InitState(seed);
        Host.RegisterScene("MainMenu", () =>
        {
            Common();
            Make("GameController").AddComponent<GameController>().totalChar = 5;
        });
        Host.RegisterScene("SinglePlayer", () => Fight("AIPlayer", "Untagged"));
        Host.RegisterScene("PlayerVSPlayer", () => Fight("Player2", "Player"));
    }

    /// <summary>Boots and loads the main menu, as launching the game does, and runs its first frame.</summary>
    public static void Launch(int seed = 1)
    {
        Boot(seed);
        SceneManager.LoadScene("MainMenu");
        Host.Step();
    }

    private static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name, parent);
        gameObject.SetActive(active);
        return gameObject;
    }

    private static GameObject Box(GameObject gameObject, Vector2 size, Vector2 offset, bool isTrigger)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = size;
        box.offset = offset;
        box.isTrigger = isTrigger;
        return gameObject;
    }

    private static Sprite Blank(string name)
    {
        return new Sprite { name = name, bounds = new Bounds { size = new Vector3(10f, 6f) } };
    }

    /// <summary>
    /// Gives each empty inspector field of a placeholder type what a scene file would: a blank
    /// clip or sprite (5 in an array), an AudioSource on the script's object, or a child object
    /// named after the field (a GameObject starts hidden; a Button gets its Image).
    /// </summary>
    private static void Wire(MonoBehaviour script)
    {
        foreach (FieldInfo field in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            Type type = field.FieldType;
            if (type == typeof(AudioClip[]))
            {
                field.SetValue(script, Enumerable.Range(0, 5).Select(i => new AudioClip { name = field.Name + i }).ToArray());
            }
            else if (type == typeof(Sprite[]))
            {
                field.SetValue(script, Enumerable.Range(0, 5).Select(i => Blank(field.Name + i)).ToArray());
            }
            else if (type == typeof(AudioClip))
            {
                field.SetValue(script, new AudioClip { name = field.Name });
            }
            else if (type == typeof(Sprite))
            {
                field.SetValue(script, Blank(field.Name));
            }
            else if (type == typeof(AudioSource))
            {
                field.SetValue(script, script.gameObject.AddComponent<AudioSource>());
            }
            else if (type == typeof(GameObject))
            {
                field.SetValue(script, Make(field.Name, script.transform, false));
            }
            else if (type == typeof(Image) || type == typeof(Button) || type == typeof(Text))
            {
                GameObject child = Make(field.Name, script.transform);
                if (type == typeof(Button))
                {
                    child.AddComponent<Image>();
                }
                field.SetValue(script, child.AddComponent(type));
            }
        }
    }

    private static void Common()
    {
        Wire(Make("AudioManager").AddComponent<AudioManager>());
        Wire(Make("UIControl").AddComponent<UIController>());
        Make("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
        GameObject background = Make("Background");
        background.AddComponent<SpriteRenderer>().sprite = Blank("background");
        background.AddComponent<ScreenResize>();
    }

    private static void Fight(string player2Name, string player2Tag)
    {
        Common();
        GameObject ground = Box(Make("Ground"), new Vector2(40f, 2f), Vector2.zero, false);
        ground.transform.position = new Vector3(0f, -4f);
        Fighter("Player", "Player", 1, -3f);
        Fighter(player2Name, player2Tag, 2, 3f);
        for (int number = 1; number <= 2; number++)
        {
            Shadow shadow = Make("Player" + number + "Shadow").AddComponent<Shadow>();
            shadow.transform.position = new Vector3(0f, -3f);
            shadow.isPlayer1 = number == 1;
            shadow.ground = ground;
        }
    }

    /// <summary>A fighter standing on the ground; child 0 is its body box, its art faces -x.</summary>
    private static void Fighter(string name, string tag, int number, float x)
    {
        GameObject fighter = Make(name);
        fighter.tag = tag;
        fighter.transform.position = new Vector3(x, -2f);
        Rigidbody2D body = fighter.AddComponent<Rigidbody2D>();
        body.drag = 3f;
        Box(Make("Body", fighter.transform), new Vector2(1f, 2f), Vector2.zero, false);
        GameObject[] attacks = new[] { "Attack1", "Attack2", "Super1", "Super2" }
            .Select(part => Box(Make(part, fighter.transform, false), new Vector2(1.2f, 0.6f), new Vector2(-0.9f, 0.2f), true)).ToArray();
        Box(Make("Head", fighter.transform), new Vector2(0.8f, 0.2f), new Vector2(0f, 1.1f), true).tag = "HeadCollider";

        LoadLevelWiseContent content = fighter.AddComponent<LoadLevelWiseContent>();
        content.isPlayer1 = number == 1;
        content.contents = Enumerable.Range(0, 5).Select(i => Make("Character" + i, fighter.transform)).ToArray();

        Player player = fighter.AddComponent<Player>();
        player.playerNumber = number;
        player.rBody = body;
        player.animCntrl = fighter.AddComponent<Animator>();
        player.hitParticle = Make("HitParticle", fighter.transform, false);
        player.jumpSpeed = 400f;
        player.attackHitAmount = new[] { 10, 15 };
        player.superHitAmount = new[] { 30, 40 };
        player.attackForce = new Vector2(3f, 4f);
        player.superForce = new Vector2(3f, 4f);
        player.attackDistanceAI = 1.8f;
        player.attackTimerAIRange = new Vector2(0.8f, 1.6f);
        fighter.AddComponent<ClipEvents>().parts = attacks;
    }
}

/// <summary>
/// The fighters' animation clips' part: while attack1 / attack2 is on, the Attack1 / Attack2 child
/// is active; after super1 / super2 is triggered, the Super1 / Super2 child is active for 0.3 s.
/// </summary>
public class ClipEvents : MonoBehaviour
{
    public GameObject[] parts;
    private readonly float[] superEnds = new float[2];

    private void Update()
    {
        Animator animator = GetComponent<Animator>();
        parts[0].SetActive(animator.GetBool("attack1"));
        parts[1].SetActive(animator.GetBool("attack2"));
        for (int i = 0; i < 2; i++)
        {
            if (animator.GetBool("super" + (i + 1)))
            {
                animator.ResetTrigger("super" + (i + 1));
                superEnds[i] = Time.time + 0.3f;
            }
            parts[i + 2].SetActive(Time.time < superEnds[i]);
        }
    }
}
