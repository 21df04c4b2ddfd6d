/*
 * Plays UI sound effects and controls background music through a static Instance set in Awake.
 * Each effect is a pooled copy of prefab from the SpawnPool on the same GameObject. Copies are
 * renamed to the prefab's name so the effect volume methods can find them among this object's
 * children, while BGM is a separate source switched by activation or volume.
 */
using PathologicalGames;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource prefab;

    public AudioSource BGM;

    public static AudioManager Instance { get; set; }

    private SpawnPool pool;

    public AudioClip showUI;
    public AudioClip hideUI;

    /// <summary>
    /// True while StopBG has deactivated BGM's GameObject; it starts false, so PlayBG does nothing
    /// until StopBG has run.
    /// </summary>
    private bool isStopBG;

    private void Awake()
    {
        Instance = this;
        pool = GetComponent<SpawnPool>();
    }

    public void PlayAudio(AudioType  audioType , bool isLoop = false)
    {
        AudioSource audio = pool.Spawn(prefab, transform.position, transform.rotation);
        audio.name = prefab.name;
        audio.gameObject.SetActive(true);

        AudioClip clip = null;
        // Only OpenUI and HideUI map to a clip; any other type plays with a null clip.
        switch (audioType)
        {
            case AudioType.OpenUI:
                clip = showUI;
                break;
            case AudioType.HideUI:
                clip = hideUI;
                break;
        }

        audio.clip = clip;
        audio.loop = isLoop;
        audio.Play();
    }

    public void PlayBG()
    {
        if (isStopBG)
        {
            BGM.gameObject.SetActive(true);
            isStopBG = false;
        }
    }

    public void StopBG()
    {
        if (!isStopBG)
        {
            BGM.gameObject.SetActive(false);
            isStopBG = true;
        }
    }


    public void CloseBGM()
    {
        BGM.volume = 0;
    }

    public void OpenBGM()
    {
        BGM.volume = 1;
    }

    public void CloseMusicEffect()
    {
        // Passing true includes inactive children, so sources the pool has deactivated are changed
        // as well.
        Transform[] children = transform.GetComponentsInChildren<Transform>(true);
        foreach (var child in children)
        {
            if (child.name.Equals(prefab.name) && child.GetComponent<AudioSource>())
                child.GetComponent<AudioSource>().volume = 0;
        }
    }

    public void OpenMusicEffect()
    {
        Transform[] children = transform.GetComponentsInChildren<Transform>(true);
        foreach (var child in children)
        {
            if (child.name.Equals(prefab.name) && child.GetComponent<AudioSource>())
                child.GetComponent<AudioSource>().volume = 1;
        }
    }
}
