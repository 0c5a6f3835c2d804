/*
 * Plays a randomly chosen clip, loaded by resource path, on the attached AudioSource.
 */
using UnityEngine;

public class RandomMusic : MonoBehaviour
{
    public string[] ClipResources;
    private int index;
    private AudioSource audioSource;

    public void PlayClip(int _index)
    {
        index = _index;
        audioSource.clip = (AudioClip)Resources.Load(ClipResources[index]);
        audioSource.Play();
    }

    public void Play()
    {
        // Play has to run before PlayClip, because it is what fetches the AudioSource that
        // PlayClip uses.
        audioSource = transform.GetComponent<AudioSource>();
        if (ClipResources.Length > 0)
        {
            PlayClip(Random.Range(0, ClipResources.Length));
        }
    }


}
