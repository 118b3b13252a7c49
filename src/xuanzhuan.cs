using UnityEngine;

/// <summary>
/// Spins its object about Y at 10 degrees per second.
/// </summary>
public class xuanzhuan : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // 绕Y轴旋转
        transform.Rotate(new Vector3(0, 1, 0) * 10 * Time.deltaTime);
	}
}
