/*
 * Keeps the screen from dimming, sets up the template and viewer singletons in the required order,
 * reports the opening screen to analytics, and quits the app when Escape is pressed.
 */
using System.Collections;
using UnityEngine;

public class Main:MonoBehaviour
{
	// Use this for initialization
	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        TemplatesActivity.getInstance().init();    //Tiene que cargarse antes que el Visor3DActivity
        Visor3DActivity.getInstance().init();
	}

    void Start()
    {
        Analytics.GetInstance().SendScreen("Ini app");
    }
	
	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}

	/// <summary>
	/// Takes six screenshots tagged with num and the current language. Each one switches to a
	/// windowed resolution first and waits a second so the new size takes effect. The first three
	/// file names use the live Screen size, and the last three put a fixed size in the name
	/// instead. As a coroutine, it runs only when passed to StartCoroutine.
	/// </summary>
	private IEnumerator takeCaptures(int num)
	{
		Screen.SetResolution(960,640,false);
		yield return new WaitForSeconds(1);
		Application.CaptureScreenshot("Screenshot"+num+"_"+Screen.width+"x"+Screen.height+"_"+AppPlayerPrefs.language.ToString()+".png");
		Screen.SetResolution(1136,640,false);
		yield return new WaitForSeconds(1);
		Application.CaptureScreenshot("Screenshot"+num+"_"+Screen.width+"x"+Screen.height+"_"+AppPlayerPrefs.language.ToString()+".png");
		Screen.SetResolution(1334,750,false);
		yield return new WaitForSeconds(1);
		Application.CaptureScreenshot("Screenshot"+num+"_"+Screen.width+"x"+Screen.height+"_"+AppPlayerPrefs.language.ToString()+".png");
		Screen.SetResolution(1920,1080,false);
		yield return new WaitForSeconds(1);
		Application.CaptureScreenshot("Screenshot"+num+"_2208x1242_" + AppPlayerPrefs.language.ToString() +".png");
		Screen.SetResolution(1440,1080,false);
		yield return new WaitForSeconds(1);
		Application.CaptureScreenshot("Screenshot"+num+"_2048x1536_" + AppPlayerPrefs.language.ToString() +".png");
		Screen.SetResolution(1440,1080,false);
		yield return new WaitForSeconds(1);
		Application.CaptureScreenshot("Screenshot"+num+"_2732x2048_" + AppPlayerPrefs.language.ToString() +".png");
	}
}
