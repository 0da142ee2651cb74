/*
 * Runs the main menu. Start sets the time scale back to 1, because game scenes leave it near zero.
 * It shows the saved TotalScore and brings in the volume, rate and more buttons half a second
 * apart. It also turns off the menu camera's mover after 20 seconds. Every button handler first
 * plays the touch sound, then opens a store page, shows or hides the exit window, quits, or
 * toggles the global volume.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStart : MonoBehaviour
{

    public GameObject ExitWind;

    public GameObject VolumeButton;

    public Sprite VolumeOff;
    public Sprite VolumeOnB;

    public AudioClip Sound_Touch;

    public Text Scoretxt;

    private bool VolumeTrig;

    public Button rate;
    public Button vol;
    public Button mor;

    public Camera cam;

    public SampleAd AdsObj;

    void Start()
    {

        AdsObj = FindObjectOfType(typeof(SampleAd)) as SampleAd;

        mor.gameObject.SetActive(false);
        vol.gameObject.SetActive(false);
        rate.gameObject.SetActive(false);

        StartCoroutine(ButtonDely_Cor());
        StartCoroutine(CamWait_Cor());

        Time.timeScale = 1f;
        VolumeTrig = true;
        ExitWind.SetActive(false);
        int score = PlayerPrefs.GetInt("TotalScore");

        Scoretxt.text = score.ToString();
    }

    public void PlaySound()
    {
        AudioSource.PlayClipAtPoint(Sound_Touch, this.transform.position);
    }

    void Update()
    {
        // GetKeyDown fires once a press, so holding the key opens the exit window once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Exit();
        }
    }

    public void PlayLevel()
    {

        // SampleAd is asked to show an ad before the InAppPurchase scene loads.
        AdsObj.appLovinAd();
        PlaySound();
        SceneManager.LoadScene("InAppPurchase");
    }


    public void Rate()
    {
        PlaySound();

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.privatro.spider.bus.driver");

    }

    public void More()
    {
        PlaySound();

        Application.OpenURL("https://play.google.com/store/apps/developer?id=Rival+Obtevel+-+Hunting+and+Parking+Games");

    }

    public void Exit()
    {
        PlaySound();
        ExitWind.SetActive(true);

    }


    /// <summary>
    /// This opens the exit window, the same as Exit.
    /// </summary>
    public void RateLater()
    {
        PlaySound();
        ExitWind.SetActive(true);


    }

    public void RateNow()
    {
        PlaySound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.privatro.spider.bus.driver");
        ExitWind.SetActive(false);
    }

    public void ExitNow()
    {
        PlaySound();
        Application.Quit();
    }

    public void ExitLater()
    {
        PlaySound();
        ExitWind.SetActive(false);
    }

    public void Volume_Button()
    {
        PlaySound();
        // VolumeTrig starts true, so the first press mutes: volume goes to 0 and the off sprite is
        // shown. A second press restores volume 1.
        VolumeTrig = !VolumeTrig;

        if (VolumeTrig)
        {
            AudioListener.volume = 1;

            VolumeButton.GetComponent<Image>().sprite = VolumeOnB;

        }

        else
        {

            AudioListener.volume = 0;
            VolumeButton.GetComponent<Image>().sprite = VolumeOff;
        }
    }

    IEnumerator ButtonDely_Cor()
    {
        vol.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        rate.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        mor.gameObject.SetActive(true);
    }
    
    IEnumerator CamWait_Cor()
    {
        yield return new WaitForSeconds(20);
        // The menu camera needs a camraMoveForword component, which is disabled after 20 seconds.
        cam.GetComponent<camraMoveForword>().enabled = false;
    }

}
