/*
 * Handles passengers leaving the bus at the school. Start hides them all. Once BsController raises
 * dropCivilias and the door also reports dropNow, WaitToDrop shows them. It then sends every
 * object tagged "DropCivilian" walking to the object named DropCivillianTarget.
 */
using UnityEngine;
using System.Collections;

public class DropChrecterController : MonoBehaviour 
{
	UnityEngine.AI.NavMeshAgent agent;

	public GameObject[] dropChrecters;

	public GameObject[] dropTargts;

	public bool dropCivilias;

	public bool changePos;

    private GameController _controller;
	// Use this for initialization
	void Start () 
	{
        _controller = FindObjectOfType(typeof(GameController)) as GameController;

        for (int i = 0; i < dropChrecters.Length; i++)
		{
            dropChrecters[i].SetActive(false);
        }
	}

	// Update is called once per frame
	void Update()
	{
        // Both flags stay set for up to five seconds of WaitToDrop's window, so a new WaitToDrop
        // starts on each frame of that overlap. Each one re-activates the same objects and re-sets
        // the same destination.
        if (dropCivilias && door.instance.dropNow)
        {
            StartCoroutine(WaitToDrop());
         
        }
    }

    IEnumerator WaitToDrop()
    {
        
        // A zero-second wait still defers the rest of the coroutine to a later frame.
        yield return new WaitForSeconds(0);
        if (_controller.indexLevel == 1)
        {
            // Level 1 shows only the first three passengers, so dropChrecters needs at least three
            // entries.
            for (int i = 0; i < 3; i++)
            {
                dropChrecters[i].SetActive(true);


                // The tag search sees only active objects. Each pass therefore also includes the
                // passenger just activated and re-sends all earlier ones.
                GameObject[] civilians = GameObject.FindGameObjectsWithTag("DropCivilian");

                foreach (GameObject go in civilians)
                {
                    go.GetComponent<Animator>().Play("Walk");
                    go.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(GameObject.Find("DropCivillianTarget").transform.position);

                }
            }
        }
        else
        {
            for (int i = 0; i < dropChrecters.Length; i++)
            {
                dropChrecters[i].SetActive(true);


                GameObject[] civilians = GameObject.FindGameObjectsWithTag("DropCivilian");

                foreach (GameObject go in civilians)
                {
                    go.GetComponent<Animator>().Play("Walk");
                    go.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(GameObject.Find("DropCivillianTarget").transform.position);

                }
            }
        }
    }
}
