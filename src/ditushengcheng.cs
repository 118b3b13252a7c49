/*
 * Generates the course ahead of this object in waves. Each time its trigger meets an object tagged
 * pengzhuang, it places a new copy of that marker 20 units further along z. It then fills the 20
 * to 39 units beyond the old marker with randomly placed and scaled copies of the yunshi prefabs,
 * and may add one jiacheng copy. The wave counter boshu picks how many prefab types a wave uses,
 * and j1 to j4 set how many passes each band makes, growing by one per wave in that band. Solid
 * hits with yunshia objects play a sound, call scen1UI.shouji and show short-lived effects, while
 * shengji triggers call scen1UI.shengji.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 生成地图
/// </summary>
public class ditushengcheng : MonoBehaviour
{

   /// <summary>
   /// Effect prefab spawned at this object's position on a yunshia hit and destroyed after 1
   /// second.
   /// </summary>
   public Transform btexiao;
    /// <summary>
    /// Second prefab spawned on the same hit, kept for 5 seconds.
    /// </summary>
    public Transform dengguang;

    /// <summary>
    /// Prefab that ziyuan may place in the spawn area, at most once per marker.
    /// </summary>
    public Transform jiacheng;
    /// <summary>
    /// Instantiated 20 units ahead of each consumed marker, so the chain of markers continues as
    /// long as this object keeps reaching them.
    /// </summary>
    public Transform shengchengpengzhuang;
   
    /// <summary>
    /// Waves 0 to 9 use only yunshi. yunshi2, yunshi3 and yunshi4 join at waves 10, 20 and 30, one
    /// copy each per loop pass.
    /// </summary>
    public Transform yunshi;
    public Transform yunshi2;
    public Transform yunshi3;
    public Transform yunshi4;
    public AudioSource bz;

    /// <summary>
    /// Last marker touched. Its position and rotation anchor every placement in the coroutines.
    /// </summary>
    public Transform pengzhuangwuti;

    /// <summary>
    /// Random yaw of 0 to 359 degrees given to each yunshi2 copy, replacing the marker's rotation.
    /// </summary>
    public float xuanzhuanjiaodu;

    /// <summary>
    /// Per-piece random values are kept in fields and overwritten on each pass, so after a wave
    /// they hold the last piece's numbers.
    /// </summary>
    public float suijishux;
    public float suijishuz;
    public float suijishutiji;

    public float yun2x;
    public float yun2z;
    public float yun2tj;

    public float yun3x;
    public float yun3z;
    public float yun3tj;

    public float yun4x;
    public float yun4z;
    public float yun4tj;

    /// <summary>
    /// jiachengshu is an integer draw of 0, 1 or 2, so a pickup appears one time in three.
    /// </summary>
    public float jiachengshu;
    public float jiachengx;
    public float jiachengz;

    /// <summary>
    /// Count of waves spawned so far. It selects the band in shengchengyunshe and names each wave's
    /// container.
    /// </summary>
    public int boshu;
    public string xmz;
    /// <summary>
    /// Loop bounds for the four bands. The loops run while i &lt;= jN, so a band's first wave makes
    /// jN + 1 passes.
    /// </summary>
    public int j1;
    public int j2;
    public int j3;
    public int j4;
    void Start()
    {
        // Silences the hit sound so it is heard only after a yunshia collision.
        bz.Stop();
        j1 = 6;
        j2 = 5;
        j3 = 4;
        j4 = 4;
        boshu = 0;
        xmz = "xx";
    }

    // Update is called once per frame
    void Update()
    {
       
    }
    /// <summary>
    /// Handles trigger contacts by tag. Other tags are ignored.
    /// </summary>
    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.CompareTag("pengzhuang"))
        {
            Vector3 pzz = new Vector3(collision.transform.position.x, collision.transform.position.y, collision.transform.position.z + 20);
            Instantiate(shengchengpengzhuang, pzz, collision.transform.rotation);
            pengzhuangwuti = collision.transform;
            // StartCoroutine runs each body up to its first yield at once, so both read
            // pengzhuangwuti before the Destroy below, which takes effect only at the end of the
            // frame.
            StartCoroutine(shengchengyunshe(10));
            StartCoroutine(ziyuan(10));
            Destroy( collision.gameObject);
        }
        else if (collision.gameObject.CompareTag("shengji"))
        {
            // Looks Canvas up by name on every hit. It needs an active object named Canvas
            // carrying scen1UI, or GetComponent is called on null.
            GameObject.Find("Canvas").GetComponent<scen1UI>().shengji();
            Destroy(collision.gameObject);
        }
    }
    /// <summary>
    /// Physical, non-trigger collisions. Only objects tagged yunshia react.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("yunshia"))
        {
            bz.Play();
            GameObject.Find("Canvas").GetComponent<scen1UI>().shouji();
            // Both effects spawn at this object's position, not at the contact point.
            Transform t_btexiao = Instantiate(btexiao, this.transform.position,this.transform.rotation);
            Transform t_dengguang = Instantiate(dengguang, this.transform.position, this.transform.rotation);
            Destroy(t_dengguang.gameObject, 5f);
            Destroy(t_btexiao.gameObject, 1f);

        }
    }
    /// <summary>
    /// Places at most one jiacheng copy at an x offset of -4 to 3 and a z offset of 20 to 39 from
    /// the marker, since integer Random.Range excludes its upper bound.
    /// </summary>
    IEnumerator ziyuan(int x)
    {
        jiachengshu = Random.Range(0, 3);
        jiachengx = Random.Range(-4, 4);
        jiachengz = Random.Range(0, 20);
        if (jiachengshu < 1)
        {
            // Example: marker at (0,0,100) with jiachengx -2 and jiachengz 5 gives (-2,0,125).
            Vector3 aaa = new Vector3(pengzhuangwuti.transform.position.x + jiachengx, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + jiachengz);
            Instantiate(jiacheng, aaa, pengzhuangwuti.transform.rotation);
        }
        yield return 0;
    }
    /// <summary>
    /// Spawns exactly one wave per call. The band that boshu falls in decides which prefabs each
    /// pass places.
    /// </summary>
    IEnumerator shengchengyunshe(int x)
    {
        if (boshu < 10)
        {
            // The wave's container is itself a yunshi copy at the world origin. Every piece is
            // parented to it, so one Destroy removes the whole wave.
            Vector3 xmzss = new Vector3(0, 0, 0);
            Transform xmzx = Instantiate(yunshi, xmzss, pengzhuangwuti.transform.rotation);
            xmzx.transform.name = "xmz" + boshu;
            for (int i = 0; i <= j1; i++)
            {
                suijishux = Random.Range(-4, 4);
                suijishuz = Random.Range(0, 20);
                // Integer draw, so in this band the x and z scale is only 1 or 2. Later bands use
                // a float from 0.5 to 2.
                suijishutiji = Random.Range(1, 3);
                Vector3 aaa = new Vector3(pengzhuangwuti.transform.position.x + suijishux, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + suijishuz);
                Transform a1 = Instantiate(yunshi, aaa, pengzhuangwuti.transform.rotation);
                a1.localScale = new Vector3(suijishutiji, 1, suijishutiji);
                // Setting parent keeps the piece's world position.
                a1.transform.parent = xmzx.transform;
            }
            // Waves 0, 1 and 2 are never scheduled for destruction. Later waves are removed after
            // 100 seconds.
            if (boshu > 2)
            {
                Destroy(xmzx.gameObject, 100);
            }
            boshu=boshu+1;
            // Example: j1 starts at 6, so wave 0 places 7 pieces, wave 1 places 8, and wave 9
            // places 16.
            j1 =j1+1;
            yield return 0;
        }
        else if (10 <= boshu && boshu < 20)
        {
            Vector3 xmzss = new Vector3(0, 0, 0);
            Transform xmzx = Instantiate(yunshi, xmzss, pengzhuangwuti.transform.rotation);
            xmzx.transform.name = "xmz" + boshu;
            // j2 starts at 5, so wave 10 makes 6 passes of two pieces (12 in all) and wave 19
            // makes 15 passes (30 pieces).
            for (int i = 0; i <= j2; i++)
            {
                suijishux = Random.Range(-4, 4);
                suijishuz = Random.Range(0, 20);
                suijishutiji = Random.Range(1, 3);
                yun2x = Random.Range(-4, 4);
                yun2z = Random.Range(0, 20);
                yun2tj = Random.Range(0.5f, 2);
                xuanzhuanjiaodu = Random.Range(0, 360);
                Vector3 aaa = new Vector3(pengzhuangwuti.transform.position.x + suijishux, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + suijishuz);
                    Vector3 aab = new Vector3(pengzhuangwuti.transform.position.x + yun2x, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + yun2z);
                    Transform a1 = Instantiate(yunshi, aaa, pengzhuangwuti.transform.rotation);
                    Transform a2 = Instantiate(yunshi2, aab, pengzhuangwuti.transform.rotation);
                    // Overrides the rotation given at Instantiate. Only yunshi2 copies get a
                    // random yaw.
                    a2.transform.rotation= Quaternion.Euler(0, xuanzhuanjiaodu, 0);
                    a1.localScale = new Vector3(suijishutiji, 1, suijishutiji);
                    a2.localScale = new Vector3(yun2tj, 1, yun2tj); 
                    a1.transform.parent = xmzx.transform;
                    a2.transform.parent = xmzx.transform;
                
            }
            if (boshu > 2)
            {
                Destroy(xmzx.gameObject, 100);
            }
            boshu = boshu + 1;
            j2 = j2 + 1;
            yield return 0;
        }
        else if(20 <= boshu && boshu < 30)
        {
            Vector3 xmzss = new Vector3(0, 0, 0);
            Transform xmzx = Instantiate(yunshi, xmzss, pengzhuangwuti.transform.rotation);
            xmzx.transform.name = "xmz" + boshu;
            // j3 starts at 4, so wave 20 makes 5 passes of three pieces and wave 29 makes 14.
            for ( int i=0;i<=j3;i++)
            {
                suijishux = Random.Range(-4,4);
                suijishuz = Random.Range(0,20);
                suijishutiji=Random.Range(0.5f, 2);
                yun2x = Random.Range(-4,4);
                yun2z= Random.Range(0,20);
                yun2tj = Random.Range(0.5f,2);
                xuanzhuanjiaodu =Random.Range(0,360);

                yun3x = Random.Range(-4, 4);
                yun3z = Random.Range(0, 20);
                yun3tj = Random.Range(0.5f, 2);
                Vector3 aaa = new Vector3(pengzhuangwuti.transform.position.x + suijishux, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + suijishuz);
                Vector3 aab = new Vector3(pengzhuangwuti.transform.position.x + yun2x, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + yun2z);
                Vector3 aac = new Vector3(pengzhuangwuti.transform.position.x + yun3x, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + yun3z);
                Transform a1 = Instantiate(yunshi, aaa, pengzhuangwuti.transform.rotation);
                Transform a2 = Instantiate(yunshi2, aab, pengzhuangwuti.transform.rotation);
                Transform a3 = Instantiate(yunshi3, aac, pengzhuangwuti.transform.rotation);
                a2.transform.rotation = Quaternion.Euler(0, xuanzhuanjiaodu, 0);
                a1.localScale = new Vector3(suijishutiji, 1, suijishutiji);
                a2.localScale = new Vector3(yun2tj, 1, yun2tj);
                a3.localScale = new Vector3(yun3tj, 1, yun3tj);
                a1.transform.parent = xmzx.transform;
                a2.transform.parent = xmzx.transform;
                a3.transform.parent = xmzx.transform;

            }
            if (boshu > 2)
            {
                Destroy(xmzx.gameObject, 100);
            }
            boshu = boshu + 1;
            j3 = j3 + 1;
            yield return 0;
        }
        else if (30 <= boshu)
        {
            Vector3 xmzss = new Vector3(0, 0, 0);
            Transform xmzx = Instantiate(yunshi, xmzss, pengzhuangwuti.transform.rotation);
            xmzx.transform.name = "xmz" + boshu;
            for (int i = 0; i <= j4; i++)
            {
                suijishux = Random.Range(-4, 4);
                suijishuz = Random.Range(0, 20);
                suijishutiji = Random.Range(0.5f, 2);
                yun2x = Random.Range(-4, 4);
                yun2z = Random.Range(0, 20);
                yun2tj = Random.Range(0.5f, 2);
                xuanzhuanjiaodu = Random.Range(0, 360);

                yun3x = Random.Range(-4, 4);
                yun3z = Random.Range(0, 20);
                yun3tj = Random.Range(0.5f, 2);

                yun4x = Random.Range(-4, 4);
                yun4z = Random.Range(0, 20);
                yun4tj = Random.Range(0.5f, 2);
                Vector3 aaa = new Vector3(pengzhuangwuti.transform.position.x + suijishux, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + suijishuz);
                Vector3 aab = new Vector3(pengzhuangwuti.transform.position.x + yun2x, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20+yun2z);
                Vector3 aac = new Vector3(pengzhuangwuti.transform.position.x + yun3x, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + yun3z);
                Vector3 aad = new Vector3(pengzhuangwuti.transform.position.x + yun4x, pengzhuangwuti.transform.position.y, pengzhuangwuti.transform.position.z + 20 + yun4z);
                Transform a1 = Instantiate(yunshi, aaa, pengzhuangwuti.transform.rotation);
                Transform a2 = Instantiate(yunshi2, aab, pengzhuangwuti.transform.rotation);
                Transform a3 = Instantiate(yunshi3, aac, pengzhuangwuti.transform.rotation);
                Transform a4 = Instantiate(yunshi4, aad, pengzhuangwuti.transform.rotation);
                a2.transform.rotation = Quaternion.Euler(0, xuanzhuanjiaodu, 0);
                a1.localScale = new Vector3(suijishutiji, 1, suijishutiji);
                a2.localScale = new Vector3(yun2tj, 1, yun2tj);
                a3.localScale = new Vector3(yun3tj, 1, yun3tj);
                a4.localScale = new Vector3(yun4tj, 1, yun4tj);
                a1.transform.parent = xmzx.transform;
                a2.transform.parent = xmzx.transform;
                a3.transform.parent = xmzx.transform;
                a4.transform.parent = xmzx.transform;
            }
            if (boshu > 2)
            {
                Destroy(xmzx.gameObject, 100);
            }
            boshu = boshu + 1;
            j4 = j4 + 1;
            // The coroutine ends after one wave. The next wave waits for the next marker.
            yield return 0;
        }
    }
}
