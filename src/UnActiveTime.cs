using UnityEngine;

/// <summary>
/// Counts AliveTime down and deactivates its own object once it is zero or below.
/// </summary>
public class UnActiveTime : MonoBehaviour {

    public  float AliveTime;
	
	// Update is called once per frame
	void Update () {
        
        if (0 < AliveTime)
            AliveTime -= Time.deltaTime;
        else
            this.gameObject.SetActive(false);
	}
}
