/*
 * Restarts every listed alpha tween from its start and plays it forward each time this object is
 * enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITweenAlphaReset : MonoBehaviour
{
    public List<TweenAlpha> m_alphaTweens = new List<TweenAlpha>();

    public void OnEnable()
    {
        if ( m_alphaTweens != null )
        {
            foreach ( var alpha in m_alphaTweens )
            {
                alpha.Reset();
                alpha.PlayForward();
            }
        }
    }
}
