/*
 * Each test rebuilds changjing1 through Program.Start, drives it with the host's command lines,
 * and then checks the scene's objects, the HUD texts, the captured console output and the saved
 * record. Engine, Time and Application are static, so the constructor resets timeScale and
 * quitRequested, points PlayerPrefs at a fresh temporary file and redirects Console output to a
 * StringWriter, where sound lines and thrown messages land. The helpers place prefab copies at
 * chosen spots, find objects by name or by their parent wave, and jump the card onto the current
 * marker.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test builds changjing1 with example/'s builder and drives it as the host loop does.
public class GameTests : IDisposable
{
    /// <summary>
    /// GetTempFileName makes an empty file, so every key reads 0 until it is set.
    /// </summary>
    readonly string prefs = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.path = prefs;
        Time.timeScale = 1;
        Application.quitRequested = false;
        Console.SetOut(output);
        // LoadLevel clears the objects, coroutines and contacts left by an earlier test before it
        // builds the scene, and then one frame runs.
        Program.Start();
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    static scen1UI Ui { get { return GameObject.Find("Canvas").GetComponent<scen1UI>(); } }
    static ditushengcheng Map { get { return GameObject.Find("Cube").GetComponent<ditushengcheng>(); } }

    static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Command(line);
        }
    }

    static GameObject[] Named(string name)
    {
        return Engine.scene.Where(g => g.name == name).ToArray();
    }

    static GameObject[] Planets(string wave)
    {
        // Find runs once per object; a wave that is absent gives null there, and the query throws.
        return Engine.scene.Where(g => g.transform.parent == GameObject.Find(wave).transform).ToArray();
    }

    static Transform Place(Transform prefab, float x, float z, string name)
    {
        // The stub's Instantiate returns the clone's Transform and makes the clone active; the new
        // name lets Named find it apart from other clones.
        Transform t = UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.Euler(0, 0, 0));
        t.name = name;
        return t;
    }

    // The card jumps onto the marker at the track's edge, clear of the last wave's planets.
    static void Pass()
    {
        // Single throws unless exactly one object in the scene carries the marker tag; prefabs are
        // out of the scene and never count. At x 4.8 a unit box still overlaps the 10-wide marker,
        // since 2 × 4.8 = 9.6 < 11.
        float z = Engine.scene.Single(g => g.CompareTag("pengzhuang")).transform.position.z;
        GameObject.Find("Card").transform.position = new Vector3(4.8f, 0, z);
        Engine.Frame();
    }

    [Fact]
    public void PassingAMarkerLaysTheNextMarkerAndAWave()
    {
        Do("kaishi", "move 0 10");
        Assert.Equal(1, Map.boshu);
        Assert.Null(GameObject.Find("pengzhuang"));
        Assert.Equal(30, Named("shengchengpengzhuang(Clone)").Single().transform.position.z);
        var planets = Planets("xmz0").Select(g => g.transform.position).ToList();
        Assert.Equal(7, planets.Count);
        Assert.All(planets, p => Assert.True(p.x >= -4 && p.x <= 3 && p.z >= 30 && p.z <= 49));
    }

    [Fact]
    public void TheHudShowsTheWaveTheRecordAndTheDistanceSinceTheLastShot()
    {
        PlayerPrefs.SetInt("TestInt", 7);
        Program.Start();
        Do("kaishi", "move 0 13");
        Assert.Equal("第2行星", Ui.boshu.text);
        Assert.Equal("第7行星", Ui.zuiyuanxingcheng.text);
        // No missile has been fired yet, so the value is the whole z of 13; after firing at 13 and
        // moving to 14, it is 1.
        Assert.Equal(13, Ui.xiangweizhi.value, 3);
        Do("fashedaodan", "move 0 14");
        Assert.Equal(1, Ui.xiangweizhi.value, 3);
    }

    [Fact]
    public void APickupRaisesTheLevelAndGoes()
    {
        Place(Map.jiacheng, 0, 3, "pickup");
        Do("kaishi", "move 0 3");
        Assert.Equal("2", Ui.shengming.text);
        Assert.Empty(Named("pickup"));
    }

    [Fact]
    public void AHitCostsALevelAndAtLevelOneEndsTheGame()
    {
        // One level up first, to 2, so the first hit leaves level 1 and the second ends the run.
        Ui.shengji();
        Place(Map.yunshi, 0, 3, "planet");
        Place(Map.yunshi, 0, 6, "planet");
        Do("kaishi", "move 0 3");
        Assert.Contains("sound: bz", output.ToString());
        Assert.Equal("1", Ui.shengming.text);
        Assert.Single(Named("dengguang(Clone)"));
        Assert.Single(Named("btexiao(Clone)"));
        // 55 frames, or 1.1 s, after which the blast copy is gone while the game goes on.
        Do("wait 1.1");
        Assert.Empty(Named("btexiao(Clone)"));
        Assert.False(Ui.jieshujm.enabled);
        Do("move 0 6");
        Assert.True(Ui.jieshujm.enabled);
        Assert.Equal("行驶至第1行星", Ui.tongguanjishu.text);
        // With timeScale 0, the stub's frames move no bodies and check no contacts.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("TestInt"));
    }

    [Fact]
    public void AShorterRunNeverLowersTheRecord()
    {
        PlayerPrefs.SetInt("TestInt", 5);
        Program.Start();
        Ui.shouji();
        Assert.Equal("行驶至第1行星", Ui.tongguanjishu.text);
        Assert.Equal(5, PlayerPrefs.GetInt("TestInt"));
    }

    [Fact]
    public void FiringWaitsForFiveUnitsThenOneMissileFliesAndGoesAfterFiveSeconds()
    {
        // At z 4.8 the shot is refused, with a sound and no missile; at 5 one shot is made, and
        // the repeated command adds none.
        Do("kaishi", "move 0 4.8", "fashedaodan");
        Assert.Contains("sound: baozhayinxiao", output.ToString());
        Assert.Empty(Named("daodanA(Clone)"));
        Do("move 0 5", "fashedaodan", "fashedaodan");
        Transform missile = Named("daodanA(Clone)").Single().transform;
        Vector3 at = missile.position;
        Do("wait 1");
        // 50 frames later the missile is 20 further on: 0.4 a frame.
        Assert.Equal(20, missile.position.z - at.z, 1);
        Do("wait 3.9");
        Assert.Single(Named("daodanA(Clone)"));
        // By here about 4.94 s of frames have run since the shot, counting the two command frames
        // after it; 0.2 s more passes 5.
        Do("wait 0.2");
        Assert.Empty(Named("daodanA(Clone)"));
    }

    [Fact]
    public void VolleysGrowWithTheLevelUpToFourAndEachMissileHeadsForItsAimPoint()
    {
        int[][] launchers = { new[] { 1 }, new[] { 2, 3 }, new[] { 1, 4, 5 }, new[] { 1, 2, 3, 4, 5 } };
        // x over z, rounded, compares headings whatever the speed.
        Func<Vector3, double> slope = v => Math.Round(v.x / v.z, 3);
        Do("kaishi");
        for (int level = 1; level <= 4; level++)
        {
            int before = Named("daodanA(Clone)").Length;
            // Each round goes 5 further, so the five-unit wait is met again.
            Do("move 0 " + 5 * level, "fashedaodan");
            var aims = launchers[level - 1].Select(i => slope(GameObject.Find("fangxiang" + i).transform.position - GameObject.Find("fasheqi" + i).transform.position));
            // Skip(before) keeps just this round's missiles, as the scene list grows at its end in
            // order of creation.
            var flights = Named("daodanA(Clone)").Skip(before).Select(g => slope(g.GetComponent<Rigidbody>().velocity));
            Assert.Equal(aims.OrderBy(s => s), flights.OrderBy(s => s));
            Ui.shengji();
        }
        // The loop's last call and this one both start at level 4, and the text stays 4.
        Ui.shengji();
        Assert.Equal("4", Ui.shengming.text);
    }

    [Fact]
    public void ShipCShowsModelCAloneAndFiresItsMissileWith200()
    {
        Do("jcjm", "syzjC");
        Assert.Equal(new[] { "chuanjianC" }, "ABCDE".Select(c => GameObject.Find("chuanjian" + c)).Where(g => g != null).Select(g => g.name));
        Assert.True(Ui.zhujie.enabled);
        Assert.False(Ui.jianchuan.enabled);
        Do("kaishi", "move 0 5", "fashedaodan");
        // Under the stub's AddForce a push gives force × 0.02, so 200 × 0.02 = 4.
        Assert.Equal(4, Named("daodanC(Clone)").Single().GetComponent<Rigidbody>().velocity.z, 3);
    }

    [Fact]
    public void MissileALeavesThePlanetAndMissileBRemovesItAndItself()
    {
        Place(Map.yunshi, 0, 9, "planetA");
        Do("kaishi", "move 0 5", "fashedaodan", "wait 0.3");
        Assert.Single(Named("guang(Clone)"));
        Assert.Single(Named("yinxiao(Clone)"));
        Assert.Single(Named("daodanA(Clone)"));
        Do("wait 5");
        Assert.Empty(Named("guang(Clone)"));
        Assert.Empty(Named("yinxiao(Clone)"));
        Assert.Single(Named("planetA"));

        Place(Map.yunshi, 2, 14, "planetB");
        Do("syzjB", "move 2 10", "fashedaodan", "wait 0.5");
        Assert.Empty(Named("daodanB(Clone)"));
        Assert.Single(Named("btexiao(Clone)"));
        Assert.Single(Named("planetB"));
        Do("wait 1");
        Assert.Empty(Named("planetB"));
    }

    [Fact]
    public void MenusOpenAndCloseQuitAndReturnToANewScene()
    {
        Do("jcjm");
        Assert.True(Ui.jianchuan.enabled && !Ui.zhujie.enabled);
        Do("jchzj");
        Assert.True(Ui.zhujie.enabled && !Ui.jianchuan.enabled);
        Do("kaishi");
        Assert.True(Ui.youxi.enabled && !Ui.zhujie.enabled);
        Do("jieshu");
        Assert.True(Ui.tuichujm.enabled);
        Do("qxtc");
        Assert.False(Ui.tuichujm.enabled || Application.quitRequested);
        Do("qrtc");
        Assert.True(Application.quitRequested);
        Application.quitRequested = false;
        Do("js");
        Assert.True(Application.quitRequested);

        scen1UI ended = Ui;
        ended.shouji();
        Do("fanhui");
        Assert.Equal(1, Time.timeScale);
        // fanhui loads a new scene, so Find gives another scen1UI, while ended still points at the
        // removed one.
        Assert.NotSame(ended, Ui);
        Assert.True(Ui.zhujie.enabled && !Ui.jieshujm.enabled);
        Assert.Equal("第1行星", Ui.zuiyuanxingcheng.text);
    }

    [Fact]
    public void TheShipSnapsOntoTheCardAndTheCameraEasesAfterIt()
    {
        Do("move 1 2");
        Assert.Equal("(1.0, 0.0, 2.0)", GameObject.Find("Cube").transform.position.ToString());
        // The start's frame and 12 more, each 0.1 from z -1.
        Assert.Equal(0.3, GameObject.Find("Main Camera").transform.position.z, 3);
    }

    [Fact]
    public void PickupsSpinAndSweepersTurnBackPastTheEdge()
    {
        Transform pickup = Place(Map.jiacheng, 0, 100, "pickup");
        Transform sweeper = Place(Map.yunshi2, 3.5f, 200, "sweeper");
        Do("wait 2");
        // Only the y parts of the turns are compared, after 100 frames.
        Assert.Equal(Quaternion.Euler(0, 20, 0).y, pickup.rotation.y, 3);
        Assert.Equal(2.5, sweeper.position.x, 1);
    }

    [Fact]
    public void WavesGrowByTierAndOnlyTheFirstThreeStay()
    {
        Map.boshu = 2;
        Pass();
        Pass();
        // wait 100.1 is 5005 frames.
        Do("wait 100.1");
        Assert.NotNull(GameObject.Find("xmz2"));
        Assert.Null(GameObject.Find("xmz3"));

        // The wave after the tenth marker is the first of tier two, and the tenth lays no other.
        Map.boshu = 9;
        Pass();
        Do("wait 1");
        Assert.Null(GameObject.Find("xmz10"));
        // "destroyed" would appear if anything read gameObject of a removed object, since the
        // stub's exception message holds that word.
        Assert.DoesNotContain("destroyed", output.ToString());
        Pass();
        Assert.Equal(12, Planets("xmz10").Length);
        Assert.Contains(Planets("xmz10"), g => g.name == "yunshi2(Clone)");
        Pass();
        Assert.Equal(14, Planets("xmz11").Length);
    }
}
