/*
 * Holds an array of strings set in the Inspector for other scripts to read; it has no logic of its
 * own.
 */
using UnityEngine;

public class UIGO_Param : MonoBehaviour {
	public string[] ParamArray;
}
