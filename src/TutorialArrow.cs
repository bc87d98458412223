/*
 * A tutorial pointer with a dialog box. It follows either a HUD transform directly or a 3D
 * transform projected through the underground camera into HUD space. Its arrow sprite bobs along a
 * sine wave. Each LateUpdate, direction sets the arrow's rotation, places the dialog box on the
 * opposite side and picks the bob axis. SetText activates the object, wraps the text to width 500
 * and resizes via ResizeToLabel.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour
{
    public Transform follow2DTransform;
    public Transform follow3DTransform;

    public Vector3 offset;

    public exSpriteBorder backdrop;
    public exSprite arrow;

    public Texture2D texturePurpleArrow;
    public Texture2D texturePurpleBackdrop;

    public Texture2D textureRedArrow;
    public Texture2D textureRedBackdrop;

    /// <summary>
    /// Overwritten every frame by the direction switch, so values set in the inspector do not
    /// persist.
    /// </summary>
    public Vector2 sinDist;
    public float sinSpeed = 2.0f;
    /// <summary>
    /// An angle in degrees, advanced by sinSpeed per second.
    /// </summary>
    private float cSinAngle;

    public ZoneTileDirection direction;
    public Transform dialogBox;
    public Transform spriteArrow;

    public TextMesh labelDialog;
    public TextMesh labelDialog2;

    public void SetRedSkin()
    {
        arrow.GetComponent<Renderer>().material.mainTexture = textureRedArrow;
        backdrop.GetComponent<Renderer>().material.mainTexture = textureRedBackdrop;
    }

    public void SetPurpleSkin()
    {
        arrow.GetComponent<Renderer>().material.mainTexture = texturePurpleArrow;
        backdrop.GetComponent<Renderer>().material.mainTexture = texturePurpleBackdrop;
    }

    public void SetText( string inText )
    {
        if ( !gameObject.activeSelf )
        {
            gameObject.SetActiveRecursively( true );
        }
        labelDialog.text = WordWrap.WrapText( inText, labelDialog, 500, false );
        gameObject.GetComponent<ResizeToLabel>().UpdateSize();
    }

    void OnEnable()
    {
        backdrop.renderCamera = MonoSingletonNoCreate<HUDCamera>.instance.myCam;
        AudioManager.PlaySound( "Rollover2" );
    }

    public void LateUpdate()
    {
        if ( follow3DTransform == null && follow2DTransform == null )
        {
            return;
        }

        // Quarter of the backdrop size. Example: a width of 200 gives 50, so a left or right
        // dialog sits 80 units from the arrow.
        float halfW = (backdrop.width / 2f)/2f;
        float halfH = (backdrop.height / 2f)/2f;

        switch ( direction )
        {
            // The dialog box goes on the side opposite the arrow's pointing direction, and the bob
            // runs along the same axis.
            case ZoneTileDirection.Down:
                spriteArrow.eulerAngles = new Vector3( 0, 0, -90 );
                dialogBox.localPosition = new Vector3( 0, halfH + 35, 0 );
                sinDist.x = 0;
                sinDist.y = 10;
                break;
            case ZoneTileDirection.Up:
                spriteArrow.eulerAngles = new Vector3( 0, 0, 90 );
                dialogBox.localPosition = new Vector3( 0, -(halfH + 35), 0 );
                sinDist.x = 0;
                sinDist.y = 10;
                break;
            case ZoneTileDirection.Right:
                spriteArrow.eulerAngles = new Vector3( 0, 0, 0 );
                dialogBox.localPosition = new Vector3( -(halfW + 30), 0, 0 );
                sinDist.x = 10;
                sinDist.y = 0;
                break;
            case ZoneTileDirection.Left:
                spriteArrow.eulerAngles = new Vector3( 0, 0, 180 );
                dialogBox.localPosition = new Vector3( (halfW + 30), 0, 0 );
                sinDist.x = 10;
                sinDist.y = 0;
                break;
        }

        // At the default sinSpeed of 2, one full bob cycle takes 180 seconds.
        cSinAngle += Time.deltaTime * sinSpeed;
        // Wrapping keeps the angle within 0..360 so the float does not grow without bound.
        if ( cSinAngle > 360 )
        {
            cSinAngle -= 360;
        }

        float sinOffset = Mathf.Sin( cSinAngle * Mathf.Deg2Rad );

        Vector3 targetPosition = new Vector3();

        // A 2D target takes priority; the 3D path runs only when follow2DTransform is null.
        if ( follow2DTransform != null )
        {
            targetPosition = follow2DTransform.position +offset;
        }
        else if ( MonoSingletonNoCreate<Camera_Underground>.instance.cam != null && MonoSingletonNoCreate<HUDCamera>.instance.camera != null )
        {
            Vector3 target3DPos = new Vector3( follow3DTransform.position.x, follow3DTransform.position.y, 3 + -follow3DTransform.position.z ) + offset;
            Vector2 target2DPos = MonoSingletonNoCreate<Camera_Underground>.instance.cam.WorldToScreenPoint( target3DPos );
            // Depth is the negated z of the HUD camera, so a camera on the z axis facing +z gets a
            // point on the z = 0 plane.
            targetPosition = MonoSingletonNoCreate<HUDCamera>.instance.camera.ScreenToWorldPoint( new Vector3( target2DPos.x, target2DPos.y, -MonoSingletonNoCreate<HUDCamera>.instance.camera.transform.position.z ) );
        }
        else
        {
            // With no usable cameras, the arrow keeps its previous position and bob.
            return;
        }

        spriteArrow.localPosition = new Vector3( sinOffset * sinDist.x, sinOffset * sinDist.y, 0 );
        transform.position = targetPosition;

        if ( follow2DTransform != null )
        {
            // ZLayer is refreshed only when following a HUD transform.
            gameObject.GetComponent<ZLayer>().UpdatePosition();
        }
    }
}
