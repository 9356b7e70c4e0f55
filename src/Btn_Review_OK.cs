/*
 * Empty MonoBehaviour; attaching it adds no behaviour.
 */
using UnityEngine;

public class Btn_Review_OK : MonoBehaviour {
}
