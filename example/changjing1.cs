// The scene changjing1, built in code on the engine stand-in: the host's part, as the engine's scene
// file would be. Missing art is a blank placeholder: an object with no mesh.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class changjing1
{
    public static void Build()
    {
        // The printed card that the camera tracks; the host's `move` moves it.
        GameObject card = new GameObject("Card");

        GameObject ship = Body("Cube", "Untagged", new Vector3(1, 1, 1), false);
        ship.AddComponent<gensui>().zhujian = card.transform;

        ditushengcheng map = ship.AddComponent<ditushengcheng>();
        map.btexiao = Prefab(new GameObject("btexiao"));
        map.dengguang = Prefab(new GameObject("dengguang"));
        map.jiacheng = Prefab(Body("jiacheng", "shengji", new Vector3(1, 1, 1), true));
        map.jiacheng.gameObject.AddComponent<xuanzhuan>();
        map.shengchengpengzhuang = Prefab(Marker("shengchengpengzhuang"));
        map.yunshi = Prefab(Body("yunshi", "yunshia", new Vector3(1, 1, 1), false));
        map.yunshi2 = Prefab(Body("yunshi2", "yunshia", new Vector3(1, 1, 1), false));
        map.yunshi3 = Prefab(Body("yunshi3", "yunshia", new Vector3(1, 1, 1), false));
        map.yunshi4 = Prefab(Body("yunshi4", "yunshia", new Vector3(1, 1, 1), false));
        map.yunshi2.gameObject.AddComponent<yidongzhangai1>();
        map.yunshi4.gameObject.AddComponent<yidongzhangai1>();
        Parts<AudioSource>(map, "bz");

        // Launcher 1 in the middle of the nose, 2 and 3 beside it, 4 and 5 outside them; each aim
        // point lies 5 units ahead, fanned a little.
        zidanfashe gun = ship.AddComponent<zidanfashe>();
        int[] across = { 0, -1, 1, -2, 2 };
        Type[] scripts = { typeof(zidan), typeof(zidan2), typeof(zidan3), typeof(zidan4), typeof(zidan5) };
        for (int i = 0; i < 5; i++)
        {
            string letter = "ABCDE".Substring(i, 1);
            Set(gun, "fasheqi" + (i + 1), Child(ship, "fasheqi" + (i + 1), new Vector3(0.3f * across[i], 0, 1)).transform);
            Set(gun, "fangxiang" + (i + 1), Child(ship, "fangxiang" + (i + 1), new Vector3(0.6f * across[i], 0, 6)).transform);
            Set(gun, "chuanjian" + letter, Child(ship, "chuanjian" + letter, new Vector3(0, 0, 0)));

            GameObject missile = Body("daodan" + letter, "Untagged", new Vector3(0.2f, 0.2f, 0.2f), false);
            missile.AddComponent<Rigidbody>();
            Component script = missile.AddComponent(scripts[i]);
            foreach (string effect in new[] { "guang", "yinxiao", "btexiao" })
            {
                script.GetType().GetField(effect)?.SetValue(script, Prefab(new GameObject(effect)));
            }
            Set(gun, "daodan" + letter, Prefab(missile));
        }

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -1);
        camera.AddComponent<shexianggensui>().zhuti = ship.transform;

        scen1UI ui = new GameObject("Canvas").AddComponent<scen1UI>();
        ui.feiji = ship.transform;
        Parts<Slider>(ui, "xiangweizhi");
        Parts<Text>(ui, "shengming", "tongguanjishu", "zuiyuanxingcheng", "boshu");
        ui.shengming.text = "1";
        Parts<AudioSource>(ui, "kaishiyinxiao", "dianjiyinxiao", "baozhayinxiao", "jieshuyinxiao", "shengjiyinxiao");
        Parts<Canvas>(ui, "youxi", "zhujie", "jianchuan", "jieshujm", "tuichujm");

        Marker("pengzhuang").transform.position = new Vector3(0, 0, 10);
    }

    // A box collider of the given size.
    static GameObject Body(string name, string tag, Vector3 size, bool trigger)
    {
        GameObject g = new GameObject(name);
        g.tag = tag;
        g.transform.localScale = size;
        g.AddComponent<Collider>().isTrigger = trigger;
        return g;
    }

    // A trigger across the whole track, x -5..5, that lays the next wave.
    static GameObject Marker(string name)
    {
        return Body(name, "pengzhuang", new Vector3(10, 1, 1), true);
    }

    static Transform Prefab(GameObject g)
    {
        Engine.Prefab(g);
        return g.transform;
    }

    static GameObject Child(GameObject parent, string name, Vector3 offset)
    {
        GameObject g = new GameObject(name);
        g.transform.position = parent.transform.position + offset;
        g.transform.parent = parent.transform;
        return g;
    }

    static void Set(object script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }

    // Each field gets a component on an object named after it.
    static void Parts<T>(object script, params string[] fields) where T : Component
    {
        foreach (string field in fields)
        {
            Set(script, field, new GameObject(field).AddComponent<T>());
        }
    }
}
