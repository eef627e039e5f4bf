using UnityEngine;

/// <summary>
/// The HUD's lives: each hit by the criminal takes one, and losing the last ends the game as the time
/// bar does.
/// </summary>
public class HudCameraScript : MonoBehaviour {

	public int lives = 3;

	public void consumeLife ()
	{
		lives--;
		if (lives <= 0) {
			Constants.isGameOver = true;
		}
	}
}
