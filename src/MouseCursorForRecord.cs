/*
 * F12 toggles a cursor lock and, while locked, draws originalCursor at the mouse position. F11
 * toggles the system cursor's visibility, and both toggles log their new state.
 */
using UnityEngine;

[System.Serializable]
public class MouseCursorForRecord : MonoBehaviour
{
	public Texture2D originalCursor;
	public int cursorSizeX;
	public bool Locked;
	
	[System.NonSerialized]
	public static bool showOriginal = true;
	
	/// <summary>
	/// Defaults the drawn cursor to 32 pixels square.
	/// </summary>
	public MouseCursorForRecord()
	{
		// DEFAULT VALUES
		cursorSizeX = 32;
	}	  

	// Use this for initialization
	public virtual void Start ()
	{
	}

	
	
	public virtual void OnGUI()
	{
		if (Input.GetKeyDown(KeyCode.F12))
		{
			Locked = ! Locked;
			if (Locked)
			{
				if (! Screen.lockCursor)
				{
					Screen.lockCursor = true;
				}
				print("Mouse Cursor Locked");
			}
			else
			{
				if (Screen.lockCursor)
				{
					Screen.lockCursor = false;
				}
				print("Mouse Cursor Unlocked");
			}
		}
		if (Input.GetKeyDown(KeyCode.F11))
		{
			Screen.showCursor = ! Screen.showCursor;
			if (Screen.showCursor)
			{
				print("Mouse Cursor On");
			}
			else
			{
				print("Mouse Cursor Off");
			}
		}
		if (Locked)
		{
			// Centres the texture on the mouse; GUI y counts from the top, so the mouse y is
			// flipped.
			GUI.DrawTexture(new Rect(Input.mousePosition.x - cursorSizeX / 2, Screen.height - (Input.mousePosition.y) - cursorSizeX / 2
				, cursorSizeX, cursorSizeX), originalCursor);
		}
	}
}
