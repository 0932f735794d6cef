/*
 * Runs the world-selection screen: after a one-second delay it polls six pairs of world buttons
 * plus a back button, and for whichever is touched asks the screen fader to end the scene with the
 * matching level-select scene name, "LevelLoader0" to "LevelLoader5".
 */
using UnityEngine;

public class LoadLevelNames : MonoBehaviour {
	/// <summary>
	/// Each world has two buttons that lead to the same scene; either one being touched is enough.
	/// </summary>
	public JoystickSprite tutLevels;
	public JoystickSprite tutLevelsStart;

	public JoystickSprite caveEntrance;
	public JoystickSprite caveEntranceStart;

	public JoystickSprite lavaTrails;
	public JoystickSprite lavaTrailsStart;

	public JoystickSprite caveWalls;
	public JoystickSprite caveWallsStart;

	public JoystickSprite theDarkPath;
	public JoystickSprite theDarkPathStart;

	public JoystickSprite theBottom;
	public JoystickSprite theBottomStart;

	public ScreenFaderInOut screenFader;
	public JoystickSprite backButton;

	bool levelIsLoaded;
	float theTimer;
	float maxLoadTimer = 1f;

	void Start () {

	}

	/// <summary>
	/// Same one-second input delay as the level screens: polling begins the frame after theTimer
	/// reaches maxLoadTimer, and levelIsLoaded is never reset.
	/// </summary>
	void Update () {
		if (theTimer >= maxLoadTimer) {
			levelIsLoaded = true;
		} else {
			theTimer += Time.deltaTime;
		}

		if (levelIsLoaded) {
			if (backButton.IsFingerDown()) {
				screenFader.EndScene("StartGame");
			}

			if (tutLevels.IsFingerDown() || tutLevelsStart.IsFingerDown()) {
				screenFader.EndScene("LevelLoader0");
			}
			if (caveEntrance.IsFingerDown() || caveEntranceStart.IsFingerDown()) {
				screenFader.EndScene("LevelLoader1");
			}
			if (lavaTrails.IsFingerDown() || lavaTrailsStart.IsFingerDown()) {
				screenFader.EndScene("LevelLoader2");
			}
			if (caveWalls.IsFingerDown() || caveWallsStart.IsFingerDown()) {
				screenFader.EndScene("LevelLoader3");
			}
			if (theDarkPath.IsFingerDown() || theDarkPathStart.IsFingerDown()) {
				screenFader.EndScene("LevelLoader4");
			}
			if (theBottom.IsFingerDown() || theBottomStart.IsFingerDown()) {
				screenFader.EndScene("LevelLoader5");
			}
		}
	}
}
