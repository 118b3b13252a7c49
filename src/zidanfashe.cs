/*
 * Holds the selected craft and its bullet type, and fires volleys of those bullets. Cj1 to Cj5
 * each show one of the five craft objects, hide the rest, and set the bullet prefab wti and push
 * strength fashesudu; Start applies the same state as Cj1. Daodan1 to Daodan4 fire one, two, three
 * and five bullets from fixed pairs of fasheqi spawn points and fangxiang aim points, and each
 * bullet is removed after 5 seconds. scen1UI calls both groups on the object named "Cube", so a
 * craft choice changes every later volley.
 */
using UnityEngine;

public class zidanfashe : MonoBehaviour {
    /// <summary>
    /// Bullet prefab copied by every Daodan call; Start and the Cj methods set it.
    /// </summary>
    public Transform wti;
    /// <summary>
    /// Holds only the most recently spawned bullet; each new shot overwrites it.
    /// </summary>
    public Transform daodan;  // 子弹


    public Transform fangxiang1;
    public Transform fangxiang2;
    public Transform fangxiang3;
    public Transform fangxiang4;
    public Transform fangxiang5;

    public Transform fasheqi1;
    public Transform fasheqi2;
    public Transform fasheqi3;
    public Transform fasheqi4;
    public Transform fasheqi5;

    // 发射方向  原点-源点
    public Vector3 f;
    /// <summary>
    /// f and fx are scratch values rewritten for every bullet: the spawn point and the aim point,
    /// with y forced to -10.
    /// </summary>
    public Vector3 fx;

    // 子弹的不同种类
    public GameObject chuanjianA;
    public GameObject chuanjianB;
    public GameObject chuanjianC;
    public GameObject chuanjianD;
    public GameObject chuanjianE;
    

    public Transform daodanA;
    public Transform daodanB;
    public Transform daodanC;
    public Transform daodanD;
    public Transform daodanE;
    
    
    /// <summary>
    /// Force scale for each shot: 1000, 500, 200, 300 or 500, depending on the Cj choice.
    /// </summary>
    public int fashesudu;  //子弹发射速度


	// Use this for initialization
	void Start () {
        chuanjianA.SetActive(true);
        chuanjianB.SetActive(false);
        chuanjianC.SetActive(false);
        chuanjianD.SetActive(false);
        chuanjianE.SetActive(false);

        wti = daodanA;

        fashesudu = 1000;
	}
	
	// Update is called once per frame
	void Update () {
	}

    // 每发射一个子弹只发射一个，根据二维码的坐标系的转换，发射出修正后的子弹方向
    public void Daodan1()
    {
        daodan = Instantiate(wti, fasheqi1.transform.position, fasheqi1.transform.rotation);
        // Setting both points' y to -10 removes the height difference, so the push lies in the x–z
        // plane whatever the heights of fasheqi1 and fangxiang1.
        f = new Vector3(fasheqi1.transform.position.x, -10, fasheqi1.transform.position.z);
        fx = new Vector3(fangxiang1.transform.position.x, -10, fangxiang1.transform.position.z);  // 导弹方向要从低往中间发射才能够碰到
        Vector3 rr = fx - f;
        // Example: fasheqi1 at (0, 2, 0) and fangxiang1 at (3, 5, 4) give rr = (3, 0, 4),
        // normalised to (0.6, 0, 0.8), so a fashesudu of 1000 pushes with (600, 0, 800). If both
        // points share x and z, rr is zero, Normalize leaves it zero, and the bullet gets no push.
        rr.Normalize();
        // A single default-mode AddForce call, so a larger fashesudu gives a faster shot; the
        // prefab needs a Rigidbody, because the result is used without a check.
        daodan.GetComponent<Rigidbody>().AddForce(rr * fashesudu);
        
        
        // Every bullet is removed after 5 seconds unless its own collision code removes it
        // earlier.
        Destroy(daodan.gameObject, 5F);
    }

    // 根据两个发射器，发射两个子弹
    public void Daodan2()
    {
        // Uses spawn points 2 and 3, each aimed at the fangxiang with the same number.
        daodan = Instantiate(wti, fasheqi2.transform.position, fasheqi2.transform.rotation);
        f = new Vector3(fasheqi2.transform.position.x, -10, fasheqi2.transform.position.z);
        fx = new Vector3(fangxiang2.transform.position.x, -10, fangxiang2.transform.position.z);
        Vector3 a = fx - f;
        a.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(a * fashesudu);
        
        Destroy(daodan.gameObject, 5F);

        daodan = Instantiate(wti, fasheqi3.transform.position, fasheqi3.transform.rotation);
        f = new Vector3(fasheqi3.transform.position.x, -10, fasheqi3.transform.position.z);
        fx = new Vector3(fangxiang3.transform.position.x, -10, fangxiang3.transform.position.z);
        Vector3 b = fx - f;
        b.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(b * fashesudu);
        
        Destroy(daodan.gameObject, 5F);
    }

