using UnityEngine;

/// <summary>
/// Plays the game's sounds, one AudioSource for each, made in Awake in the order of Sound.
/// </summary>
public class Tank3DSoundManager : MonoBehaviour
{
    public enum Sound
    {
        ShotsFired,
        TankFire,
        HitExplosion,
        enemydown,
        enemyengaged,
        iamhitRobo,
        imhit,
        tankexplosion
    }

    public AudioClip[] clips = new AudioClip[8];
    private AudioSource[] sources;

    void Awake()
    {
        sources = new AudioSource[clips.Length];
        for (int i = 0; i < clips.Length; i++)
        {
            sources[i] = gameObject.AddComponent<AudioSource>();
            sources[i].clip = clips[i];
        }
    }

    public void Play(Sound sound)
    {
        sources[(int)sound].Play();
    }

    public void Stop(Sound sound)
    {
        sources[(int)sound].Stop();
    }
}
