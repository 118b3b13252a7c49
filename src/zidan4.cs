using UnityEngine;

/// <summary>
/// Same hit effects as zidan. Neither the missile nor the planet is destroyed here.
/// </summary>
public class zidan4 : MonoBehaviour {

    public Transform guang;
    public Transform yinxiao;
    

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionEnter(Collision collision)  // 碰撞开关
    {
        // 行星死亡
        if (collision.gameObject.CompareTag("yunshia"))
        {
            Transform t_guang = Instantiate(guang, transform.position, transform.rotation);
            // The light and sound copies expire after 5 s and 2 s.
            Destroy(t_guang.gameObject, 5F);

            // 行星音效
            Transform t_yinxiao = Instantiate(yinxiao, transform.position, transform.rotation);
            Destroy(t_yinxiao.gameObject, 2F);

        }


    }

}
