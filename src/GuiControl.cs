/*
 * Handles the in-game buttons. Start asks SampleAd for an interstitial and caches every bus active
 * at that moment. Pause shows the pause window, disables each cached bus's RCC_CarControllerV3,
 * and drops time to near zero. Resume reverses both. The other handlers play the button sound and
 * load the menu or level selection, reload the scene, or close hint windows.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuiControl : MonoBehaviour
{
    public AudioClip btn_Sound;
    public GameObject pausWindow;
    public GameObject hintWindow;
    public GameObject TimeHint;
    public SampleAd AdsObj;
    private BsController[] Bus;

    void Start()
    {
        AdsObj = FindObjectOfType(typeof(SampleAd)) as SampleAd;
        AdsObj.chartboostAdsInter();
        // Only buses active when this runs are cached, since FindObjectsOfType skips inactive
        // objects.
        Bus = FindObjectsOfType(typeof(BsController)) as BsController[];
    }
    void Update()
    {
       
    }

    public void MainMenu()
    {
        PlaySound();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
    }

    public void Restart()
    {
        AdsObj.unityAdsWithAdmob();
        PlaySound();
        Application.LoadLevel(Application.loadedLevel);
        // Time.timeScale is global and survives scene loads, so resetting it lets the reloaded
        // scene run after a pause or a win.
        Time.timeScale = 1.0f;

    }

    public void HomeButton()
    {
        PlaySound();
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenu");
    }

    public void Rate()
    {
        PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.privatro.spider.bus.driver");

    }

    public void PlaySound()
    {
        AudioSource.PlayClipAtPoint(btn_Sound, this.transform.position);
    }


    public void lavelSlection()
    {
        AdsObj.unityAdsWithAdmob();
        // Reports 3 to LavelManager before leaving for level selection.
        LavelManager.ins.LevelCompleted(3);
		UnityEngine.SceneManagement.SceneManager.LoadScene ("LevelSelection");
    }

    public void Pause()
    {
        PlaySound();
        pausWindow.SetActive(true);
        foreach (BsController bus in Bus)
        {
            bus.GetComponent <RCC_CarControllerV3>().enabled = false;
        }
        // Car control is disabled as well as time being slowed, so input cannot move the bus while
        // paused.
        Time.timeScale = 0.00001f;
    }

    public void Resume()
    {
        Time.timeScale = 1;
        pausWindow.SetActive(false);
        foreach (BsController bus in Bus)
        {
            bus.GetComponent<RCC_CarControllerV3>().enabled = true;
        }
    }

    public void HintWindow_remove()
    {
        PlaySound();
        hintWindow.SetActive(false);
    }

    public void TimeHintWindow_remove()
    {
		TimeHint.SetActive (false);
    }

}
