using UnityEngine;

public class LavelManager : MonoBehaviour 
{

	public static LavelManager ins;

	public int IndexLevel;

	void Awake ()
	{
		ins = this;
		// Awake resets CurrentLevel to 1 every time this loads, so Start always reads 1.
		PlayerPrefs.SetInt ("CurrentLevel", 1);
	}

	// Use this for initialization
	void Start () 
	{
		IndexLevel = PlayerPrefs.GetInt ("CurrentLevel");
	}
	
	public void LevelCompleted (int level)
	{
		IndexLevel = level;
		PlayerPrefs.SetInt ("CurrentLevel", level);
	}

	// Update is called once per frame
	void Update () 
	{
		
	}
}
