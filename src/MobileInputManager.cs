/*
 * Turns touch drags into look input. Each frame, while bCanRotate is on, every touch sets
 * Window2InputSlide and pushes it to InputDB as the "Mouse X" and "Mouse Y" axes. Touches are
 * handled in turn, so the last touch in Input.touches gives the final value. Other methods feed
 * the axes from the "stick" joystick or rotate the player and camera directly, using clamped pitch
 * and smoothing.
 */
using UnityEngine;

public class MobileInputManager : MonoBehaviour {
	public static MobileInputManager instance;
	
	public bool bCanRotate = true;
	
	public float Sensitivity = 1.5f;
	private float sensitivityX = 2000f;
    private float sensitivityY = 900f;
    private float minimumY = -60f;
    private float maximumY = 60f;
	
	private float rotationY;
    private float rotationX;
    private float InputX;
    private float InputY;
    private float originalRotation;
	[System.NonSerialized]
	public float DPI;
	[System.NonSerialized]
	public Vector2 Window2InputSlide;
	
	public Transform PlayerCam;
	
	private VCAnalogJoystickBase joy;
	private GameObject PlayerGO;
	
    void Awake()
    {
        instance = this;
    }

	void Start () {
		// Scaled by a hundred: a 326 dpi screen gives 3.26; an unknown dpi reads 0 and falls back
		// to 1.6.
		DPI = Screen.dpi/100;
		if(DPI == 0) DPI = 1.6f;
		
		// A GameObject tagged "Player" must exist when Start runs.
		PlayerGO = GameObject.FindGameObjectWithTag("Player");
		joy = VCAnalogJoystickBase.GetInstance("stick");
		
		// Yaw is added on top of the player's starting heading.
		originalRotation = PlayerGO.transform.rotation.eulerAngles.y;
	}
	
	void Update () {
		if (bCanRotate)
		{
			foreach (Touch t in Input.touches) {
				if(t.phase == TouchPhase.Moved)
				{
					// Pixels moved times frame time; a still or lifted finger resets it to zero,
					// so input stops at once.
					Window2InputSlide = t.deltaPosition * Time.smoothDeltaTime;
				}
				else if (t.phase == TouchPhase.Stationary)
				{
					Window2InputSlide = Vector2.zero;
				}
				else if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					Window2InputSlide = Vector2.zero;
				}
				
				TouchMouseDBJSRotate();
			}
		}
	}
	
	void TouchMouseDBJSRotate()
	{
		InputDB.SetAxes("Mouse X", Window2InputSlide.x);
		InputDB.SetAxes("Mouse Y", Window2InputSlide.y);
	}
	
	void JoyMouseDBJSRotate()
	{
		if(joy != null)
		{
			InputDB.SetAxes("Mouse X", joy.AxisX * Time.smoothDeltaTime * 5);
			InputDB.SetAxes("Mouse Y", joy.AxisY * Time.smoothDeltaTime * 5);
		}
	}
	
	
	void TouchMFPSRotate()
	{
		float UsedFactor = 1.0f;
		
		// With Sensitivity 1.5, the factors are 2000 × 1.5 × 0.01 = 30 for X and 13.5 for Y, then
		// divided by DPI.
		InputX = Window2InputSlide.x * (sensitivityX * Sensitivity * 0.01f)/ DPI;
		InputY = Window2InputSlide.y * (sensitivityY * Sensitivity * 0.01f)/ DPI;
		
        rotationX += InputX * UsedFactor;
        rotationY += InputY * UsedFactor;
        // Pitch stays between -60 and 60 degrees.
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		
        //Horizontal Rotation
        this.PlayerGO.transform.rotation = Quaternion.Slerp(
			this.PlayerGO.transform.rotation, 
			Quaternion.Euler(0, originalRotation + rotationX, 0), 0.1f);

        //Vertical Rotation
        this.PlayerCam.localRotation = Quaternion.Slerp(
			this.PlayerCam.localRotation,
			Quaternion.Euler(PlayerCam.localRotation.x - rotationY, 0, 0), 0.1f);
	}
	
	void JoyMFPSRotate()
	{
		float UsedFactor = 1.0f;
		if(joy != null)
		{
			// Joystick input is scaled by frame time and not by DPI.
			InputX = joy.AxisX * Time.smoothDeltaTime * (sensitivityX * Sensitivity * 0.01f);
			InputY = joy.AxisY * Time.smoothDeltaTime * (sensitivityY * Sensitivity * 0.01f);
			
	        rotationX += InputX * UsedFactor;
	        rotationY += InputY * UsedFactor;
	        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
			
	        //Horizontal Rotation
	        this.PlayerGO.transform.rotation = Quaternion.Slerp(
				this.PlayerGO.transform.rotation, 
				Quaternion.Euler(0, originalRotation + rotationX, 0), 0.1f);
	
	        //Vertical Rotation
	        this.PlayerCam.localRotation = Quaternion.Slerp(
				this.PlayerCam.localRotation,
				Quaternion.Euler(PlayerCam.localRotation.x - rotationY, 0, 0), 0.1f);
		}
	}
}
