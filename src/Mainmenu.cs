/*
 * Runs the main menu scene. The play button loads ModeLevels, and the link buttons open store
 * pages. Escape opens and closes a quit panel, and audio is muted while Escape has it open. The
 * panel's buttons either quit the app or close the panel and restore volume and time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Mainmenu : MonoBehaviour {

	public GameObject levelquitpanel;

	void Start () {

        AdsManager.Instance.nativeadd();

    }
	
	public void onplay(){
	    AdsManager.Instance.nativeadd();
		Invoke("nav",1f);
		SceneManager.LoadScene("ModeLevels");
	}

    /// <summary>
    /// Called through the one-second Invoke in onplay.
    /// </summary>
    public void nav (){
        AdsManager.Instance.nativeaddgameplay();
    }
	public void onbugygif(){
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.buggy.game");
	}
	public void onbikegif(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bike.game");
    }
	public void onrateus(){
      	Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stunt.game");
	}

    public void onyesquit()
    {
		Application.Quit();
    }

    /// <summary>
    /// Undoes what opening the panel with Escape did: the panel closes, volume returns to 1 and the
    /// time scale is 1.
    /// </summary>
    public void onnoquit()
    {
        levelquitpanel.SetActive(false);
		AudioListener.volume = 1;
		Time.timeScale = 1;
    }

    /// <summary>
    /// Opening the panel this way leaves the volume unchanged, unlike Escape.
    /// </summary>
    public void onquitpressnew()
    {
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AdsManager.Instance.ShowApLovinRewardedVideo();
        }
		levelquitpanel.SetActive(true);
    }

    void Update()
    {
		// Each Escape press toggles the panel. Both branches keep timeScale at 1, and only the
		// volume follows the panel's state.
		if(Input.GetKeyDown(KeyCode.Escape)&&!levelquitpanel.activeSelf)
		{
			levelquitpanel.SetActive(true);
			Time.timeScale = 1;
			AudioListener.volume = 0;
		}
		else if(Input.GetKeyDown(KeyCode.Escape)&&levelquitpanel.activeSelf)
		{
			levelquitpanel.SetActive(false);
			Time.timeScale = 1;
			AudioListener.volume = 1;
		}
    }

}
