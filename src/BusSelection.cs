/*
 * Hides every bus, then shows only the one saved as PlayerIndex, which must be a valid index into
 * Bus.
 */
using UnityEngine;

public class BusSelection : MonoBehaviour 
{
	public GameObject[] Bus;

	public Transform [] StudentTargets;

	void Start () 
	{
		for (int i = 0; i < Bus.Length; i++) 
		{
			Bus [i].SetActive (false);
		}

		int j = PlayerPrefs.GetInt ("PlayerIndex");

		Bus [j].SetActive (true);


	}

	void Update () 
	{
	
	}
}
