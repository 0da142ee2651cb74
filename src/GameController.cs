/*
 * Sets up and scores a level from the saved LevelNumber and PlayerIndex. Start points the RCC
 * camera at the chosen bus, hides all level objects, and shows this level's students. It also
 * starts the countdown from mytime and types the level hint. Update ends the level: BsController's
 * busReach leads to LavelUpCor, and the timer reaching zero leads to LavelFaildCor.
 * convertToHHMMSS both formats the clock and advances it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameController : MonoBehaviour 
{
	public GameObject[] _Levels;
	public GameObject [] _Civillians;
	public GameObject [] _Child_Celebrating;
    public GameObject[] _Students;

    private door _doorController;
    private BsController[] _Bus;


    private BusSelection selection;

    public bool ChrecterSit;

	private int sitCivillianIndex;
	public Text [] AlignText;

	private string Message;

	public Canvas LevelUpCanvas;
	public Canvas LevelFailCanvas;

	public int [] mytime;
	public Text timeText;
    public float interval;
    public float sec;


    public int indexLevel;


    public int playerindex;

    public int lavelScore;
    public int totalScore;

    public Text scoreMenu;
    public Text lavelUpScore;
    public Text levelFailScore;

    public bool busReach;

    public bool levelUp;
    public bool levelfail;

	public GameObject HintWindow;
	public GameObject TimeHint;

    public RCC_Camera rcc_cam;

    
    void Awake()
    {
        playerindex = PlayerPrefs.GetInt("PlayerIndex");
    }
    void Start()
	{
        _doorController = FindObjectOfType(typeof(door)) as door;
        _Bus = FindObjectsOfType(typeof(BsController)) as BsController[];
        selection = FindObjectOfType(typeof(BusSelection)) as BusSelection;
        // The camera follows the bus at PlayerIndex, the same one BusSelection leaves active.
        rcc_cam.playerCar = selection.Bus[playerindex].transform;

        indexLevel = PlayerPrefs.GetInt ("LevelNumber");




        for (int i = 0; i < _Levels.Length; i++) 
		{
			_Levels [i].SetActive (false);
		}

		for (int j = 0; j < AlignText.Length; j++) 
		{
			AlignText [j].enabled = false;
		}

        _Students[indexLevel - 1].SetActive(true);

        // Every pass activates the same entry, indexLevel - 1.
        for (int k = 0; k < _Child_Celebrating.Length; k++)
        {
            _Child_Celebrating [indexLevel - 1].SetActive(true);
        }


        // The countdown starts from this level's entry, in seconds.
        interval = mytime[indexLevel - 1];


        LevelUpCanvas.gameObject.SetActive (false);
		LevelFailCanvas.gameObject.SetActive (false);
		HintWindow.SetActive (true);
		// The hint text comes from entry indexLevel - 1 but is typed into entry indexLevel, so
		// AlignText needs more entries than the level number.
		AlignText [indexLevel].enabled = true;
		Message = AlignText [indexLevel - 1].text;
		AlignText [indexLevel].text = string.Empty;

		StartCoroutine (Wait_Hint ());

		StartCoroutine (Wait_Hint_Remove ());

		totalScore = PlayerPrefs.GetInt ("TotalScore");

		scoreMenu.text = totalScore.ToString ();

		// Fixed reward per level; LavelUpCor saves this plus a further 230.
		lavelScore = 780;

		TimeHint.SetActive (false);

		// On odd levels, the time hint appears at ten seconds and stays for three.
		if(indexLevel %2!=0)
		StartCoroutine (Wait_TimeHint_Remove ());
    }

    void Update()
    {
		if (busReach) 
		{
            // BsController sets busReach and it stays set, so a new LavelUpCor starts each frame
            // afterwards.
            StartCoroutine (LavelUpCor ());
		}

		// Only convertToHHMMSS makes interval negative. Clamping it to 0 fails the 0 check below,
		// so the clock stops and this branch fires once. For example, 0.01 minus a 0.02 frame
		// gives -0.01, then 0 and one fail.
		if (interval < 0)
        {
			interval =0;
		
            StartCoroutine(LavelFaildCor());

        }

		if (interval >0 && !levelUp && !levelfail) 
		{
			// Formatting also counts the clock down, so time stops once the level is won or lost.
			timeText.text = convertToHHMMSS (interval);
		}
		
		if (ChrecterSit) 
		{
			ChrecterSit = false;
		}
	}

    void OnTriggerEnter(Collider col)
    {
        if (_Civillians[2].tag == "InTarget")
        {
            _doorController.closeDoor = true;
        }
    }

    /// <summary>
    /// Subtracts the frame time from interval, then formats the value passed in, taken before the
    /// subtraction. For example, 125.7 gives 5 seconds, 2 minutes and 0 hours, so no hours part,
    /// producing "02:05".
    /// </summary>
    public string convertToHHMMSS(float seconds)
    {
		interval -= Time.deltaTime;
		sec = Mathf.FloorToInt (interval);
        float inSeconds = seconds  % 60;
        float inMinuts = Mathf.Floor((seconds % 3600) / 60);
        float inHours = Mathf.Floor(seconds / 3600);

        string hours = inHours == 0 ? string.Empty : doubleDigitFormat((uint)inHours) + ":";
        string minuts = inMinuts > 0 ?  doubleDigitFormat((uint)inMinuts) : "00";
        string secondss =inSeconds > 0 ? ":" + doubleDigitFormat((uint)inSeconds) : ":00";
        return hours + minuts + secondss;
    }

    /// <summary>
    /// Pads values 0 to 9 with a leading zero. Larger values are printed as they are.
    /// </summary>
    private string doubleDigitFormat(uint value)
    {
        if (value > 9) { return value.ToString(); }

        return "0" + value.ToString();
    }

    IEnumerator LavelUpCor()
    {
		levelUp = true;
		// Five seconds after arrival, each bus's front camera starts circling. Half a second later
		// the level-up panel appears, and time nearly freezes half a second after that.
		yield return new WaitForSeconds (5);

		foreach (BsController bu in _Bus) 
		{
			bu.frontCam.GetComponent<CameraRotate>().enabled =true;

		}

        yield return new WaitForSeconds(0.5f);
        LevelUpCanvas.gameObject.SetActive(true);
		lavelUpScore.text = (totalScore+lavelScore).ToString();
		PlayerPrefs.SetInt ("TotalScore",totalScore+lavelScore+230);
		yield return new WaitForSeconds(0.5f);
		Time.timeScale = 0.0001f;

    }

    IEnumerator LavelFaildCor()
    {
		levelfail = true;
		yield return new WaitForSeconds(1);
        LevelFailCanvas.gameObject.SetActive(true);
		levelFailScore.text = totalScore.ToString();
        yield return new WaitForSeconds(1.5f);
    }

    IEnumerator Wait_Hint()
	{
		
		// Each letter waits one frame and then 0.001 s, so typing takes about two frames per
		// character.
		foreach (char letter in Message.ToCharArray ()) 
		{
			AlignText [indexLevel].text += letter;
			yield return 0;
			yield return new WaitForSeconds (0.001f);

		}

	}

	IEnumerator Wait_Hint_Remove()
	{
		yield return new WaitForSeconds (7);
		HintWindow.SetActive (false);


	}

	public void Pause()
	{
		HintWindow.SetActive (false);

		Time.timeScale = 0.0001f;
	}

	IEnumerator Wait_TimeHint_Remove()
	{
		yield return new WaitForSeconds (10);
		TimeHint.SetActive (true);
		yield return new WaitForSeconds (3);
		TimeHint.SetActive (false);


	}

   



}
