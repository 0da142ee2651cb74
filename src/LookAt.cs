/*
 * Turns this object toward the bus's current goal. While pickup stops remain, it faces the pickup
 * parking at the bus's temp - 1. Once the counter reaches zero and the bus has not reached school,
 * it reveals and faces the drop parking chosen by level parity. Start hides every parking except
 * this level's first pickup.
 */
using UnityEngine;

public class LookAt : MonoBehaviour 
{
	private GameController controllr;
    private BsController bus;

	public Transform[] _PickParkings;

    public Transform[] _DropParkings;

	public GameObject[] _Students;

	public int lavelno;

    public bool LookAtNext;
    // Use this for initialization
    void Start () 
	{
		lavelno = PlayerPrefs.GetInt ("LevelNumber");

        controllr = FindObjectOfType(typeof(GameController)) as GameController;
        // This can be a different bus from BsController.instance, which tracks the last bus
        // enabled.
        bus = FindObjectOfType(typeof(BsController)) as BsController;
         
        for (int i = 0; i < _PickParkings.Length; i++) 
		{
			_PickParkings [i].gameObject.SetActive (false);
		}

		_PickParkings [lavelno - 1].gameObject.SetActive (true);

		for (int i = 0; i < _DropParkings.Length; i++) 
		{
			_DropParkings [i].gameObject.SetActive (false);
		}
	}

	void Update()
    {

		// The pickup index comes from temp. On level 1 it aims at parking 0, then at parking 1
		// after the first stop, the parking BsController just revealed.
		if (bus.counter !=0 || BsController.instance.counter != 0) 
		{
			transform.LookAt (_PickParkings [bus.temp -1]);
		}
       
		

		if ((BsController.instance.counter <= 0 && !BsController.instance.isReached) ) 
		{
            // (indexLevel - 1) % 2 gives index 0 on level 3 and index 1 on level 4. The parking is
            // activated every frame until the bus reaches school.
            _DropParkings [(controllr.indexLevel-1) % 2].gameObject.SetActive (true);
            transform.LookAt (_DropParkings [(controllr.indexLevel-1)%2]);
		}

	}
}
