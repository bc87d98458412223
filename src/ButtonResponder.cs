/*
 * Base responder with empty virtual hooks for press, release and command strings, which subclasses
 * override.
 */
using UnityEngine;

public class ButtonResponder : Touchable, IButtonResponder
{
	public virtual void ButtonPress(string inAction)
	{
	}
	
	public virtual void ButtonRelease(string inAction)
	{
	}
	
	public virtual void ButtonCommand(string inCommand)
	{		
	}
}
