/*
 * Shows the credits screen. The death count and total play time are read from PlayerPrefs into the
 * text, which iTween then scrolls toward moveTo. After a one-second delay, the back button or the
 * B key returns to the StartGame scene through the screen fader.
 */
using UnityEngine;

using UnityEngine.UI;
using System;

public class Credits : MonoBehaviour {

		public Vector3 moveTo;
		/// <summary>
		/// Passed to iTween as the duration in seconds, so a larger value scrolls more slowly.
		/// </summary>
		public float speed = 29;
		public JoystickSprite backButton;
		public ScreenFaderInOut screenFader;
	    bool levelIsLoaded;
		float maxLoadTimer = 1;
		float theTimer;

		int currentDeathCount;
		float currentGameTime;
		string currentWholeTime;
		public Text creditsText;


		void Start ()
		{
				currentDeathCount = PlayerPrefs.GetInt ("DeathCount");
				currentGameTime = PlayerPrefs.GetFloat ("CurrentGameTime");
		
				TimeSpan t = TimeSpan.FromSeconds (currentGameTime);
				// For example, 3725.5 seconds formats as 01h:02m:05s:500ms; whole days are not
				// shown, because only the Hours component is used.
				currentWholeTime = string.Format ("{0:D2}h:{1:D2}m:{2:D2}s:{3:D3}ms", t.Hours, t.Minutes, t.Seconds, t.Milliseconds);
		 
		string theCredits = "C R E D I T S\r\n\r\nCurrent death count: "+currentDeathCount+
			"\r\nCurrent game time: "+currentWholeTime+
			"\r\n\r\nProgrammer: Sam Rivers"+
			"\r\nGraphical artist: Lee Carter"+
			"\r\nLevel design: Sam Rivers"+
			"\r\nVoice actor: Mia Rivers"+
			"\r\nMusic: Noah Fields and Sam Rivers"+
			"\r\n\r\nSPECIAL THANKS"+
			"\r\n\r\nLee Carter"+
			"\r\nEva Rivers"+
			"\r\nMia Rivers"+
			"\r\nNoah Fields"+
			"\r\nPaul Stone"+
			"\r\nXYZ"+
			"\r\nTeam Unity3D"+
			"\r\n\r\n              \r\n ";
		creditsText.text = theCredits;
		iTween.MoveTo(gameObject, iTween.Hash("position",moveTo, "time", speed)); 
	}

	void Update () 
		{
			if (theTimer >= maxLoadTimer) 
					levelIsLoaded = true;
			else 
					theTimer += Time.deltaTime;

			if (levelIsLoaded) {
						
				if(backButton.IsFingerDown()) {
					// Disabling the script stops Update, so the fader's EndScene is requested only
					// once.
					this.enabled = false;
					screenFader.EndScene("StartGame");
				}
				if(Input.GetKeyDown(KeyCode.B)) {
						this.enabled = false;
						screenFader.EndScene("StartGame");
				}
					}
		}
}
