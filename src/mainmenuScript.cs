/*
 * Drives a three-screen menu. Taps or clicks are raycast into the scene, and the name of the
 * collider that was hit picks the next screen, which cross-fades in with iTween. Reaching the last
 * screen sets the loading flag. From then on Update stops reading input, spins the loading image,
 * fades the menu music and loads the "main" scene asynchronously once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainmenuScript : MonoBehaviour
{
	public Transform loadingimg;

	private bool loading;
	private bool levelload;
	private GUILayer hit;

	private	AudioSource soundmenu;
	private	AudioSource soundgameplay;
	private	bool startedloopmusic;

	private	int loadcount = 10;

	private bool finalfade;
	public GameObject screenMainMenu;
	public GameObject screenChooseArea;
	public GameObject screenChooseTank;

	public GameObject btnMainMenuNext;
	public GameObject btnChooseAreaNext;	
	public GameObject btnChooseTankNext;

	private string screen = "mainmenu";
	private bool busy;
	private string platform = "";

	private string tapButtonName = "";
	private Ray touchRay;
	private RaycastHit touchHit;
	private Vector2 touchPosition;
	
	public virtual void Start()
	{
		btnMainMenuNext.active = true;
		btnChooseAreaNext.active = false;
		btnChooseTankNext.active = false;

		loadingimg.active = false;

		// Only these three platforms set a value; any other leaves platform empty, and Update then
		// reads the mouse as on desktop.
		switch (Application.platform)
		{
		case RuntimePlatform.WindowsPlayer:
			platform = "windows";
			break;
		case RuntimePlatform.Android:
			platform = "android";
			break;
		case RuntimePlatform.WindowsEditor:
			platform = "editor";
			break;
		}

		// Expects at least one AudioSource on this object and treats the first as the menu music.
		Component[] audios = GetComponents(typeof(AudioSource));
		soundmenu = (AudioSource) audios[0];
		soundmenu.Play();

		//fade in the main menu
		iTween.FadeTo(this.screenMainMenu, iTween.Hash("alpha", 0, "time", 0.01f, "delay", 0));
		// Paired with the near-instant fade to zero above, this one-second fade brings the main
		// menu in from transparent.
		iTween.FadeTo(this.screenMainMenu, iTween.Hash("alpha", 1, "time", 1, "delay", 0));
	}

	public virtual void Update()
	{
		if (!loading)
		{
			//get keyboard events
			if (Input.GetKeyUp(KeyCode.Escape))
			{
			}
			//----------------------------- //check if tapped or clicked
			if (platform == "android")
			{
				if (Input.touchCount > 0)
				{
					for (int i = 0; i < Input.touches.Length; i++)
					{
						// Each touch that began this frame is checked, so two fingers landing
						// together can trigger two taps in one frame.
						if (Input.touches[i].phase == TouchPhase.Began)
						{
							tapButtonName = checktap(Input.touches[i].position);
							tapbutton(tapButtonName);
						}
					}
				}
			}
			else
			{
				if (Input.GetMouseButtonUp(0))
				{
					tapButtonName = checktap(Input.mousePosition);
					tapbutton(tapButtonName);
				}
			}
			//-----------------------------
		}
		else
		{
			loadingimg.Rotate(0, 1, 0);
			// levelload makes the music fade and the load coroutine start only once, while the
			// image keeps spinning every frame.
			if (!levelload)
			{
				levelload = true;

				//fade music
				iTween.AudioTo(this.gameObject, new Hashtable { { "audiosource", soundmenu }, { "volume", 0 }, { "time", 5 } });

				StartCoroutine(loadlevel());
			}
		}
	}

	public virtual void tapbutton(object thebutton)
	{
		// Button names form a fixed chain: play leads to tank choice, tank next to area choice,
		// and area next starts the game; any other name, including the empty string from a miss,
		// does nothing.
		if (object.Equals(thebutton, "btnMainMenuPlay"))
		{
			changeScreen("choosetank");
		}
		else if (object.Equals(thebutton, "btnChooseTankNext"))
		{
			changeScreen("choosearea");
		}
		else if (object.Equals(thebutton, "btnChooseAreaNext"))
		{
			changeScreen("startgame");
		}
	}

	/// <summary>
	/// Returns the name of the first collider hit by a ray from this object's camera, or an empty
	/// string when nothing is hit.
	/// </summary>
	public virtual string checktap(Vector2 touchPosition)
	{
		touchRay = camera.ScreenPointToRay(touchPosition);
		if (Physics.Raycast(touchRay, out touchHit))
		{
			return touchHit.collider.name;
		}
		return "";
	}

	public virtual IEnumerator loadlevel()
	{
		yield return StartCoroutine(LoadLevel());
	}

	public virtual IEnumerator LoadLevel()
	{
		AsyncOperation async = Application.LoadLevelAsync("main");
		// Yields each frame until the async load finishes, logging progress and keeping the
		// loading image turning.
		while (!async.isDone)
		{
			print("%: " + async.progress);
			loadingimg.Rotate(0, 1, 0);
			yield return null;
		}
	}

	public virtual void changeScreen(object thescreen)
	{
		print("changeScreen " + thescreen);

		this.busy = true;
		tapButtonName = "";
		Input.ResetInputAxes();

		// All next buttons are hidden first, and only the target screen's button is shown again,
		// so at most one is active.
		btnMainMenuNext.active = false;
		btnChooseAreaNext.active = false;
		btnChooseTankNext.active = false;

		if (object.Equals(thescreen, "choosetank"))
		{
			iTween.FadeTo(this.screenMainMenu, new Hashtable { { "alpha", 0 }, { "time", 1 }, { "delay", 0 } });
			iTween.FadeTo(this.screenChooseTank, iTween.Hash("alpha", 1, "time", 1, "delay", 0));
			btnChooseTankNext.active = true;
		}
		else if (object.Equals(thescreen, "choosearea"))
		{
			iTween.FadeTo(this.screenChooseTank, new Hashtable { { "alpha", 0 }, { "time", 1 }, { "delay", 0 } });
			iTween.FadeTo(this.screenChooseArea, iTween.Hash("alpha", 1, "time", 1, "delay", 0));
			btnChooseAreaNext.active = true;
		}
		else if (object.Equals(thescreen, "startgame"))
		{
			startgame();
		}
	}

	public virtual void startgame()
	{
		// Setting loading switches Update to its loading branch from the next frame on.
		loading = true;
		loadingimg.active = true;
	}

	public virtual void gatrack(string thescreen)
	{
	}
}
