/*
 * Shrinks a TextMesh's characterSize in whole steps until a chosen corner of its rendered bounds
 * lies inside this object's BoxCollider. characterSize records the starting size, captured from
 * the mesh if left at 0, and ResetCharacterSize restores it on disable and in UpdateTextFit. Once
 * alreadyChecked is set, Localize does nothing. LocalizeForced still re-enables the collider,
 * starts from size 5 and refits. Fitting runs only while the collider is enabled;
 * disableAfterSizeCheck turns it off afterwards and enableBoxColliderOnDisable turns it back on.
 */
using UnityEngine;
using System;

public class TextFitToBox : MonoBehaviour
{
    private BoxCollider boxCollider;

    /// <summary>
    /// A value of 0 means "capture the mesh's own size on first fit".
    /// </summary>
    public float characterSize;
    private TextMesh lbl;
    private string currentTitle;
    public bool disableAfterSizeCheck;
    public bool enableBoxColliderOnDisable;
    /// <summary>
    /// Selects which bounds corner must fit: max when set, min otherwise.
    /// </summary>
    public bool checkMaxSize = false;
    /// <summary>
    /// Also set from TextMeshLocalize after its single delegated fit.
    /// </summary>
    public bool alreadyChecked = false;
    public bool dontReset = false;

    void Awake()
    {
        boxCollider = GetComponent<BoxCollider>();
    }
    void OnEnable()
    {
        Localize();
    }

    void OnDisable()
    {
        if ( !dontReset )
        {
            ResetCharacterSize();
        }

        if ( boxCollider != null && enableBoxColliderOnDisable )
        {
            boxCollider.enabled = true;
        }
    }

    /// <summary>
    /// Resetting first stops an earlier shrink from carrying over into the new fit.
    /// </summary>
    public void UpdateTextFit()
    {
        ResetCharacterSize();
        Localize();
    }

    public void ResetCharacterSize()
    {
        if ( lbl != null )
        {
            lbl.characterSize = characterSize;
        }
    }

    public void Localize()
    {
        if ( alreadyChecked )
        {
            return;
        }
        if ( lbl == null )
        {
            //try and grab a TextMesh component on this object
            lbl = GetComponent<TextMesh>();
        }

        if ( lbl != null )
        {
            if ( characterSize == 0 )
            {
                characterSize = lbl.characterSize;
            }

            this.checkCharacterSize( lbl );
            currentTitle = lbl.text;
        }
    }

    public void LocalizeForced()
    {
        boxCollider.enabled = true;
        if ( lbl == null )
        {
            //try and grab a TextMesh component on this object
            lbl = GetComponent<TextMesh>();
        }

        if ( lbl != null )
        {
            // The forced fit always starts from size 5. If characterSize is still 0, 5 becomes the
            // remembered size.
            lbl.characterSize = 5;
            if ( characterSize == 0 )
            {
                characterSize = lbl.characterSize;
            }

            this.checkCharacterSize( lbl );
            currentTitle = lbl.text;
        }
    }

    //This function checks to see if the characters of the text fall inside the box. If they don't it decrements the character size and tries again.
    private void checkCharacterSize( TextMesh lbl )
    {
        if ( boxCollider != null )
        {
            if ( boxCollider.enabled )
            {
                bool checkAgain = true;

                while ( checkAgain )
                {
                    Vector3 checkBounds;

                    checkAgain = false;

                    if ( checkMaxSize )
                    {
                        checkBounds = lbl.GetComponent<Renderer>().bounds.max;
                    }
                    else
                    {
                        checkBounds = lbl.GetComponent<Renderer>().bounds.min;
                    }

                    // A corner of exactly zero ends the loop without shrinking.
                    if ( checkBounds != Vector3.zero )
                    {
                        bool contains = boxCollider.bounds.Contains( checkBounds );

                        if ( !contains )
                        {
                            // Example: starting at size 5 with the corner outside the box, the
                            // size steps through 4, 3, 2 and stops at 1 even if the corner is
                            // still outside.
                            lbl.characterSize--;
                            checkAgain = true;

                            if ( lbl.characterSize <= 1 )
                            {
                                checkAgain = false;
                            }
                        }
                    }
                }
                // With the collider disabled, later fits skip the check until something re-enables
                // it.
                if ( disableAfterSizeCheck )
                {
                    boxCollider.enabled = false;
                }
            }
        }
    }
}
