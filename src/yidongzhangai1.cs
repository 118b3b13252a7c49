using UnityEngine;

/// <summary>
/// Sweeps its object back and forth along x between -4 and 4 at 1 unit per second.
/// </summary>
public class yidongzhangai1 : MonoBehaviour {
    

    int num = 1;
    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // The direction flips only after the edge is crossed, so x can overshoot slightly past ±4.
        if (transform.position.x < -4)
        {
            num = 1;
        }
        if (transform.position.x > 4)
        {
            num = -1;
        }

        // The move is in local space, so a rotated object sweeps along its own right axis.
        transform.Translate(Vector3.right * Time.deltaTime * num);
        
    }

}
