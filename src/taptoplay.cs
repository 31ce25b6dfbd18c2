/*
 * Plays the first AudioSource once, then starts the second when the first has stopped. While the
 * left button is held, it fades the second track and loads the "main" scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class taptoplay : MonoBehaviour
{
	private bool loading;
	
	private	AudioSource soundmenu;
	private	AudioSource soundgameplay;
	private	bool startedloopmusic;

	public virtual void Start()
	{
		Component[] audios = GetComponents(typeof(AudioSource));
		soundmenu = (AudioSource) audios[0];
		soundgameplay = (AudioSource) audios[1];
		
		soundmenu.Play();
	}
	
	public virtual void Update()
	{
		if (soundmenu.isPlaying)
		{
			
		}
	    else
		{
			// startedloopmusic stops the second track from being restarted on later frames after
			// the first has finished.
			if(!startedloopmusic)
			{
				startedloopmusic = true;
				soundgameplay.Play();
			}
		}

		//mouse click and not busy?
		if (Input.GetMouseButton(0))
		{
			if (loading == false)
			{
				loading = true;
				
				//fade music
				iTween.AudioTo(this.gameObject, new Hashtable{{"audiosource", soundgameplay}, {"volume", 0}, {"time", 5}});
				
				Application.LoadLevel("main");
			}
		}
	}
}
