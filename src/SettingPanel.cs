/*
 * Settings panel that shows and edits the static audio and vibration flags in AllManager. Start
 * reads both flags into the two toggles and recolors their images. The toggle callbacks write the
 * flags back, start or pause the background source, enable or disable the listener, and persist
 * the result through StartUI._instance.SaveJson. Closing turns StartUI's gold and lightning
 * effects back on before hiding the panel. Quitting goes through the Android activity reached via
 * UnityPlayer.currentActivity, and first calls ShowGG with "1" when adNum is 1, 2 or 3.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 设置面板功能脚本
/// </summary>
public class SettingPanel : MonoBehaviour {

    /// <summary>
    /// Its state is shown by recoloring two images, the Background child and Background/Checkmark,
    /// so both paths must exist under this toggle.
    /// </summary>
    public Toggle audioToggle;
    public Toggle shakeToggle;
    /// <summary>
    /// Background source that the audio toggle plays or pauses.
    /// </summary>
    public AudioSource audioSource;
    /// <summary>
    /// Disabled when audio is off; a disabled listener means nothing in the scene is heard.
    /// </summary>
    public AudioListener audioListener;


    // Use this for initialization
    void Start () {
        // Checked look: the Background image goes transparent (alpha 0) and the Checkmark goes
        // opaque. Unchecked is the reverse, and the callbacks below repeat the same coloring.
        if (AllManager.isPlayAudio)
        {
            audioToggle.isOn = true;
            audioToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            audioToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            audioToggle.isOn = false;
            audioToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            audioToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        // Same coloring scheme for the vibration toggle, driven by isPlayShake.
        if (AllManager.isPlayShake)
        {
            shakeToggle.isOn = true;
            shakeToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            shakeToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            shakeToggle.isOn = false;
            shakeToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            shakeToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }

    }
	

    /// <summary>
    /// 设置面板关闭按钮
    /// </summary>
    public void OnCloseButton()
    {
        // Turns StartUI's gold and lightning effects back on before the panel hides itself.
        StartUI._instance.goldEffect.gameObject.SetActive(true);
        StartUI._instance.lightningEffect.gameObject.SetActive(true);
        AudioManager._instance.ButtonAudio_Play();
        this.gameObject.SetActive(false);
    }



    /// <summary>
    /// 退出游戏
    /// </summary>
    public void OnQuitGame()
    {
        AudioManager._instance.ButtonAudio_Play();
        print("退出游戏弹出");
        // For adNum 1, 2 or 3, ShowGG is called with "1" before the quit call; any other value
        // goes straight to quitting.
        if (AllManager.adNum == 1 || AllManager.adNum == 2 || AllManager.adNum == 3)
        {
            // The using blocks dispose the AndroidJavaClass and AndroidJavaObject wrappers, which
            // releases their Java references.
            using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    activity.Call("ShowGG", "1");
                }
            }
        }
        // Quitting is handed to the activity's Java_QuitGame method instead of Application.Quit.
        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                activity.Call("Java_QuitGame");
            }
        }
    }

    /// <summary>
    /// 声音开关
    /// </summary>
    /// <param name="ison"></param>
    public void OnAudioTogger(bool ison)
    {
        // When turning on, the listener is enabled before the click sound plays. When turning off,
        // no click sound is played at all.
        if (ison)
        {
            audioListener.enabled = true;
            AllManager.isPlayAudio = true;
            audioSource.Play();
            AudioManager._instance.ButtonAudio_Play();
            audioToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            audioToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            audioListener.enabled = false;
            AllManager.isPlayAudio = false;
            audioSource.Pause();
            audioToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            audioToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        // Runs after either branch, so the new audio flag is saved whichever way the toggle went.
        StartUI._instance.SaveJson();
    }
    /// <summary>
    /// 震动开关
    /// </summary>
    /// <param name="ison"></param>
    public void OnShakeTogger(bool ison)
    {
        // Turning vibration on calls GameShake once as soon as the flag is set. Turning it off
        // plays no click sound.
        if (ison)
        {
            AudioManager._instance.ButtonAudio_Play();
            AllManager.isPlayShake = true;
            AudioManager._instance.GameShake();
            shakeToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 0);
            shakeToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }
        else
        {
            AllManager.isPlayShake = false;
            shakeToggle.transform.Find("Background").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            shakeToggle.transform.Find("Background").Find("Checkmark").GetComponent<Image>().color = new Color(1, 1, 1, 0);
        }
        // Saves the vibration flag after either branch.
        StartUI._instance.SaveJson();
    }
}
