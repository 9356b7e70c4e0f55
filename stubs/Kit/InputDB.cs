// Stand-in for the FPS weapon kit's input table: on-screen controls write buttons and axes by name,
// the kit's scripts read them.
using System.Collections.Generic;

public static class InputDB
{
	static readonly Dictionary<string, bool> buttons = new Dictionary<string, bool>();
	static readonly Dictionary<string, bool> buttonsDown = new Dictionary<string, bool>();
	static readonly Dictionary<string, bool> buttonsUp = new Dictionary<string, bool>();
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

	public static void SetButton(string theName, bool theValue)
	{
		buttons[theName] = theValue;
	}

	public static void SetButtonDown(string theName, bool theValue)
	{
		buttonsDown[theName] = theValue;
	}

	public static void SetButtonUp(string theName, bool theValue)
	{
		buttonsUp[theName] = theValue;
	}

	public static void SetAxes(string theName, float theValue)
	{
		axes[theName] = theValue;
	}

	public static bool GetButton(string theName)
	{
		bool value;
		return buttons.TryGetValue(theName, out value) && value;
	}

	public static bool GetButtonDown(string theName)
	{
		bool value;
		return buttonsDown.TryGetValue(theName, out value) && value;
	}

	public static bool GetButtonUp(string theName)
	{
		bool value;
		return buttonsUp.TryGetValue(theName, out value) && value;
	}

	public static float GetAxis(string theName)
	{
		float value;
		return axes.TryGetValue(theName, out value) ? value : 0;
	}

	/// <summary>
	/// Forgets every button and axis, for a fresh run.
	/// </summary>
	public static void Reset()
	{
		buttons.Clear();
		buttonsDown.Clear();
		buttonsUp.Clear();
		axes.Clear();
	}
}
