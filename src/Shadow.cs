/*
 * Keeps a shadow sprite under its fighter. Start picks player 1 or player 2 from the
 * GameController singleton. Each frame, the shadow follows the fighter's x and shrinks as the
 * fighter rises above the ground.
 */
using UnityEngine;
using Controller;

public class Shadow : MonoBehaviour {
    public bool isPlayer1;
    public GameObject player;
    public GameObject ground;

    private float scaleVal;

	// Use this for initialization
	void Start () {
        if (isPlayer1)
        {
            player = GameController.instance.player1Script.gameObject;
        }
        else
        {
            player = GameController.instance.player2Script.gameObject;
        }
	}
	
	// Update is called once per frame
	void Update () {
        transform.position = new Vector3(player.transform.position.x, transform.position.y, transform.position.z);

        // Scale is 2 divided by the height above ground, clamped to 0.5–1. It stays full size up
        // to 2 units and half size from 4 units; at 3 units it is about 0.67.
        scaleVal = Mathf.Clamp(2f / Mathf.Abs(player.transform.position.y - ground.transform.position.y), 0.5f, 1f);
        transform.localScale = new Vector3(scaleVal, scaleVal, scaleVal);
	}
}
