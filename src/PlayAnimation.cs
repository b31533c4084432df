/*
 * Plays a named clip from its start and, once the Animation stops playing, sends the configured
 * message to the receiver object.
 */
using UnityEngine;
using System.Collections;

public class PlayAnimation : MonoBehaviour {
    public Animation ani;
    public string clipName;

    public GameObject receiver;
    public string message;
    public bool playOnEnable;

    void OnEnable() {
        if (playOnEnable) {
            Play();
        }
    }

    public void Play() {
        if (ani.isPlaying) {
            ani.Stop();
        }
        ani[clipName].time = 0;
        ani.Play(clipName);
        // Stopping earlier checks means a restarted clip sends a single message, when the latest
        // play ends.
        StopAllCoroutines();
        StartCoroutine(Check());
    }

    IEnumerator Check() {
        while (ani.isPlaying) {
            yield return 0;
        }
        receiver.SendMessage(message, SendMessageOptions.DontRequireReceiver);
    }
}
