using UnityEngine;

public class ScreenResize : MonoBehaviour {
	private SpriteRenderer spriteRen;
	private float width;  //width of BG image
	private float worldScreenHeight;  //device's world screen height
	private float worldScreenWidth;  //device's world screen width

	// Use this for initialization
	void Start () {
		spriteRen = GetComponent<SpriteRenderer>();
		width = spriteRen.sprite.bounds.size.x;
		
		// Orthographic size is half the view height, so it is doubled; the width follows the
		// screen aspect ratio.
		worldScreenHeight = Camera.main.orthographicSize * 2f;
		worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;
		// Both axes use the width ratio so the background fills the screen width and keeps its
		// aspect.
		transform.localScale = new Vector2 (worldScreenWidth / width, worldScreenWidth / width);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
