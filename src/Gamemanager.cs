/*
 * Runs one level scene. Awake publishes the manager as the static Instance and may switch on the
 * car at carshowroom.carindex. Start then puts the Player-tagged object at the spawn point for
 * levelselection.levelselected and hides the panels. In game mode 2 it also sets a countdown.
 * Update counts that timer down until collisionlvlcomplete.levelcompltebool is set, and at zero it
 * starts the failure. The button handlers share Time.timeScale: the panels slow or almost freeze
 * the game, and restarting or leaving sets it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Gamemanager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so Instance stays null until a Gamemanager wakes, and a later Gamemanager
    /// replaces the earlier one.
    /// </summary>
    private static Gamemanager instance;
    public GameObject[] Cars;
	public GameObject pausepanel,completepanel,failpanel,instructionpanel;
	string timeString;
    /// <summary>
    /// Seconds left in mode 2. Start sets it per level, Update counts it down, and it is shown as
    /// mm:ss.
    /// </summary>
    public float timermain;
    public Text  timermaintext;
	public GameObject particlesnitro;
	public GameObject Timermodeobject;
	public GameObject cylindertimeobjects;
	public Transform Playernw;
	/// <summary>
	/// Each child is a spawn point. Level n uses child n-1, so level 1 takes the first child.
	/// </summary>
	public GameObject positionplayer;
	public GameObject nitroboostimg;
	public static Gamemanager Instance
	{
		get
		{
			return instance;
		}
	}
	void Awake()
	{
		instance = this;

		// Every branch switches on the car at carshowroom.carindex. If no key matches, Awake
		// switches on no car.
		if(PlayerPrefs.GetInt("carpurchased", 0)== 0)
		{
			Cars[carshowroom.carindex].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("car1purchased",0)== 1)
		{
			Cars[carshowroom.carindex].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("car2purchased",0)== 1)
		{
			Cars[carshowroom.carindex].SetActive(true);
		}
		else if(PlayerPrefs.GetInt("car3purchased",0)== 1)
		{
			Cars[carshowroom.carindex].SetActive(true);
		}

    }

	void Start () 
	{	

        AdsManager.Instance.nativeadddestroy();

        particlesnitro.SetActive(false);
		nitroboostimg.SetActive(false);
		// Start runs after every Awake, so the car switched on there can already be found by its
		// tag. levelselected must be from 1 to the number of spawn children.
		Playernw = GameObject.FindGameObjectWithTag("Player").transform;
		Playernw.transform.position = positionplayer.transform.GetChild(levelselection.levelselected -1).transform.position;
		Playernw.transform.rotation = positionplayer.transform.GetChild(levelselection.levelselected -1).transform.rotation;
	    // Levels outside 1 to 10 keep the timermain value set in the Inspector.
	    if(PlayerPrefs.GetInt("GameMode",0)== 2)
	    {
	    	if (levelselection.levelselected==1)
	    	{
	    		timermain = 15;
	    	}
	    	else if(levelselection.levelselected==2)
	    	{
	    		timermain = 15;
	    	}
	    	else if(levelselection.levelselected==3)
	    	{
	    		timermain = 30;
	    	}
	    	else if(levelselection.levelselected==4)
	    	{
	    		timermain = 15;
	    	}

	    	else if(levelselection.levelselected==5)
	    	{
	    		timermain = 20;
	    	}

	    	else if(levelselection.levelselected==6)
	    	{
	    		timermain = 25;
	    	}

	    	else if(levelselection.levelselected==7)
	    	{
	    		timermain = 30;
	    	}
	    	else if(levelselection.levelselected==8)
	    	{
	    		timermain =30;
	    	}
	    	else if(levelselection.levelselected==9)
	    	{
	    		timermain = 30;
	    	}
	    	else if(levelselection.levelselected==10)
	    	{
	    		timermain =30;
	    	}
	    }
	    // Mode 1 hides the timer objects, and Update never counts down in this mode.
	    if(PlayerPrefs.GetInt("GameMode",0)==1)
	    {
	    	Debug.Log("Mode one is selected yra");
	    	Timermodeobject.SetActive(false);
	    	cylindertimeobjects.SetActive(false);
	    	Time.timeScale=1;
	    }
	    if(PlayerPrefs.GetInt("GameMode",0)==2)
	    {
	    	Time.timeScale=1;
	    	Timermodeobject.SetActive(true);
		    cylindertimeobjects.SetActive(true);
	    	Debug.Log("Mode two is selected yra");
	    }
	    // The instruction panel is not hidden here. okbtnplayinstrcutn closes it.
	    pausepanel.SetActive(false);
		completepanel.SetActive(false);
		failpanel.SetActive(false);
	}

	 /// <summary>
	 /// For example, 75 gives min 1 and sec 15, so "01:15". 605 gives 10 and 5, so "10:05".
	 /// </summary>
	 public string GetTimeString(int timeTkn)
	 {
	     int min = timeTkn/60;
	     int sec = (timeTkn % 60);

	     if(sec <10 && min<10)
	     {
	       timeString = "0" + min.ToString() + ":0" + sec.ToString();
	     }
	     else if(sec>9 && min<10)
	     {
	       timeString = "0" + min.ToString() + ":" + sec.ToString();
	     }
	     else if(sec<10 && min>9)
	     {
	       timeString = min.ToString() + ":0" + sec.ToString();
	     }
	     else
	     {
	       timeString = min.ToString() + ":" + sec.ToString();
	     }

	     return timeString;
	 }

	 /// <summary>
	 /// Zeroing the timer makes Update start the failure on the next frame, if mode 2 is on and the
	 /// level is not complete.
	 /// </summary>
	 public void onstoptimer()
	 {
	 	timermain = 0;
	 }

	 public void okbtnplayinstrcutn()
	 {
	 	instructionpanel.SetActive(false);
	 	Time.timeScale=1;
	 }

	 public void onnext()
	 {
	 	Time.timeScale = 1;
	 	Application.LoadLevel("ModeLevels");
	 }

	 public void onlevelcomplteinvoke()
	 {
	 	// Invoke uses scaled time, so the 3 s delay stretches if timeScale is lowered first.
	 	Invoke("onlevelcomplete",3f);
	 }

	public void onlevelcomplete()
	{

        AdsManager.Instance.nativeadd();

        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AdsManager.Instance.ShowUnityAdmobApplovinStartapp();
        }

        // The key is per mode, for example "Unlocked2". It stores the highest level completed, so
        // replaying an earlier level keeps it.
        string unlocked = "Unlocked"+PlayerPrefs.GetInt("GameMode");
        PlayerPrefs.SetInt(unlocked,Mathf.Max(PlayerPrefs.GetInt(unlocked),levelselection.levelselected));

		completepanel.SetActive(true);
		// The game runs at half speed behind the complete panel until onnext or a scene change
		// sets the scale back to 1.
		Time.timeScale = 0.5f;
	}

	public void onlevelfailinvoke()
	{
		failpanel.SetActive(true);
		// A near-zero scale leaves the scene almost still behind the panel. onrestart and
		// onmainmenu set it back to 1.
		Time.timeScale = 0.00001f;
	}

	public void onlevelfail()
	{
        AdsManager.Instance.nativeadd();
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AdsManager.Instance.ShowUnityHeyzappApplovinAdmobStartapp();
        }

    }

	/// <summary>
	/// Time.timeScale is global and stays in force across scene loads, so it is reset before the
	/// reload.
	/// </summary>
	public void onrestart()
	{
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	} 
	public void onmainmenu()
	{
		Application.LoadLevel("Mainmenu");
		Time.timeScale = 1;
	}
	public void onpause()
	{
        if (PlayerPrefs.GetInt("Removeads", 0) == 0)
        {
            AdsManager.Instance.ShowUnityHeyzappApplovinAdmobStartapp();
        }
        AdsManager.Instance.nativeadd();
        pausepanel.SetActive(true);
		Time.timeScale = 0.00001f;
	}

	public void onresume()
	{
        AdsManager.Instance.nativeadddestroy();
        pausepanel.SetActive(false);
		Time.timeScale = 1;
	}
	void Update()
	{
        if(PlayerPrefs.GetInt("Removeads",0)==0)
        {
            AdsManager.Instance.HideBanner();
        }

		// While paused at 0.00001 scale, deltaTime is tiny, so the countdown all but stops.
		if((PlayerPrefs.GetInt("GameMode",0)==2)&&!collisionlvlcomplete.levelcompltebool)
		{
			timermain -= Time.deltaTime;
		}
		if((PlayerPrefs.GetInt("GameMode",0)==2)&&timermain<=0&&!collisionlvlcomplete.levelcompltebool&&!failpanel.activeSelf&&!IsInvoking("onlevelfailinvoke"))
		{
			// The fail panel appears after a 0.2 s scaled delay, while the ads run at once. The
			// failure fires only once, as it is pending or shown from then on, and the timer shows 0.
			Invoke("onlevelfailinvoke",0.2f);
			onlevelfail();
            timermain = 0;
        }
		timermaintext.text = string.Format("{00:00}",timermain);
		// The cast drops the fraction, so 14.7 s shows as "00:14".
		timermaintext.text = GetTimeString((int)timermain);
	}
}
