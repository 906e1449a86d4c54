using UnityEngine;

/// <summary>
/// The scene's music and sound effects; effects play only while sound is on.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static SoundController instance;
    public AudioSource musicSource;
    public AudioSource effectsSource;
    public AudioClip buttonClick, gameComplete, checkPoint, thanksSolider, policaMan, sniperShoot;

    void Awake()
    {
        instance = this;
        Singleton<GameController>.Instance.soundController = this;
    }

    public void PlayInGameMusic()
    {
        musicSource.Play();
    }

    void PlayEffect(AudioClip clip)
    {
        if (Constants.isSoundOn())
        {
            effectsSource.PlayOneShot(clip);
        }
    }

    public void PlayButtonClick() { PlayEffect(buttonClick); }
    public void PlayGameCompleteSound() { PlayEffect(gameComplete); }
    public void PlayCheckPointSound() { PlayEffect(checkPoint); }
    public void PlayThanksSoliderSound() { PlayEffect(thanksSolider); }
    public void PlayPolicaManSound() { PlayEffect(policaMan); }
    public void PlaySniperShootSound() { PlayEffect(sniperShoot); }
}
