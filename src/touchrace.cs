/*
 * Runs the race scene's touch controls, countdown and pause menu. Start clears several PlayerPrefs
 * flags and starts a one-second countdown that sets race to 1 when it runs out. Update raycasts
 * every touch from Camra and, by touch phase and the hit collider's name, tag or transform, writes
 * PlayerPrefs values such as race, wheeling, Gear, zoom and camChange. The pause button and the
 * three pauseDialog children set Time.timeScale and AudioListener.pause and start the coroutines
 * that resume, restart or leave the level.
 */
using UnityEngine;
using System.Collections;

    public class touchrace : MonoBehaviour
    {
    GameObject chance;
public	GameObject Loading;
public	GameObject steeering;

    public  Camera Camra;
    private RaycastHit hit;
    private Ray myRay;
    static bool addFlag = true;
    void Awake() 
	{
		// Awake runs before Start, so the interstitial starts loading as soon as the scene opens
		// and is ready to be shown by restartLevel.
		AdmobAd.Instance().LoadInterstitialAd(true); 
    }
    public Touch touch;

    public TextMesh _CountDown;
    public AudioClip adioCountDown;
    public Transform pauseDialog;
    public Transform pausebutton;
    public Transform pauseBackGround;
    private int myTouchCount = 0;
    public Transform perfectSwitch;
    public Transform goodSwitch;
    public Transform poorSwitch;

	public Transform head;
	private int _count = 3;
	public AudioClip adio;
   
    void Start()
    {
		GoogleAnalytics.instance.LogScreen(Application.loadedLevelName);
        chance = GameObject.FindGameObjectWithTag("Chance");
		steeering = GameObject.Find("steering");
        // race is 0 here, so the car has no drive input until tickCountDown sets race to 1.
        PlayerPrefs.SetInt("race", 0);
		PlayerPrefs.SetInt("Gear", 0);
		PlayerPrefs.SetInt("WrongGearDecreaseSpeed",0);
		PlayerPrefs.SetInt("wheeling", 0);
		// The first tick comes one second after Start, then one per second.
		InvokeRepeating("tickCountDown", 1f, 1f);
    }
    /// <summary>
    /// Worked through from _count = 3: tick 1 shows 2, tick 2 shows 1, tick 3 shows GO!, and tick 4
    /// (-1) enables the race, so driving starts about four seconds after Start.
    /// </summary>
    private void tickCountDown()
    {
        _count--;
        if (_count > 0)
        {
            _CountDown.text = _count.ToString();
        }
        else if (_count == 0)
        {
            _CountDown.text = "GO!";
            
        }
        else if(_count<0)
        {
            PlayerPrefs.SetInt("race", 1);
            _CountDown.gameObject.SetActive(false);
            // CancelInvoke with no argument stops every pending Invoke on this behaviour, which
            // here ends the countdown repeat.
            CancelInvoke();
        }
    }

    void Update()
    {

        // Every touch is handled on its own, so one finger can hold a pedal while another presses
        // the Gear or pause button.
        for (int i = 0; i < Input.touchCount; i++)
        {
         touch = Input.GetTouch(i);
		myRay = Camra.ScreenPointToRay(touch.position);
		
                if (Physics.Raycast(myRay, out hit))
                {
						if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
						if(	hit.collider.name == "cami")
						{
							// Pressing cami writes 0 and releasing it writes 1.
							PlayerPrefs.SetInt("camChange", 0);
						}
						
						if(hit.collider.name == "noC"){
							Time.timeScale = 1;
							PlayerPrefs.SetString("GameOver","Crashed");
							// Application.LoadLevel switches scenes at the end of the frame, so
							// the line after it still runs.
							Application.LoadLevel("Game Over");
							chance.gameObject.SetActive(false);
						}
						if(hit.collider.name == "yesC"){
							Time.timeScale =1;
							chance.gameObject.SetActive(false);
						UnityAdsHelper.ShowAd();
						}
						if (	hit.collider.tag=="race")
						{
							// Forward is 1 and reverse is -1; the Stationary branch writes the
							// same values again while the finger is held, and releasing writes 0.
							PlayerPrefs.SetFloat("race", 1);
						}
						 if (	hit.collider.name=="reverse")
						  {
						     PlayerPrefs.SetFloat("race", -1);
						  }
						
						if (	hit.collider.name=="Gear")
						{
						    PlayerPrefs.SetInt("wheeling", 1);
							                    // An alpha of 0.3 dims a pressed sprite; the release
							                    // branch puts the alpha back to 1.
							                    hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,0.3f);
							audio.PlayOneShot(adio);
						}
						
						// Pressing pause only opens the dialog and hides the steering object; time
						// and audio are paused on release.
						if (hit.collider.transform == pausebutton)
						{
							if(Application.loadedLevelName=="Level1" || Application.loadedLevelName=="Level2")
							{
								
							}
							else
							if(addFlag)
							{
								addFlag=false;
							}
							else
							{
								addFlag=true;
							}
							
							
							pauseDialog.gameObject.SetActive(true);
							steeering.gameObject.GetComponent<Rotation>().transform.gameObject.SetActive(false);
						}
						// The dialog's children 0, 1 and 2 are the resume, restart and
						// vehicle-selection buttons, as the release branch shows.
						if (hit.collider.transform == pauseDialog.GetChild(0))
						{
							hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,0.3f);
						}
						if (hit.collider.transform == pauseDialog.GetChild(1))
						{
							hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,0.3f);
						}
						if (hit.collider.transform == pauseDialog.GetChild(2))
						{
							hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,0.3f);
						}
                    }
						if (Input.GetTouch(i).phase == TouchPhase.Stationary)
                    {
							if (	hit.collider.name=="Gear")
							{
								PlayerPrefs.SetInt("wheeling", 1);
							                   hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,0.3f);
							}
							if (	hit.collider.tag=="race")
							{
								PlayerPrefs.SetFloat("race", 1);
							}
							 if (	hit.collider.name=="reverse")
							 {
							    PlayerPrefs.SetFloat("race", -1);
							 }
   	            }
					if ((Input.GetTouch(i).phase == TouchPhase.Ended) || (Input.GetTouch(i).phase == TouchPhase.Canceled ))
                    {
						if (	hit.collider.name=="cami")
						{
							PlayerPrefs.SetInt("camChange", 1);
						}
                        if (	hit.collider.tag=="race")
						{
							PlayerPrefs.SetFloat("race", 0);
							hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,1f);
						}
						
						if (	hit.collider.name=="Gear")
						{
						    PlayerPrefs.SetInt("wheeling", 0);
							                    hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,1f);
							// Releasing Gear also clears zoom and Gear, not just wheeling.
							PlayerPrefs.SetFloat("zoom", 0);
							PlayerPrefs.SetInt("Gear", 0);
						}
						
						if (	hit.collider.name=="reverse")
						  {
						    PlayerPrefs.SetFloat("race", 0);
							hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,1f);
						  }
						   if(hit.collider.gameObject==head.GetChild(0).gameObject)
			{
					head.animation.Play("headerAni");
			}
				 if(hit.collider.tag=="hs")
			{
					head.animation.Play("headerAni 1");
			}
						
						if (hit.collider.transform == pausebutton)
						{
							// A timeScale of 0 freezes physics and scaled time, and
							// AudioListener.pause silences all audio until a dialog button is
							// released.
							Time.timeScale=0;
							AudioListener.pause=true;
							pauseDialog.gameObject.SetActive(true);
							pauseBackGround.gameObject.SetActive(true);
						}
						if (hit.collider.transform == pauseDialog.GetChild(0))
						{
							// timeScale goes back to 1 before the coroutine starts, because
							// WaitForSeconds uses scaled time and would never finish at 0.
							Time.timeScale=1;
							pauseDialog.animation.Play();
							StartCoroutine("resumeGame");
						hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,1f);
						}
						if (hit.collider.transform == pauseDialog.GetChild(1))
						{
							Time.timeScale=1;
							Loading.gameObject.SetActive(true);
							pauseDialog.animation.Play();
						hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,1f);
						// Loading is shown first, and restartLevel waits two seconds before
						// reloading.
						StartCoroutine("restartLevel");
						}
						if (hit.collider.transform == pauseDialog.GetChild(2))
						{
							pauseDialog.animation.Play();
							Time.timeScale=1;
							StartCoroutine("loadVehicleSelection");
							hit.collider.transform.GetComponent<SpriteRenderer>().color =new Color(1f,1f,1f,1f);
						}
						
						}
                }//end puase button
        }

 
    }
	 /// <summary>
	 /// After one second, this undoes the pause: audio plays again, the dialog and background are
	 /// hidden, and the steering object hidden on the pause press is enabled again.
	 /// </summary>
	 IEnumerator resumeGame() {
            yield return new WaitForSeconds(1.0f);
				AudioListener.pause=false;
							pauseDialog.gameObject.SetActive(false);
							steeering.gameObject.GetComponent<Rotation>().transform.gameObject.SetActive(true);
							pauseBackGround.gameObject.SetActive(false);
			 StopCoroutine ("waitt_RE");
			
        }
		 IEnumerator waitASecond() {
            yield return new WaitForSeconds(1.0f);
				
			 StopCoroutine("waitASecond");
			
        }
		/// <summary>
		/// Unpauses audio before leaving, since AudioListener.pause would otherwise stay true in
		/// the next scene.
		/// </summary>
		IEnumerator loadVehicleSelection() {
            yield return new WaitForSeconds(1.0f);
			AudioListener.pause=false;
			Application.LoadLevel("Vehicle Selection");
			
        }
		/// <summary>
		/// Restart waits 2 s, shows the interstitial, unpauses audio, then reloads the current level.
		/// </summary>
		IEnumerator restartLevel() {
            // This wait runs on scaled time, which works only because timeScale was set back to 1
            // before the coroutine started.
            yield return new WaitForSeconds(2.0f);
			AdmobAd.Instance().ShowInterstitialAd(); 
		AudioListener.pause=false;
		// Reloads the current scene by its index; the ad load on the next line still runs, since
		// the scene changes after the frame.
		Application.LoadLevel(Application.loadedLevel);
		AdsHandler.Instance.LoadAd();
			
        }
    }
