/*
 * Restarts every listed position tween from its start and plays it forward each time this object
 * is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITweenPosReset : MonoBehaviour
{
    public List<TweenPosition> m_posTweens = new List<TweenPosition>();

    public void OnEnable()
    {
        if ( m_posTweens != null )
        {
            foreach ( var pos in m_posTweens )
            {
                pos.Reset();
                pos.PlayForward();
            }
        }
    }
}
