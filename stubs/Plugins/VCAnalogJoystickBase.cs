// Stand-in for the on-screen joystick plug-in: a named joystick whose axes the host may set.
using System.Collections.Generic;
using UnityEngine;

public class VCAnalogJoystickBase : MonoBehaviour
{
	static readonly Dictionary<string, VCAnalogJoystickBase> joysticks = new Dictionary<string, VCAnalogJoystickBase>();

	public string vcName = string.Empty;
	public float AxisX;
	public float AxisY;

	void Awake()
	{
		joysticks[vcName] = this;
	}

	/// <summary>
	/// The live joystick of that name, or null.
	/// </summary>
	public static VCAnalogJoystickBase GetInstance(string theName)
	{
		VCAnalogJoystickBase joy;
		return joysticks.TryGetValue(theName, out joy) && joy != null ? joy : null;
	}
}
