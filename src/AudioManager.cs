using UnityEngine;

/// <summary>
/// Game sounds, on the object tagged "GameController".
/// </summary>
public class AudioManager : MonoBehaviour
{
    public AudioClip _sndBonus;

    public void PlaySndBonus()
    {
        GetComponent<AudioSource>().PlayOneShot(_sndBonus);
    }
}
