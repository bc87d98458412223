/*
 * Shows a second camera's view inside the on-screen rectangle of this object's collider, and lets
 * a drag rotate baseTransform. On enable it registers for HUD touches, hides the HUDHideInViewport
 * layer from the HUD camera and sets cam.pixelRect from the collider's screen bounds. It then
 * applies a reverse-clipping shader and that rectangle to lqClipObjects at Low quality or below,
 * or to clipObjects otherwise. OnDisable reverses each step and zeroes _ClipRect on the shared
 * materials. A release forwards "BunnyTap" to targetPressResponder.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewportCamera : Touchable
{
    public Camera cam;
    public Popup targetPressResponder;
    public Transform baseTransform;

    public List<GameObject> clipObjects = new List<GameObject>();
    public List<GameObject> lqClipObjects = new List<GameObject>();

    /// <summary>
    /// X limits pitch, driven by vertical drag; Y limits yaw, driven by horizontal drag. Values are
    /// in degrees.
    /// </summary>
    public float minClampX;
    public float maxClampX = 20;
    public float minClampY = -60;
    public float maxClampY = 60;

    public float limitedMinClampX;
    public float limitedMaxClampX = 10f;

    public float limitedMinClampY = -20;
    public float limitedMaxClampY = 20;

    public bool limitRotation;

    private float xRot, yRot;

    private Vector2 lastFingerPos = Vector2.zero;

    void OnEnable()
    {
        TouchRegister( "HUD" );

        // The layer index is masked into 0..31 before shifting, so the bit always falls inside the
        // 32-bit mask.
        MonoSingletonNoCreate<HUDCamera>.instance.myCam.cullingMask &= ~( 1 << ( LayerMask.NameToLayer( "HUDHideInViewport" ) & 0x1F ) );
        ResetRotation();

        BoxCollider col = ( BoxCollider )GetComponent<Collider>();
        Vector4 clipBounds = new Vector4( GetComponent<Collider>().bounds.min.x, GetComponent<Collider>().bounds.min.y, GetComponent<Collider>().bounds.max.x, GetComponent<Collider>().bounds.max.y );

        Vector2 minPt = MonoSingletonNoCreate<HUDCamera>.instance.camera.WorldToScreenPoint( new Vector3( clipBounds.x, clipBounds.y, 0f ) );
        Vector2 maxPt = MonoSingletonNoCreate<HUDCamera>.instance.camera.WorldToScreenPoint( new Vector3( clipBounds.z, clipBounds.w, 0f ) );
        clipBounds.x = minPt.x;
        clipBounds.z = maxPt.x;
        clipBounds.y = minPt.y;
        clipBounds.w = maxPt.y;

        // Example: screen corners (100, 50) and (400, 250) give a rect at x 100, y 50, with width
        // 300 and height 200.
        cam.pixelRect = new Rect( clipBounds.x, clipBounds.y, clipBounds.z - clipBounds.x, clipBounds.w - clipBounds.y );
        cam.gameObject.SetActive( true );

        Shader clipOnlyShader = Shader.Find( "FENSANOR Mobile/Transparent/Diffuse (Alpha) (Reverse Clipping)" );
        // OnDisable chooses a list by the same quality test. If the quality level changes while
        // the viewport is enabled, the other list gets reset.
        if ( MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low )
        {
            foreach ( GameObject qualitySpriteClipper in lqClipObjects )
            {
                // The shader is reassigned only when the shared material is not already using the
                // reverse-clipping one.
                if ( qualitySpriteClipper.GetComponent<Renderer>().sharedMaterial.shader != clipOnlyShader )
                {
                    qualitySpriteClipper.GetComponent<Renderer>().material.shader = clipOnlyShader;
                }

                qualitySpriteClipper.GetComponent<Renderer>().material.SetVector( "_ClipRect", clipBounds );
            }
        }
        else
        {
            foreach ( GameObject spriteClipper in clipObjects )
            {
                if ( spriteClipper.GetComponent<Renderer>().sharedMaterial.shader != clipOnlyShader )
                {
                    spriteClipper.GetComponent<Renderer>().material.shader = clipOnlyShader;
                }

                spriteClipper.GetComponent<Renderer>().material.SetVector( "_ClipRect", clipBounds );
            }
        }
    }

    public void ResetRotation()
    {
        xRot = yRot = 0;
        baseTransform.eulerAngles = new Vector3( xRot, yRot, 0 );
    }

    public override bool TouchRelease()
    {
        targetPressResponder.ButtonRelease( "BunnyTap" );
        return true;
    }


    public override void TouchDragStart()
    {
        lastFingerPos = GetTouchPos( false );
    }

    public override void TouchDrag()
    {
        if ( limitRotation )
        {
            // Example: moving the finger from y 100 to y 90 adds 10 to xRot, which the limited
            // range 0..10 then caps.
            xRot = Mathf.Clamp( xRot + lastFingerPos.y - GetTouchPos( false ).y, limitedMinClampX, limitedMaxClampX );
            yRot = Mathf.Clamp( yRot + GetTouchPos( false ).x - lastFingerPos.x, limitedMinClampY, limitedMaxClampY );
        }
        else
        {
            xRot = Mathf.Clamp( xRot + lastFingerPos.y - GetTouchPos( false ).y, minClampX, maxClampX );
            yRot = Mathf.Clamp( yRot + GetTouchPos( false ).x - lastFingerPos.x, minClampY, maxClampY );
        }
        baseTransform.eulerAngles = new Vector3( xRot, yRot, 0 );
        // Storing the position makes each drag event apply only its own movement since the
        // previous one.
        lastFingerPos = GetTouchPos( false );
    }

    public override void TouchDragRelease( Vector2 inPos )
    {
        // do nothing
    }

    void OnDisable()
    {
        TouchUnregister();
        MonoSingletonNoCreate<HUDCamera>.instance.myCam.cullingMask |= ( 1 << ( LayerMask.NameToLayer( "HUDHideInViewport" ) & 0x1F ) );
        // The null checks here and below let objects that were destroyed before this disable be
        // skipped.
        if ( cam != null && cam.gameObject != null )
        {
            cam.gameObject.SetActive( false );
        }
        if ( MonoSingletonNoCreate<PlatformManager>.instance.qualityLevel <= PlatformQualityLevel.Low )
        {
            foreach ( GameObject qualitySpriteClipper in lqClipObjects )
            {
                if ( qualitySpriteClipper != null && qualitySpriteClipper.GetComponent<Renderer>() != null && qualitySpriteClipper.GetComponent<Renderer>().sharedMaterial != null )
                {
                    qualitySpriteClipper.GetComponent<Renderer>().sharedMaterial.SetVector( "_ClipRect", Vector4.zero );
                }
            }
        }
        else
        {
            foreach ( GameObject spriteClipper in clipObjects )
            {
                if ( spriteClipper != null && spriteClipper.GetComponent<Renderer>() != null && spriteClipper.GetComponent<Renderer>().sharedMaterial != null )
                {
                    spriteClipper.GetComponent<Renderer>().sharedMaterial.SetVector( "_ClipRect", Vector4.zero );
                }
            }
        }
    }
}
