using UnityEngine;

/// <summary>
/// Hands off straight to MainScene; the level number is read but not used here.
/// </summary>
public class Loading : MonoBehaviour 
{

	private int levelIndex;

	void Awake ()
	{
		levelIndex = PlayerPrefs.GetInt ("LevelNumber");
	}

	// Use this for initialization
	void Start () 
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainScene");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
