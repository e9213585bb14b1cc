using UnityEngine;

/// <summary>
/// The click sound that buttons hook into their onClick.
/// </summary>
public class ButtonSounds : MonoBehaviour
{
    [SerializeField]
    AudioSource audioSource;

    public void Play()
    {
        audioSource.Play();
    }
}
