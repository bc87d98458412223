using UnityEngine;

/// <summary>
/// Destroys its game object in release mode once the core scene has finished initialising.
/// </summary>
public class DebugHideInReleaseMode : MonoBehaviour
{
    void Awake()
    {
        StartWhenSceneInitFinished(TTScene.Core);
    }

    public override void DelayedStart()
    {
        //  If the debug manager is telling us to hide the GO
        if (MonoSingletonNoCreate<DebugManager>.instance.releaseMode)
        {
            Destroy(this.gameObject);
        }
    }
}
