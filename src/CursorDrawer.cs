/*
 * Hides the system cursor and, on each GUI pass, draws its own texture at the mouse position. The
 * texture is chosen by CurrentMode and scaled by the camera manager's Scale, so the cursor grows
 * with the view.
 */
using UnityEngine;
using System.Collections.Generic;

public enum MouseMode
{
	Idle,
	Use,
	Grab,
	Go,
    GoBack,
    Look
}

public class CursorDrawer : BehaviourSingleton<CursorDrawer>
{
    public MouseMode CurrentMode;
    public Vector2 CursorSize;
	public Texture2D IdleTexture;
	public Texture2D UseTexture;
	public Texture2D GrabTexture;
    public Texture2D LookTexture;
	public Texture2D GoTexture;
    public Texture2D GoBackTexture;
	
	private Vector2 _realCursorSize;
	private Vector2 _offset;
	private Dictionary<MouseMode, Texture2D> _cursorTextures;
	
	void Awake()
	{
		Cursor.visible = false;
		
		// Every MouseMode value gets an entry, so the lookup in OnGUI finds a key whatever the
		// current mode is.
		_cursorTextures = new Dictionary<MouseMode, Texture2D>();
		_cursorTextures.Add(MouseMode.Idle, IdleTexture);
		_cursorTextures.Add(MouseMode.Use, UseTexture);
		_cursorTextures.Add(MouseMode.Grab, GrabTexture);
        _cursorTextures.Add(MouseMode.Look, LookTexture);
		_cursorTextures.Add(MouseMode.Go, GoTexture);
        _cursorTextures.Add(MouseMode.GoBack, GoBackTexture);
	}
	
	void Start()
	{
		CalculateRealCursorSize();
	}
	
	private Vector2 CalculateRealCursorSize()
	{
		return CursorSize * CameraManager.Instance.Scale;
	}
	
	private Vector2 CalculateOffset()
	{
		Vector2 offset = Vector2.zero;
		
		switch (CurrentMode)
		{
			case MouseMode.Idle:
				// Only Idle is shifted from centre; with Scale 2 it moves 7.5 pixels right and 16
				// pixels down, while other modes keep a zero offset.
				offset = new Vector2(3.75f * CameraManager.Instance.Scale, 8 * CameraManager.Instance.Scale);
				break;
		}
		
		return offset;
	}
	
	void OnGUI()
	{
		_realCursorSize = CalculateRealCursorSize();
		_offset = CalculateOffset();
		
		// The rect is centred on the mouse: with CursorSize (16,16) and Scale 2 it is 32 by 32 and
		// starts 16 pixels up and left of the pointer before the offset is added.
		GUI.DrawTexture(
			new Rect(Event.current.mousePosition.x - _realCursorSize.x/2 + _offset.x,
                Event.current.mousePosition.y - _realCursorSize.y/2 + _offset.y,
			    _realCursorSize.x,
			    _realCursorSize.y), _cursorTextures[CurrentMode]);
	}
}
