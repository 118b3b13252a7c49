using UnityEngine;

/// <summary>
/// Camera follow: it eases toward x 0, y 0 at the target's z.
/// </summary>
public class shexianggensui : MonoBehaviour {
    public Transform zhuti;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        float l = zhuti.position.z;
        // 设定行星和目的地坐标
        Vector3 mudidi = new Vector3(0, 0, l);
        Vector3 xingxing = new Vector3(transform.position.x, transform.position.y, transform.position.z);
        // It moves at most 0.1 units per frame, independent of frame rate, so a faster target
        // leaves the camera trailing.
        transform.position = Vector3.MoveTowards(xingxing, mudidi, 0.1f);
	}
}
