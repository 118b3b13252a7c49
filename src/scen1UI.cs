/*
 * Runs the game's screens and firing rules: Start stops the sounds, shows only the main canvas and
 * loads the saved best wave, while Update measures how far feiji has moved along z since the last
 * shot and unlocks firing after 5 units. jibie (1 to 4) picks which zidanfashe volley fashedaodan
 * fires and also serves as the life count, so shouji at 1 calls youxijieshu, which saves a new
 * best to PlayerPrefs and freezes time until fanhui reloads the scene. Volleys and craft choices
 * both reach zidanfashe on the object named "Cube".
 */
using UnityEngine;
using UnityEngine.UI;  

public class scen1UI : MonoBehaviour {
    public Transform feiji;
    public float weiyiliang;
    public Slider xiangweizhi;
    /// <summary>
    /// xiangweiweiyi is feiji's z at the last shot; dangqianweiyi is the distance travelled since
    /// then, and it drives the xiangweizhi slider.
    /// </summary>
    public float dangqianweiyi, xiangweiweiyi;

    /// <summary>
    /// Fire-ready flag: Update sets it once dangqianweiyi reaches 5, and only a shot in fashedaodan
    /// clears it.
    /// </summary>
    public bool kongzhiqi;
    public int jibie;
    public Text shengming;
    public Text tongguanjishu;  // 通关信息
    public Text zuiyuanxingcheng;  // 最远行程

    public AudioSource kaishiyinxiao, dianjiyinxiao, baozhayinxiao, jieshuyinxiao, shengjiyinxiao;  // 音效

    public Canvas youxi, zhujie, jianchuan, jieshujm, tuichujm;
    public Text boshu;
    public int boshus;

    public int dmax;  //地图最大值

	// Use this for initialization
	void Start () {

        // 音效
        kaishiyinxiao.Stop();
        dianjiyinxiao.Stop();
        baozhayinxiao.Stop();
        shengjiyinxiao.Stop();
        // GetInt returns 0 when the key has never been saved, so a first run shows 0 as the best.
        dmax = PlayerPrefs.GetInt("TestInt");
        zuiyuanxingcheng.text = "第" + dmax + "行星";

        tuichujm.enabled = false;  // 退出界面
        youxi.enabled = false;
        zhujie.enabled = true;  // 主界面
        jianchuan.enabled = false;  // 选择剑船界面
        jieshujm.enabled = false;

        kongzhiqi = false;
        dangqianweiyi = 0;
        xiangweiweiyi = 0;

        jibie = 1;
	}
	
    void Update () {
        // 地图
        boshus = GameObject.Find("Cube").GetComponent<ditushengcheng>().boshu + 1;
        boshu.text = "第" + boshus + "行星";

        weiyiliang = feiji.transform.position.z;
        dangqianweiyi = weiyiliang - xiangweiweiyi;
        xiangweizhi.value = dangqianweiyi;
        // Example: last shot at z = 10 and feiji now at z = 15 gives 5, so firing unlocks; nothing
        // here clears the flag, so it stays set even if the distance later falls below 5.
        if (dangqianweiyi >= 5)
        {
            kongzhiqi = true;
        }
	}

    // 发射导弹
    public void fashedaodan()
    {
        baozhayinxiao.Play(); // 播放声音
        if (kongzhiqi) {
            if (jibie == 1) {
                GameObject.Find("Cube").GetComponent<zidanfashe>().Daodan1();  // 实现调用发射炮弹
            }
            if (jibie == 2) {
                GameObject.Find("Cube").GetComponent<zidanfashe>().Daodan2();
            }
            if (jibie == 3) {
                GameObject.Find("Cube").GetComponent<zidanfashe>().Daodan3();
            }
            if (jibie == 4)
            {
                GameObject.Find("Cube").GetComponent<zidanfashe>().Daodan4();
            }
            // Moving the baseline to the current z restarts the 5-unit count from here.
            dangqianweiyi = 0;
            xiangweiweiyi = weiyiliang;
            kongzhiqi = false;
        }
    }

    // 升级导弹
    public void shengji()
    {
        shengjiyinxiao.Play();
        if (jibie < 4) {
            jibie++;
        }else if(jibie == 4)
        {
            jibie = 4;
        }
        shengming.text = jibie.ToString();
    }
    public void shouji()
    {
        if (jibie > 1) {
            jibie--;
        } else if(jibie <= 1)
        {
            // At level 1 a hit ends the game instead of lowering the level, so jibie never drops
            // below 1.
            youxijieshu();
        }
        shengming.text = jibie.ToString();
    }


    // 游戏退出
    public void jieshu()
    {
        dianjiyinxiao.Play();
        tuichujm.enabled = true;
    }
    // 确认退出
    public void qrtc()
    {
        dianjiyinxiao.Play();
        Application.Quit();

    }
    // 取消退出
    public void qxtc()
    {
        dianjiyinxiao.Play();
        tuichujm.enabled = false;
    }
    // 开始游戏
    public void kaishi()
    {
        kaishiyinxiao.Play();
        youxi.enabled = true;
        zhujie.enabled = false;
    }
    // 选择剑(船)界面
    public void jcjm()
    {
        dianjiyinxiao.Play();
        jianchuan.enabled = true;
        zhujie.enabled = false;
    }
    // 返回主界面
    public void jchzj()
    {
        dianjiyinxiao.Play();
        zhujie.enabled = true;
        jianchuan.enabled = false;
    }
    // 修改子弹炮型为A，并返回主界面
    public void syzjA()
    {
        dianjiyinxiao.Play();
        GameObject.Find("Cube").GetComponent<zidanfashe>().Cj1();
        zhujie.enabled = true;
        jianchuan.enabled = false;

    }
    // 修改子弹炮型为B，并返回主界面
    public void syzjB()
    {
        dianjiyinxiao.Play();
        GameObject.Find("Cube").GetComponent<zidanfashe>().Cj2();
        zhujie.enabled = true;
        jianchuan.enabled = false;

    }
    // 修改子弹炮型为C，并返回主界面
    public void syzjC()
    {
        dianjiyinxiao.Play();
        GameObject.Find("Cube").GetComponent<zidanfashe>().Cj3();
        zhujie.enabled = true;
        jianchuan.enabled = false;

    }
    // 修改子弹炮型为D，并返回主界面
    public void syzjD()
    {
        dianjiyinxiao.Play();
        GameObject.Find("Cube").GetComponent<zidanfashe>().Cj4();
        zhujie.enabled = true;
        jianchuan.enabled = false;

    }
    // 修改子弹炮型为E，并返回主界面
    public void syzjE()
    {
        dianjiyinxiao.Play();
        GameObject.Find("Cube").GetComponent<zidanfashe>().Cj5();
        zhujie.enabled = true;
        jianchuan.enabled = false;

    }






    // 游戏结束
    public void youxijieshu()
    {
        if (boshus > dmax)
        {
            dmax = boshus;
            PlayerPrefs.SetInt("TestInt", dmax);
        }

        tongguanjishu.text = "行驶至第" + boshus + "行星";
        jieshujm.enabled = true;
        // timeScale 0 halts physics and Time.deltaTime-driven motion while the end canvas is
        // shown.
        Time.timeScale = 0;

    }
    public void fanhui()
    {
        dianjiyinxiao.Play();
        // timeScale is global and survives the scene load, so it has to be reset before reloading
        // or the new scene would start frozen.
        Time.timeScale = 1;
        Application.LoadLevel("changjing1");
    }
}
