/*
 * Plays the clips on the attached Animation component in turn, driven by a countdown in
 * LateUpdate. Start collects every clip once. When the countdown reaches zero, Play starts the
 * current clip and sets the countdown to that clip's length. It then randomly advances the index,
 * so the next clip starts when the current one finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Basketball_Hoop : MonoBehaviour
{
    int m_idx;

    IList<AnimationClip> m_allClips = new List<AnimationClip>();

    /// <summary>
    /// Delay before the first clip. After that it holds the time left in the clip that is playing.
    /// </summary>
    float m_timer = 0.25f;



	// Use this for initialization
	void Start ()
    {
        foreach(AnimationState state in gameObject.GetComponent<Animation>())
        {
            m_allClips.Add( state.clip );
        }
	}
	
	// Update is called once per frame
	void LateUpdate ()
    {
        if(m_timer > 0.0f)
        {
            m_timer -= Time.deltaTime;
            if(m_timer <= 0.0f)
            {
                Play();
            }
        }
	}

    void Play()
    {
        PlayClip(m_allClips[m_idx]);
        m_timer = m_allClips[m_idx].length;

        // Even odds of advancing. A roll of 73 keeps m_idx, so the same clip replays; a roll of 12
        // advances it, wrapping from the last clip back to 0.
        float roll = Random.Range(0.0f,100.0f);

        if(roll < 50.0f)
        {
            m_idx++;

            if(m_idx > m_allClips.Count -1)
            {
                m_idx = 0;
            }
        }
        
    }

    void PlayClip(AnimationClip InClip)
    {
        GetComponent<Animation>().clip = InClip;
        GetComponent<Animation>().Play();
    }
}
