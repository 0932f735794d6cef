/*
 * Drives one level-select screen. On start it reads the saved level name from PlayerPrefs and
 * turns it into a count of unlocked buttons for this screen. Unless ADMIN is set, it dims and
 * disables every button and then re-enables only that many, and only if the saved name's prefix is
 * listed in levelNames. GetLevelCount must run before ShowLevels, since ShowLevels reads the
 * savedLevelCount it writes. After a one-second delay, Update polls the back, next and per-level
 * buttons and passes the chosen scene name to the screen fader.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelLoader : MonoBehaviour {
	/// <summary>
	/// When true, Start skips DisableAll and the levelNames check and enables the first
	/// savedLevelCount buttons directly; buttons past that count keep whatever look and collider
	/// state the scene gave them.
	/// </summary>
	public bool ADMIN;
	/// <summary>
	/// Prefixes compared in CheckIfShow with the first seven characters of the saved level; buttons
	/// are enabled only when one entry matches exactly, so a saved "Level_2-5" needs an entry
	/// "Level_2" here.
	/// </summary>
	public string[] levelNames;
	/// <summary>
	/// Selects which switch block in GetLevelCount is used; if it equals none of "LevelLoader0" to
	/// "LevelLoader5", savedLevelCount stays 0 and no button is enabled.
	/// </summary>
	public string currentLevelLoader;
	/// <summary>
	/// Scene name handed to the fader when the nextLevels button is pressed.
	/// </summary>
	public string nextLevelLoader;
	public JoystickSprite backButton;
	public JoystickSprite nextLevels;
	/// <summary>
	/// Ordered level buttons: index i is unlocked when i &lt; savedLevelCount, and each button's
	/// GameObject name is the scene name passed on when it is touched. The list must hold at least
	/// as many entries as the largest count GetLevelCount gives for this screen (5 for
	/// "LevelLoader0", 10 otherwise), or ShowLevels indexes past its end.
	/// </summary>
	public List<JoystickSprite> levels;
	/// <summary>
	/// Receives the target scene name on every button press; this class does not load scenes
	/// itself.
	/// </summary>
	public ScreenFaderInOut screenFader;


	/// <summary>
	/// Saved progress read from the "SavedLevel" key; PlayerPrefs returns an empty string when the
	/// key is absent, which CheckIfShow treats as nothing to show.
	/// </summary>
	string savedLevel = string.Empty;
	/// <summary>
	/// Number of leading level buttons to enable; stays at its default 0 when the saved name or
	/// currentLevelLoader matches no case in GetLevelCount.
	/// </summary>
	int savedLevelCount;
	/// <summary>
	/// Input is ignored until theTimer has run for maxLoadTimer seconds (1 s) after the scene
	/// starts; once levelIsLoaded is set it is never cleared.
	/// </summary>
	bool levelIsLoaded;
	float theTimer;
	float maxLoadTimer = 1f;


	void OnGUI () {
	}


	void Start () {
			// Read first because both GetLevelCount and CheckIfShow work from this string.
			savedLevel = PlayerPrefs.GetString("SavedLevel");
			// Must come before either ShowLevels call, since ShowLevels loops up to
			// savedLevelCount.
			GetLevelCount(savedLevel);
			if (ADMIN) {
				ShowLevels();
			} else {
				// Everything is dimmed and made untouchable first so ShowLevels only has to
				// re-enable the unlocked prefix; if CheckIfShow fails, all buttons stay disabled
				// even when savedLevelCount is above zero.
				DisableAll();
				if(CheckIfShow()) {
					ShowLevels();
				}
			}
	}

	/// <summary>
	/// Returns true when the first seven characters of savedLevel equal any entry of levelNames.
	/// Strings shorter than seven characters, including the empty default, return false before
	/// Substring is reached, where they would throw. The loop does not stop at the first match, so
	/// duplicate entries make no difference. Example: "Level_3-10" is cut to "Level_3".
	/// </summary>
	bool CheckIfShow() {
		bool show = false;
		if (savedLevel == null || savedLevel.Length < 7) {
			return show;
		}
		foreach(string levelName in levelNames) {
			if (levelName == savedLevel.Substring(0, 7)) {
				show = true;
			}
		}
		return show;
	}

	/// <summary>
	/// Lowers every button's sprite alpha to 0.2 and turns off its BoxCollider2D; each entry must
	/// carry both a SpriteRenderer and a BoxCollider2D for this to work.
	/// </summary>
	void DisableAll() {
		foreach(JoystickSprite level in levels) {
			// The 0.2 alpha is the visual mark of a locked button; ShowLevels replaces this colour
			// for unlocked ones.
			level.GetComponent<SpriteRenderer>().color = new Color(255f, 255f, 255f, 0.2f);
			BoxCollider2D col = level.GetComponent<BoxCollider2D>();
			col.enabled = false;
		}
	}

	/// <summary>
	/// Re-enables levels[0] through levels[savedLevelCount - 1] by replacing the dimmed colour set
	/// in DisableAll and turning the collider back on. With savedLevelCount 4 the first four
	/// buttons become usable and the rest keep their current state; with 0 nothing changes.
	/// </summary>
	void ShowLevels() {
		for (int i=0; i<savedLevelCount; i++) {
			SpriteRenderer sprite = levels[i].GetComponent<SpriteRenderer>();
			BoxCollider2D col = levels[i].GetComponent<BoxCollider2D>();
			sprite.color = new Color(255f, 255f, 255f, 255f);
			col.enabled = true;
		}
	}

	void Update () {
		if (theTimer >= maxLoadTimer) {
			levelIsLoaded = true;
		} else {
			// Accumulates frame time; on the frame the threshold is crossed input is still not
			// polled, because levelIsLoaded is only set on the following frame.
			theTimer += Time.deltaTime;
		}

		// The checks are separate ifs rather than else-ifs, so several EndScene calls can happen
		// in one frame if more than one button reports a finger.
		if (levelIsLoaded) {
			if (backButton.IsFingerDown()) {
				// The back target is a fixed scene name, unlike the next target, which comes from
				// the inspector field.
				screenFader.EndScene("LoadLevelNames");
			}
			if (nextLevels.IsFingerDown()) {
				screenFader.EndScene(nextLevelLoader);
			}

			// Every button in levels is polled, including ones DisableAll dimmed; the name passed
			// is the button's GameObject name, so renaming a button object changes which scene
			// name EndScene receives.
			foreach(JoystickSprite level in levels) {
				if (level.IsFingerDown()) {
					screenFader.EndScene(level.name);
				}
			}
		}
	}

	/// <summary>
	/// Maps the saved level name to how many buttons this screen unlocks, using only the block
	/// whose name equals currentLevelLoader. For screen K the pattern is: levels of earlier worlds
	/// give 0, "Level_K-n" gives n, and any later world gives 10. Names outside the listed cases,
	/// such as the empty default, leave savedLevelCount at 0. Example: on "LevelLoader2",
	/// "Level_2-4" gives 4 and "Level_3-1" gives 10.
	/// </summary>
	void GetLevelCount(string levelName) {
		if (currentLevelLoader == "LevelLoader0") {

			// Screen 0 opens at most five buttons: "Level_0-3" gives 3, while "Level_0-6" and
			// every later level give 5.
			switch(levelName) {
			case "Level_0-1": savedLevelCount = 1; break;
			case "Level_0-2": savedLevelCount = 2; break;
			case "Level_0-3": savedLevelCount = 3; break;
			case "Level_0-4": savedLevelCount = 4; break;
			case "Level_0-5": savedLevelCount = 5; break;
			// From here on the count stays at 5 for this screen, so only five entries of levels
			// are ever enabled.
			case "Level_0-6": savedLevelCount = 5; break;
			case "Level_0-7": savedLevelCount = 5; break;
			case "Level_0-8": savedLevelCount = 5; break;
			case "Level_0-9": savedLevelCount = 5; break;
			case "Level_0-10": savedLevelCount = 5; break;
			case "Level_1-1": savedLevelCount = 5; break;
			case "Level_1-2": savedLevelCount = 5; break;
			case "Level_1-3": savedLevelCount = 5; break;
			case "Level_1-4": savedLevelCount = 5; break;
			case "Level_1-5": savedLevelCount = 5; break;
			case "Level_1-6": savedLevelCount = 5; break;
			case "Level_1-7": savedLevelCount = 5; break;
			case "Level_1-8": savedLevelCount = 5; break;
			case "Level_1-9": savedLevelCount = 5; break;
			case "Level_1-10": savedLevelCount = 5; break;
			case "Level_2-1": savedLevelCount = 5; break;
			case "Level_2-2": savedLevelCount = 5; break;
			case "Level_2-3": savedLevelCount = 5; break;
			case "Level_2-4": savedLevelCount = 5; break;
			case "Level_2-5": savedLevelCount = 5; break;
			case "Level_2-6": savedLevelCount = 5; break;
			case "Level_2-7": savedLevelCount = 5; break;
			case "Level_2-8": savedLevelCount = 5; break;
			case "Level_2-9": savedLevelCount = 5; break;
			case "Level_2-10": savedLevelCount = 5; break;
			case "Level_3-1": savedLevelCount = 5; break;
			case "Level_3-2": savedLevelCount = 5; break;
			case "Level_3-3": savedLevelCount = 5; break;
			case "Level_3-4": savedLevelCount = 5; break;
			case "Level_3-5": savedLevelCount = 5; break;
			case "Level_3-6": savedLevelCount = 5; break;
			case "Level_3-7": savedLevelCount = 5; break;
			case "Level_3-8": savedLevelCount = 5; break;
			case "Level_3-9": savedLevelCount = 5; break;
			case "Level_3-10": savedLevelCount = 5; break;
			case "Level_4-1": savedLevelCount = 5; break;
			case "Level_4-2": savedLevelCount = 5; break;
			case "Level_4-3": savedLevelCount = 5; break;
			case "Level_4-4": savedLevelCount = 5; break;
			case "Level_4-5": savedLevelCount = 5; break;
			case "Level_4-6": savedLevelCount = 5; break;
			case "Level_4-7": savedLevelCount = 5; break;
			case "Level_4-8": savedLevelCount = 5; break;
			case "Level_4-9": savedLevelCount = 5; break;
			case "Level_4-10": savedLevelCount = 5; break;
			case "Level_5-1": savedLevelCount = 5; break;
			case "Level_5-2": savedLevelCount = 5; break;
			case "Level_5-3": savedLevelCount = 5; break;
			case "Level_5-4": savedLevelCount = 5; break;
			case "Level_5-5": savedLevelCount = 5; break;
			case "Level_5-6": savedLevelCount = 5; break;
			case "Level_5-7": savedLevelCount = 5; break;
			case "Level_5-8": savedLevelCount = 5; break;
			case "Level_5-9": savedLevelCount = 5; break;
			case "Level_5-10": savedLevelCount = 5; break;
			}
		}

		if (currentLevelLoader == "LevelLoader1") {
			
			// Screen 1: world 0 levels give 0, "Level_1-n" gives n, and worlds 2 to 5 give 10.
			// Example: a saved "Level_1-7" unlocks levels[0] to levels[6].
			switch(levelName) {
			case "Level_0-1": savedLevelCount = 0; break;
			case "Level_0-2": savedLevelCount = 0; break;
			case "Level_0-3": savedLevelCount = 0; break;
			case "Level_0-4": savedLevelCount = 0; break;
			case "Level_0-5": savedLevelCount = 0; break;
			case "Level_0-6": savedLevelCount = 0; break;
			case "Level_0-7": savedLevelCount = 0; break;
			case "Level_0-8": savedLevelCount = 0; break;
			case "Level_0-9": savedLevelCount = 0; break;
			case "Level_0-10": savedLevelCount = 0; break;
			// World 1 levels count up one button per level reached.
			case "Level_1-1": savedLevelCount = 1; break;
			case "Level_1-2": savedLevelCount = 2; break;
			case "Level_1-3": savedLevelCount = 3; break;
			case "Level_1-4": savedLevelCount = 4; break;
			case "Level_1-5": savedLevelCount = 5; break;
			case "Level_1-6": savedLevelCount = 6; break;
			case "Level_1-7": savedLevelCount = 7; break;
			case "Level_1-8": savedLevelCount = 8; break;
			case "Level_1-9": savedLevelCount = 9; break;
			case "Level_1-10": savedLevelCount = 10; break;
			// Any later world means all ten buttons of this screen are open.
			case "Level_2-1": savedLevelCount = 10; break;
			case "Level_2-2": savedLevelCount = 10; break;
			case "Level_2-3": savedLevelCount = 10; break;
			case "Level_2-4": savedLevelCount = 10; break;
			case "Level_2-5": savedLevelCount = 10; break;
			case "Level_2-6": savedLevelCount = 10; break;
			case "Level_2-7": savedLevelCount = 10; break;
			case "Level_2-8": savedLevelCount = 10; break;
			case "Level_2-9": savedLevelCount = 10; break;
			case "Level_2-10": savedLevelCount = 10; break;
			case "Level_3-1": savedLevelCount = 10; break;
			case "Level_3-2": savedLevelCount = 10; break;
			case "Level_3-3": savedLevelCount = 10; break;
			case "Level_3-4": savedLevelCount = 10; break;
			case "Level_3-5": savedLevelCount = 10; break;
			case "Level_3-6": savedLevelCount = 10; break;
			case "Level_3-7": savedLevelCount = 10; break;
			case "Level_3-8": savedLevelCount = 10; break;
			case "Level_3-9": savedLevelCount = 10; break;
			case "Level_3-10": savedLevelCount = 10; break;
			case "Level_4-1": savedLevelCount = 10; break;
			case "Level_4-2": savedLevelCount = 10; break;
			case "Level_4-3": savedLevelCount = 10; break;
			case "Level_4-4": savedLevelCount = 10; break;
			case "Level_4-5": savedLevelCount = 10; break;
			case "Level_4-6": savedLevelCount = 10; break;
			case "Level_4-7": savedLevelCount = 10; break;
			case "Level_4-8": savedLevelCount = 10; break;
			case "Level_4-9": savedLevelCount = 10; break;
			case "Level_4-10": savedLevelCount = 10; break;
			case "Level_5-1": savedLevelCount = 10; break;
			case "Level_5-2": savedLevelCount = 10; break;
			case "Level_5-3": savedLevelCount = 10; break;
			case "Level_5-4": savedLevelCount = 10; break;
			case "Level_5-5": savedLevelCount = 10; break;
			case "Level_5-6": savedLevelCount = 10; break;
			case "Level_5-7": savedLevelCount = 10; break;
			case "Level_5-8": savedLevelCount = 10; break;
			case "Level_5-9": savedLevelCount = 10; break;
			case "Level_5-10": savedLevelCount = 10; break;
			}
		}

		if (currentLevelLoader == "LevelLoader2") {
			
			// Screen 2: worlds 0 and 1 give 0, "Level_2-n" gives n, and worlds 3 to 5 give 10. A 0
			// result can still pass CheckIfShow, but ShowLevels then enables nothing.
			switch(levelName) {
			case "Level_0-1": savedLevelCount = 0; break;
			case "Level_0-2": savedLevelCount = 0; break;
			case "Level_0-3": savedLevelCount = 0; break;
			case "Level_0-4": savedLevelCount = 0; break;
			case "Level_0-5": savedLevelCount = 0; break;
			case "Level_0-6": savedLevelCount = 0; break;
			case "Level_0-7": savedLevelCount = 0; break;
			case "Level_0-8": savedLevelCount = 0; break;
			case "Level_0-9": savedLevelCount = 0; break;
			case "Level_0-10": savedLevelCount = 0; break;
			case "Level_1-1": savedLevelCount = 0; break;
			case "Level_1-2": savedLevelCount = 0; break;
			case "Level_1-3": savedLevelCount = 0; break;
			case "Level_1-4": savedLevelCount = 0; break;
			case "Level_1-5": savedLevelCount = 0; break;
			case "Level_1-6": savedLevelCount = 0; break;
			case "Level_1-7": savedLevelCount = 0; break;
			case "Level_1-8": savedLevelCount = 0; break;
			case "Level_1-9": savedLevelCount = 0; break;
			case "Level_1-10": savedLevelCount = 0; break;
			// Counting starts at this world's first level.
			case "Level_2-1": savedLevelCount = 1; break;
			case "Level_2-2": savedLevelCount = 2; break;
			case "Level_2-3": savedLevelCount = 3; break;
			case "Level_2-4": savedLevelCount = 4; break;
			case "Level_2-5": savedLevelCount = 5; break;
			case "Level_2-6": savedLevelCount = 6; break;
			case "Level_2-7": savedLevelCount = 7; break;
			case "Level_2-8": savedLevelCount = 8; break;
			case "Level_2-9": savedLevelCount = 9; break;
			case "Level_2-10": savedLevelCount = 10; break;
			case "Level_3-1": savedLevelCount = 10; break;
			case "Level_3-2": savedLevelCount = 10; break;
			case "Level_3-3": savedLevelCount = 10; break;
			case "Level_3-4": savedLevelCount = 10; break;
			case "Level_3-5": savedLevelCount = 10; break;
			case "Level_3-6": savedLevelCount = 10; break;
			case "Level_3-7": savedLevelCount = 10; break;
			case "Level_3-8": savedLevelCount = 10; break;
			case "Level_3-9": savedLevelCount = 10; break;
			case "Level_3-10": savedLevelCount = 10; break;
			case "Level_4-1": savedLevelCount = 10; break;
			case "Level_4-2": savedLevelCount = 10; break;
			case "Level_4-3": savedLevelCount = 10; break;
			case "Level_4-4": savedLevelCount = 10; break;
			case "Level_4-5": savedLevelCount = 10; break;
			case "Level_4-6": savedLevelCount = 10; break;
			case "Level_4-7": savedLevelCount = 10; break;
			case "Level_4-8": savedLevelCount = 10; break;
			case "Level_4-9": savedLevelCount = 10; break;
			case "Level_4-10": savedLevelCount = 10; break;
			case "Level_5-1": savedLevelCount = 10; break;
			case "Level_5-2": savedLevelCount = 10; break;
			case "Level_5-3": savedLevelCount = 10; break;
			case "Level_5-4": savedLevelCount = 10; break;
			case "Level_5-5": savedLevelCount = 10; break;
			case "Level_5-6": savedLevelCount = 10; break;
			case "Level_5-7": savedLevelCount = 10; break;
			case "Level_5-8": savedLevelCount = 10; break;
			case "Level_5-9": savedLevelCount = 10; break;
			case "Level_5-10": savedLevelCount = 10; break;
			}
		}

		if (currentLevelLoader == "LevelLoader3") {
			
			// Screen 3: worlds 0 to 2 give 0, "Level_3-n" gives n, and worlds 4 and 5 give 10.
			switch(levelName) {
			case "Level_0-1": savedLevelCount = 0; break;
			case "Level_0-2": savedLevelCount = 0; break;
			case "Level_0-3": savedLevelCount = 0; break;
			case "Level_0-4": savedLevelCount = 0; break;
			case "Level_0-5": savedLevelCount = 0; break;
			case "Level_0-6": savedLevelCount = 0; break;
			case "Level_0-7": savedLevelCount = 0; break;
			case "Level_0-8": savedLevelCount = 0; break;
			case "Level_0-9": savedLevelCount = 0; break;
			case "Level_0-10": savedLevelCount = 0; break;
			case "Level_1-1": savedLevelCount = 0; break;
			case "Level_1-2": savedLevelCount = 0; break;
			case "Level_1-3": savedLevelCount = 0; break;
			case "Level_1-4": savedLevelCount = 0; break;
			case "Level_1-5": savedLevelCount = 0; break;
			case "Level_1-6": savedLevelCount = 0; break;
			case "Level_1-7": savedLevelCount = 0; break;
			case "Level_1-8": savedLevelCount = 0; break;
			case "Level_1-9": savedLevelCount = 0; break;
			case "Level_1-10": savedLevelCount = 0; break;
			case "Level_2-1": savedLevelCount = 0; break;
			case "Level_2-2": savedLevelCount = 0; break;
			case "Level_2-3": savedLevelCount = 0; break;
			case "Level_2-4": savedLevelCount = 0; break;
			case "Level_2-5": savedLevelCount = 0; break;
			case "Level_2-6": savedLevelCount = 0; break;
			case "Level_2-7": savedLevelCount = 0; break;
			case "Level_2-8": savedLevelCount = 0; break;
			case "Level_2-9": savedLevelCount = 0; break;
			case "Level_2-10": savedLevelCount = 0; break;
			case "Level_3-1": savedLevelCount = 1; break;
			case "Level_3-2": savedLevelCount = 2; break;
			case "Level_3-3": savedLevelCount = 3; break;
			case "Level_3-4": savedLevelCount = 4; break;
			case "Level_3-5": savedLevelCount = 5; break;
			case "Level_3-6": savedLevelCount = 6; break;
			case "Level_3-7": savedLevelCount = 7; break;
			case "Level_3-8": savedLevelCount = 8; break;
			case "Level_3-9": savedLevelCount = 9; break;
			case "Level_3-10": savedLevelCount = 10; break;
			case "Level_4-1": savedLevelCount = 10; break;
			case "Level_4-2": savedLevelCount = 10; break;
			case "Level_4-3": savedLevelCount = 10; break;
			case "Level_4-4": savedLevelCount = 10; break;
			case "Level_4-5": savedLevelCount = 10; break;
			case "Level_4-6": savedLevelCount = 10; break;
			case "Level_4-7": savedLevelCount = 10; break;
			case "Level_4-8": savedLevelCount = 10; break;
			case "Level_4-9": savedLevelCount = 10; break;
			case "Level_4-10": savedLevelCount = 10; break;
			case "Level_5-1": savedLevelCount = 10; break;
			case "Level_5-2": savedLevelCount = 10; break;
			case "Level_5-3": savedLevelCount = 10; break;
			case "Level_5-4": savedLevelCount = 10; break;
			case "Level_5-5": savedLevelCount = 10; break;
			case "Level_5-6": savedLevelCount = 10; break;
			case "Level_5-7": savedLevelCount = 10; break;
			case "Level_5-8": savedLevelCount = 10; break;
			case "Level_5-9": savedLevelCount = 10; break;
			case "Level_5-10": savedLevelCount = 10; break;
			}
		}

		if (currentLevelLoader == "LevelLoader4") {
			
			// Screen 4: worlds 0 to 3 give 0, "Level_4-n" gives n, and world 5 gives 10.
			switch(levelName) {
			case "Level_0-1": savedLevelCount = 0; break;
			case "Level_0-2": savedLevelCount = 0; break;
			case "Level_0-3": savedLevelCount = 0; break;
			case "Level_0-4": savedLevelCount = 0; break;
			case "Level_0-5": savedLevelCount = 0; break;
			case "Level_0-6": savedLevelCount = 0; break;
			case "Level_0-7": savedLevelCount = 0; break;
			case "Level_0-8": savedLevelCount = 0; break;
			case "Level_0-9": savedLevelCount = 0; break;
			case "Level_0-10": savedLevelCount = 0; break;
			case "Level_1-1": savedLevelCount = 0; break;
			case "Level_1-2": savedLevelCount = 0; break;
			case "Level_1-3": savedLevelCount = 0; break;
			case "Level_1-4": savedLevelCount = 0; break;
			case "Level_1-5": savedLevelCount = 0; break;
			case "Level_1-6": savedLevelCount = 0; break;
			case "Level_1-7": savedLevelCount = 0; break;
			case "Level_1-8": savedLevelCount = 0; break;
			case "Level_1-9": savedLevelCount = 0; break;
			case "Level_1-10": savedLevelCount = 0; break;
			case "Level_2-1": savedLevelCount = 0; break;
			case "Level_2-2": savedLevelCount = 0; break;
			case "Level_2-3": savedLevelCount = 0; break;
			case "Level_2-4": savedLevelCount = 0; break;
			case "Level_2-5": savedLevelCount = 0; break;
			case "Level_2-6": savedLevelCount = 0; break;
			case "Level_2-7": savedLevelCount = 0; break;
			case "Level_2-8": savedLevelCount = 0; break;
			case "Level_2-9": savedLevelCount = 0; break;
			case "Level_2-10": savedLevelCount = 0; break;
			case "Level_3-1": savedLevelCount = 0; break;
			case "Level_3-2": savedLevelCount = 0; break;
			case "Level_3-3": savedLevelCount = 0; break;
			case "Level_3-4": savedLevelCount = 0; break;
			case "Level_3-5": savedLevelCount = 0; break;
			case "Level_3-6": savedLevelCount = 0; break;
			case "Level_3-7": savedLevelCount = 0; break;
			case "Level_3-8": savedLevelCount = 0; break;
			case "Level_3-9": savedLevelCount = 0; break;
			case "Level_3-10": savedLevelCount = 0; break;
			case "Level_4-1": savedLevelCount = 1; break;
			case "Level_4-2": savedLevelCount = 2; break;
			case "Level_4-3": savedLevelCount = 3; break;
			case "Level_4-4": savedLevelCount = 4; break;
			case "Level_4-5": savedLevelCount = 5; break;
			case "Level_4-6": savedLevelCount = 6; break;
			case "Level_4-7": savedLevelCount = 7; break;
			case "Level_4-8": savedLevelCount = 8; break;
			case "Level_4-9": savedLevelCount = 9; break;
			case "Level_4-10": savedLevelCount = 10; break;
			case "Level_5-1": savedLevelCount = 10; break;
			case "Level_5-2": savedLevelCount = 10; break;
			case "Level_5-3": savedLevelCount = 10; break;
			case "Level_5-4": savedLevelCount = 10; break;
			case "Level_5-5": savedLevelCount = 10; break;
			case "Level_5-6": savedLevelCount = 10; break;
			case "Level_5-7": savedLevelCount = 10; break;
			case "Level_5-8": savedLevelCount = 10; break;
			case "Level_5-9": savedLevelCount = 10; break;
			case "Level_5-10": savedLevelCount = 10; break;
			}
		}

		if (currentLevelLoader == "LevelLoader5") {
			
			// Screen 5: every earlier world gives 0 and "Level_5-n" gives n, so only "Level_5-10"
			// reaches 10.
			switch(levelName) {
			case "Level_0-1": savedLevelCount = 0; break;
			case "Level_0-2": savedLevelCount = 0; break;
			case "Level_0-3": savedLevelCount = 0; break;
			case "Level_0-4": savedLevelCount = 0; break;
			case "Level_0-5": savedLevelCount = 0; break;
			case "Level_0-6": savedLevelCount = 0; break;
			case "Level_0-7": savedLevelCount = 0; break;
			case "Level_0-8": savedLevelCount = 0; break;
			case "Level_0-9": savedLevelCount = 0; break;
			case "Level_0-10": savedLevelCount = 0; break;
			case "Level_1-1": savedLevelCount = 0; break;
			case "Level_1-2": savedLevelCount = 0; break;
			case "Level_1-3": savedLevelCount = 0; break;
			case "Level_1-4": savedLevelCount = 0; break;
			case "Level_1-5": savedLevelCount = 0; break;
			case "Level_1-6": savedLevelCount = 0; break;
			case "Level_1-7": savedLevelCount = 0; break;
			case "Level_1-8": savedLevelCount = 0; break;
			case "Level_1-9": savedLevelCount = 0; break;
			case "Level_1-10": savedLevelCount = 0; break;
			case "Level_2-1": savedLevelCount = 0; break;
			case "Level_2-2": savedLevelCount = 0; break;
			case "Level_2-3": savedLevelCount = 0; break;
			case "Level_2-4": savedLevelCount = 0; break;
			case "Level_2-5": savedLevelCount = 0; break;
			case "Level_2-6": savedLevelCount = 0; break;
			case "Level_2-7": savedLevelCount = 0; break;
			case "Level_2-8": savedLevelCount = 0; break;
			case "Level_2-9": savedLevelCount = 0; break;
			case "Level_2-10": savedLevelCount = 0; break;
			case "Level_3-1": savedLevelCount = 0; break;
			case "Level_3-2": savedLevelCount = 0; break;
			case "Level_3-3": savedLevelCount = 0; break;
			case "Level_3-4": savedLevelCount = 0; break;
			case "Level_3-5": savedLevelCount = 0; break;
			case "Level_3-6": savedLevelCount = 0; break;
			case "Level_3-7": savedLevelCount = 0; break;
			case "Level_3-8": savedLevelCount = 0; break;
			case "Level_3-9": savedLevelCount = 0; break;
			case "Level_3-10": savedLevelCount = 0; break;
			case "Level_4-1": savedLevelCount = 0; break;
			case "Level_4-2": savedLevelCount = 0; break;
			case "Level_4-3": savedLevelCount = 0; break;
			case "Level_4-4": savedLevelCount = 0; break;
			case "Level_4-5": savedLevelCount = 0; break;
			case "Level_4-6": savedLevelCount = 0; break;
			case "Level_4-7": savedLevelCount = 0; break;
			case "Level_4-8": savedLevelCount = 0; break;
			case "Level_4-9": savedLevelCount = 0; break;
			case "Level_4-10": savedLevelCount = 0; break;
			case "Level_5-1": savedLevelCount = 1; break;
			case "Level_5-2": savedLevelCount = 2; break;
			case "Level_5-3": savedLevelCount = 3; break;
			case "Level_5-4": savedLevelCount = 4; break;
			case "Level_5-5": savedLevelCount = 5; break;
			case "Level_5-6": savedLevelCount = 6; break;
			case "Level_5-7": savedLevelCount = 7; break;
			case "Level_5-8": savedLevelCount = 8; break;
			case "Level_5-9": savedLevelCount = 9; break;
			case "Level_5-10": savedLevelCount = 10; break;
			}
		}
	}
}
