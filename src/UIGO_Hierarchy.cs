/*
 * Gives a UI object a link to a parent UIGO_Hierarchy, forming a parent chain.
 */
using UnityEngine;

public class UIGO_Hierarchy : MonoBehaviour {
    public UIGO_Hierarchy Parent;
}
