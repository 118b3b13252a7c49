/*
 * On hitting an object tagged "yunshia", spawns the guang, yinxiao and btexiao effects at the
 * bullet's pose, removed after 5, 2 and 1 seconds, schedules the target's removal a second later
 * and destroys the bullet itself.
 */
using UnityEngine;

public class zidan2 : MonoBehaviour {
    public Transform guang;
    public Transform yinxiao;
    public Transform btexiao;  // 行星爆炸特效

    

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
            Destroy(t_guang.gameObject, 5F);

            // 行星音效
            Transform t_yinxiao = Instantiate(yinxiao, transform.position, transform.rotation);
            Destroy(t_yinxiao.gameObject, 2F);

            // 行星爆炸特效
            Transform t_btexiao = Instantiate(btexiao, transform.position, transform.rotation);
            Destroy(t_btexiao.gameObject,1F);

            // The target stays for one more second, while the bullet is removed at the end of this
            // frame.
            Destroy(collision.gameObject, 1);  // 销毁碰撞到的物体
            Destroy(gameObject);  // 销毁自身，加载的该代码
        }


    }
}
