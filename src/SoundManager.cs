/*
 * Plays background music on one AudioSource and one-shot effects on another, reached through a
 * singleton set in Awake. The music calls do nothing if the requested track is already the current
 * clip. StopBGM clears the clip, so the next music call starts a track again.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager _instance = null;
    public static SoundManager instance { get { return _instance; } }

    public AudioSource BGM;
    public AudioSource effect;

    public AudioClip TitleBGM;
    public AudioClip GameBGM;

    public AudioClip eat_0;
    public AudioClip eat_1;
    public AudioClip coin;

    public AudioClip fail;
    public AudioClip gameOver;

    public AudioClip btnSound;
    public AudioClip select;
    public AudioClip buy;

    void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }

    public void PlayTitle()
    {
        // Comparing the assigned clip lets a repeated call leave the track playing where it is.
        if (BGM.clip == TitleBGM) return;
        BGM.clip = TitleBGM;
        BGM.loop = true;
        BGM.Play();
    }

    public void PlayGame()
    {
        if (BGM.clip == GameBGM) return;
        BGM.clip = GameBGM;
        BGM.loop = true;
        BGM.Play();
    }

    public void StopBGM()
    {
        BGM.clip = null;
        BGM.Stop();
    }

    public void EatSound()
    {
        // The int overload excludes 2, so each eat clip plays half the time.
        if (Random.RandomRange(0, 2) == 1)
        {
            effect.PlayOneShot(eat_0);
        }
        else
        {
            effect.PlayOneShot(eat_1);
        }
    }

    public void CoinSound()
    {
        // PlayOneShot lets effects overlap on the same source without cutting one another off.
        effect.PlayOneShot(coin);
    }

    public void FailSound()
    {
        effect.PlayOneShot(fail);
    }


    public void GameOverSound()
    {
        effect.PlayOneShot(gameOver);
    }


    public void BtnSound()
    {
        effect.PlayOneShot(btnSound);
    }

    public void SelectSound()
    {
        effect.PlayOneShot(select);
    }

    public void BuySound()
    {
        effect.PlayOneShot(buy);
    }
}
