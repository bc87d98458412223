/*
 * Plays a random idle clip on the main menu. Start collects the Animation component's clips. Once
 * m_timer runs out in LateUpdate, Play picks one of the first two clips at even odds and plays it.
 * It then sets the timer to that clip's length, so the next pick comes when the clip ends. At
 * least two clips must be present.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainMenuAnimation : MonoBehaviour
{
    List<AnimationClip> m_allClips = new List<AnimationClip>();

    /// <summary>
    /// Sets the delay before the first clip; after that it holds the time left in the current clip.
    /// </summary>
    public float m_timer = 5.0f;

    // Use this for initialization
    void Start()
    {
        foreach (AnimationState state in gameObject.GetComponent<Animation>())
        {
            m_allClips.Add(state.clip);
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (m_timer > 0.0f)
        {
            m_timer -= Time.deltaTime;
            if (m_timer <= 0.0f)
            {
                Play();
            }
        }
    }

    void Play()
    {
        float roll = Random.Range(0.0f, 100.0f);

        // A roll of 30 plays the clip at index 1; a roll of 70 plays index 0.
        if (roll < 50.0f)
        {
            gameObject.GetComponent<Animation>().clip = m_allClips[1];
            m_timer = m_allClips[1].length;
        }
        else
        {
            gameObject.GetComponent<Animation>().clip = m_allClips[0];
            m_timer = m_allClips[0].length;
        }


        gameObject.GetComponent<Animation>().Play();
    }
}
