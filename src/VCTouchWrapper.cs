/*
 * Holds a mutable copy of a touch's fields. It can be filled from a Unity Touch, built at a
 * position as a new synthetic touch, or cleared with Reset and reused.
 */
using UnityEngine;

public class VCTouchWrapper {
	public int fingerId;
	public TouchPhase phase;
	public Vector2 position;
	public Vector2 deltaPosition;
	public bool visited;
	public bool debugTouch;
	
	public VCTouchWrapper()
	{
		visited = false;
		position = new Vector2();
		deltaPosition = new Vector2();
		// Canceled, like Reset's Ended, leaves Active false.
		phase = TouchPhase.Canceled;
		fingerId = -1;
	}

    public VCTouchWrapper(Vector2 position)
    {
        // A position-built touch starts as finger 0 in Began, so it is Active at once.
        visited = true;
        this.position = position;
        this.deltaPosition = new Vector2();
        this.fingerId = 0;
        this.phase = TouchPhase.Began;
                
    }
	public VCTouchWrapper(Touch touch)
    {
        Set(touch);
	}

	public void Reset() {
		visited = false;
		position = Vector2.zero;
		deltaPosition = Vector2.zero;
		phase = TouchPhase.Ended;
		fingerId = -1;
		debugTouch = false;
	}
	
	public bool Active
	{
		get {
			return phase == TouchPhase.Began || phase == TouchPhase.Moved || phase == TouchPhase.Stationary;
		}
	}
	
	/// <summary>
	/// Leaves debugTouch unchanged; only Reset clears it.
	/// </summary>
	public void Set(Touch touch) {
		visited = true;
		position = touch.position;
		deltaPosition = touch.deltaPosition;
		phase = touch.phase;
		fingerId = touch.fingerId;
	}
}
