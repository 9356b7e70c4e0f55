/*
 * Hides the review prompt object held by ReviewInOne.
 */
using UnityEngine;

public class Btn_Review_Later : MonoBehaviour {

    void OnClick()
    {
        ReviewInOne.instance.UIReviewGO.SetActive(false);
    }
}