    // 根据三个发射器，发射出三个导弹
    public void Daodan3()
    {
        // Uses spawn points 1, 4 and 5.
        daodan = Instantiate(wti, fasheqi1.transform.position, fasheqi1.transform.rotation);
        f = new Vector3(fasheqi1.transform.position.x, -10, fasheqi1.transform.position.z);
        fx = new Vector3(fangxiang1.transform.position.x, -10, fangxiang1.transform.position.z);
        Vector3 a = fx - f;
        a.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(a * fashesudu);
        
        Destroy(daodan.gameObject, 5F);

        daodan = Instantiate(wti, fasheqi4.transform.position, fasheqi4.transform.rotation);
        f = new Vector3(fasheqi4.transform.position.x, -10, fasheqi4.transform.position.z);
        fx = new Vector3(fangxiang4.transform.position.x, -10, fangxiang4.transform.position.z);
        Vector3 b = fx - f;
        b.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(b * fashesudu);
        
        Destroy(daodan.gameObject, 5F);

        daodan = Instantiate(wti, fasheqi5.transform.position, fasheqi5.transform.rotation);
        f = new Vector3(fasheqi5.transform.position.x, -10, fasheqi5.transform.position.z);
        fx = new Vector3(fangxiang5.transform.position.x, -10, fangxiang5.transform.position.z);
        Vector3 c = fx - f;
        c.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(c * fashesudu);
       
        Destroy(daodan.gameObject, 5F);

    }

    // 根据5个发射器，发射5个导弹
    public void Daodan4()
    {
        // Fires from all five spawn points, each paired with the fangxiang of the same number.
        daodan = Instantiate(wti, fasheqi1.transform.position, fasheqi1.transform.rotation);
        f = new Vector3(fasheqi1.transform.position.x, -10, fasheqi1.transform.position.z);
        fx = new Vector3(fangxiang1.transform.position.x, -10, fangxiang1.transform.position.z);
        Vector3 a = fx - f;
        a.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(a * fashesudu);
        
        Destroy(daodan.gameObject, 5F);

        daodan = Instantiate(wti, fasheqi2.transform.position, fasheqi2.transform.rotation);
        f = new Vector3(fasheqi2.transform.position.x, -10, fasheqi2.transform.position.z);
        fx = new Vector3(fangxiang2.transform.position.x, -10, fangxiang2.transform.position.z);
        Vector3 b = fx - f;
        b.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(b * fashesudu);
        
        Destroy(daodan.gameObject, 5F);
        daodan = Instantiate(wti, fasheqi3.transform.position, fasheqi3.transform.rotation);
        f = new Vector3(fasheqi3.transform.position.x, -10, fasheqi3.transform.position.z);
        fx = new Vector3(fangxiang3.transform.position.x, -10, fangxiang3.transform.position.z);
        Vector3 c = fx - f;
        c.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(c * fashesudu);
        
        Destroy(daodan.gameObject, 5F);

        daodan = Instantiate(wti, fasheqi4.transform.position, fasheqi4.transform.rotation);
        f = new Vector3(fasheqi4.transform.position.x, -10, fasheqi4.transform.position.z);
        fx = new Vector3(fangxiang4.transform.position.x, -10, fangxiang4.transform.position.z);
        Vector3 d = fx - f;
        d.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(d * fashesudu);
        
        Destroy(daodan.gameObject, 5F);

        daodan = Instantiate(wti, fasheqi5.transform.position, fasheqi5.transform.rotation);
        f = new Vector3(fasheqi5.transform.position.x, -10, fasheqi5.transform.position.z);
        fx = new Vector3(fangxiang5.transform.position.x, -10, fangxiang5.transform.position.z);
        Vector3 e = fx - f;
        e.Normalize();
        daodan.GetComponent<Rigidbody>().AddForce(e * fashesudu);
        
        Destroy(daodan.gameObject, 5F);
    }



    /// <summary>
    /// Same state as Start sets: craft A shown, daodanA fired with push 1000.
    /// </summary>
    public void Cj1()
    {
        chuanjianA.SetActive(true);
        chuanjianB.SetActive(false);
        chuanjianC.SetActive(false);
        chuanjianD.SetActive(false);
        chuanjianE.SetActive(false);

        wti = daodanA;
        fashesudu = 1000;
    }

    /// <summary>
    /// Craft B: daodanB with push 500; only chuanjianB stays active.
    /// </summary>
    public void Cj2()
    {
        chuanjianA.SetActive(false);
        chuanjianB.SetActive(true);
        chuanjianC.SetActive(false);
        chuanjianD.SetActive(false);
        chuanjianE.SetActive(false); 

        wti = daodanB;
        fashesudu = 500;
    }

    public void Cj3()
    {
        chuanjianA.SetActive(false);
        chuanjianB.SetActive(false);
        chuanjianC.SetActive(true);
        chuanjianD.SetActive(false);
        chuanjianE.SetActive(false); 

        wti = daodanC;
        // Craft C has the weakest push, 200, a fifth of craft A's.
        fashesudu = 200;
    }

    public void Cj4()
    {
        chuanjianA.SetActive(false);
        chuanjianB.SetActive(false);
        chuanjianC.SetActive(false);
        chuanjianD.SetActive(true);
        chuanjianE.SetActive(false); 

        wti = daodanD;
        fashesudu = 300;
    }

    /// <summary>
    /// Craft E uses the same push as B, 500, with daodanE.
    /// </summary>
    public void Cj5()
    {
        chuanjianA.SetActive(false);
        chuanjianB.SetActive(false);
        chuanjianC.SetActive(false);
        chuanjianD.SetActive(false);
        chuanjianE.SetActive(true); 

        wti = daodanE;
        fashesudu = 500;
    }




    /// <summary>
    /// Quits the application; inside the Unity editor Application.Quit has no effect.
    /// </summary>
    public void js()
    {
        Application.Quit();  // 退出游戏
    }

}
