/*
 * Keeps a HUD bubble positioned over a world transform. Show activates it, resets hideTimer and
 * registers TTUpdate as a frame callback; Hide removes the callback and deactivates. Each callback
 * maps followTransform plus offset into HUD space through PlatformManager.
 */
using UnityEngine;

public class ThoughtBubbleFollow : MonoBehaviour
{
    public Transform followTransform;
    public Vector3 offset;

    public float hideTimer;
    public float hideTime = 2.0f;

    public void Show()
    {
        gameObject.SetActiveRecursively( true );
        hideTimer = hideTime;
        IntervalControl.registerFrameCallBack( new System.Action<float>( TTUpdate ), 1, true );
    }

    public void Hide()
    {
        // Removal uses a new delegate for the same method on this instance, which compares equal
        // to the one registered in Show.
        IntervalControl.removeFrameCallBack( new System.Action<float>( TTUpdate ) );
        gameObject.SetActiveRecursively( false );
    }

    void TTUpdate( float deltaTime )
    {

        // Skips the frame while the target or either camera is missing, leaving the last position.
        if ( followTransform == null || MonoSingletonNoCreate<HUDCamera>.instance.camera == null || MonoSingletonNoCreate<Camera_Underground>.instance.cam == null )
        {
            return;
        }
        transform.position = MonoSingletonNoCreate<PlatformManager>.instance.WorldToHUDPoint( followTransform.position, offset );
    }
}
