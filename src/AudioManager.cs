using UnityEngine;

/// <summary>
/// 音效管理: the button, unlock and start sounds through the ManagerClass object's AudioSource,
/// and the phone's vibration while it is switched on.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager _instance;

    public AudioClip buttonAudio;
    public AudioClip unlockAudio;
    public AudioClip teatAudio;
    private AudioSource audioSource;

    private void Awake()
    {
        _instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void ButtonAudio_Play()
    {
        audioSource.PlayOneShot(buttonAudio);
    }

    public void UnlockAudio_Play()
    {
        audioSource.PlayOneShot(unlockAudio);
    }

    public void TeatAudio_Play()
    {
        audioSource.PlayOneShot(teatAudio);
    }

    public void GameShake()
    {
        if (AllManager.isPlayShake)
        {
            Handheld.Vibrate();
        }
    }
}
