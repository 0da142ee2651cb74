/*
 * Runs the player's bus for one level. Start places the bus at the level's spawn point and takes
 * the number of pickup stops, then finds the door, GameController, drop controller and LookAt.
 * While the bus sits in a "parking" trigger, a bar fills until the stop completes. A completed
 * stop opens the door, reveals the next students, and freezes the bus under the front camera. When
 * a student reaches a seat and sets CivilianSit, Update closes the door and frees the bus again.
 * The "School" trigger ends the route, and each wall hit costs score and health.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class BsController : MonoBehaviour
{
    public static BsController instance { get; set; }

    public Camera rccCam;
    public Camera frontCam;

    private door _doorcontroller;
	public CevillionControl[] _civilControll;
	private targetReached _target;
	private DropChrecterController _dropChrecters;

    private GameController _controller;

    private LookAt _look;

    /// <summary>
    /// Both arrays are indexed by indexLevel - 1, so each needs one entry per level.
    /// </summary>
    public GameObject[] _busPos;
    public int[] _HomeToVisit;

   /// <summary>
   /// Counts the pickup stops still to do. LookAt switches to the drop parking once this reaches 0.
   /// </summary>
   public int counter;
	/// <summary>
	/// Starts at the level number and rises by one per stop. Here temp - 2 picks the student group,
	/// and LookAt aims at _PickParkings[temp - 1].
	/// </summary>
	public int temp;
	/// <summary>
	/// Holds the index of the next pickup parking to reveal. It starts at the level number, so on
	/// level 1 the first completed stop reveals _PickParkings[1].
	/// </summary>
	public int temp2;

    public GameObject outerTarget;

  
    public int indexLevel;

    public Canvas colusionScore;
    public Image hBar;
    public Image pbas;
    public Image pbar;
    public Canvas LevelFailCanvas;

    public bool CivilianSit;

    public bool isReached;
    public bool busIsReached;

    /// <summary>
    /// Every bus reads the level, so whichever one BusSelection shows can start.
    /// </summary>
    void Awake() 
	{
        if (instance == null) { instance = this; }

        indexLevel = PlayerPrefs.GetInt ("LevelNumber");
	}

    /// <summary>
    /// BusSelection shows the chosen bus last, so it is the instance that LookAt follows.
    /// </summary>
    void OnEnable()
    {
        instance = this;
    }

	void Start ()
	{
		// LevelNumber must be 1 or more. PlayerPrefs.GetInt returns 0 for a missing key, which
		// would give index -1.
		gameObject.transform.position = _busPos [indexLevel - 1].transform.position;
		gameObject.transform.rotation = _busPos [indexLevel - 1].transform.rotation;
		counter = _HomeToVisit [indexLevel - 1];
		temp = indexLevel;
		temp2 = indexLevel;
        frontCam.enabled = false;
        colusionScore.gameObject.SetActive(false);
        // hBar is the bus's health. Each wall hit takes 0.05, and Update fails the level below
        // 0.6, which takes about eight or nine hits.
        hBar.fillAmount = 1;
        pbar.fillAmount = 0;
        pbas.gameObject.SetActive(false);

        _doorcontroller = FindObjectOfType(typeof(door)) as door;

		_controller = FindObjectOfType(typeof(GameController)) as GameController;

       _target = FindObjectOfType(typeof(targetReached)) as targetReached;

		_dropChrecters = FindObjectOfType(typeof(DropChrecterController)) as DropChrecterController;

        _look = FindObjectOfType(typeof(LookAt)) as LookAt;
    }

   

	void Update()
	{
        // This lookup is repeated every frame because FindObjectsOfType returns only active
        // objects. Students activated at a stop are found here before NextStudents_Cor fires two
        // seconds later.
        _civilControll = FindObjectsOfType(typeof(CevillionControl)) as CevillionControl[];
        // This is a one-frame flag raised by a student reaching its seat, and it is cleared right
        // after use.
        if (CivilianSit)
        {
            door.instance.closeDoor = true;
            rccCam.enabled = true;
            frontCam.enabled = false;
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            CivilianSit = false;
        }
       

        // While health stays low, this branch runs each frame: it re-shows the fail canvas and
        // starts another timeScale_Cor.
        if (hBar.fillAmount < 0.6f)
        {
            _controller.LevelFailCanvas.gameObject.SetActive(true);
            gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            StartCoroutine(timeScale_Cor());
        }
    }


	void OnTriggerStay(Collider col)
	{ 
		if (col.gameObject.tag == "parking") 
        {
            // OnTriggerStay runs every physics step while the bus overlaps the trigger, adding
            // 0.01 each time. About 100 steps fill the bar. fillAmount clamps at 1, so the
            // equality test can hold.
            ParkingBarHandler(true, 0.01f);
            if (pbar.fillAmount == 1 )
            {
                door.instance.openDoor = true;
                // Hiding the trigger ends the overlap, so this block runs once per stop.
                col.gameObject.SetActive(false);
                counter -= 1;
                temp += 1;
                // On level 1, temp is 2 after the first stop and 3 after the second, activating
                // _Students[0] and then _Students[1].
                _controller._Students[temp - 2].SetActive(true);
                StartCoroutine(NextStudents_Cor(2));
                busIsReached = true;
                gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
                rccCam.enabled = false;
                frontCam.enabled = true;
                // The next pickup parking is revealed only when stops remain.
                if (counter != 0)
                {
                    _look._PickParkings[temp2++].gameObject.SetActive(true);
                }
                // The bar resets to empty two seconds later, ready for the next stop.
                StartCoroutine(pBar_Cor());
            }
           
        }
        if (col.gameObject.tag == "School")
        {
            // The drop parking is chosen by level parity, as in LookAt: odd levels use index 0 and
            // even levels index 1.
            GetComponentInChildren<LookAt>()._DropParkings[(indexLevel - 1) % 2].gameObject.SetActive(false);
            _controller.busReach = true;
            isReached = true;
            rccCam.enabled = false;
            frontCam.enabled = true;
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            // Drop-off only starts when this five-second flag and the door's dropNow are both set.
            StartCoroutine(WaitToIdle());
            door.instance.openDoor = true;
        }
	
	}

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Walls")
        {
            StartCoroutine(ScoreCortin());
        
            // Each wall contact also costs 50 points through ScoreCortin.
            hBar.fillAmount -= 0.05f;
        }
     }

    IEnumerator WaitToIdle()
    {
        _dropChrecters.dropCivilias = true;
        yield return new WaitForSeconds(5);
        _dropChrecters.dropCivilias = false;
    }

    IEnumerator ScoreCortin()
    {
        colusionScore.gameObject.SetActive(true);
        _controller.totalScore -= 50;
        yield return new WaitForSeconds(1);
        colusionScore.gameObject.SetActive(false);
    }

    IEnumerator timeScale_Cor()
    {
        yield return new WaitForSeconds(1);
        // WaitForSeconds runs on scaled time, so after this near-zero scale, timed coroutines
        // barely advance.
        Time.timeScale = 0.0001f;
    }

    public void ParkingBarHandler(bool status, float fillAmount)
    {
        pbas.gameObject.SetActive(status);
        pbar.fillAmount = pbar.fillAmount + fillAmount;
        // The bar is shown while filling and hidden again once it is full.
        if (pbar.fillAmount == 1)
        {
            pbas.gameObject.SetActive(!status);
        }
    }

    IEnumerator pBar_Cor()
    {
        yield return new WaitForSeconds(2);
        pbar.fillAmount = 0;
    }

    /// <summary>
    /// After the delay, every student found in the last Update is told to walk to its seat.
    /// </summary>
    IEnumerator NextStudents_Cor(float _time)
    {
        yield return new WaitForSeconds(_time);
        foreach (CevillionControl controll in _civilControll)
        {
            controll.timeToSit = true;
        }
    }
}
