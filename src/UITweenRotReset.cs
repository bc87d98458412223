/*
 * Restarts every listed rotation tween from its start and plays it forward each time this object
 * is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class UITweenRotReset : MonoBehaviour
{
    public List<TweenRotation> m_rotTweens = new List<TweenRotation>();

    public void OnEnable()
    {
        if ( m_rotTweens != null )
        {
            foreach ( var rot in m_rotTweens )
            {
                rot.Reset();
                rot.PlayForward();
            }
        }
    }
}
