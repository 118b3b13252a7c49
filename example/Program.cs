// The host's part, in place of the engine: builds the scene changjing1, runs its frames and takes
// the player's typed input, a line at a time, printing a status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// A first word found here is passed by name to the scen1UI on Canvas; Engine.Send does nothing
    /// when scen1UI has no such method, so this list alone decides which words reach it.
    /// </summary>
    static readonly string[] buttons = { "kaishi", "jcjm", "jchzj", "syzjA", "syzjB", "syzjC", "syzjD", "syzjE", "fashedaodan", "jieshu", "qxtc", "qrtc", "fanhui" };

    public static void Main()
    {
        Start();
        string line;
        // quitRequested is checked before each read, so once a command calls Application.Quit no
        // further line is read; at end of input ReadLine gives null, which also ends the loop.
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(Status());
        }
    }

    /// <summary>Registers changjing1 and loads it, then shows its first frame.</summary>
    public static void Start()
    {
        Application.levels["changjing1"] = changjing1.Build;
        Application.LoadLevel("changjing1");
        Engine.Frame();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (buttons.Contains(words[0]))
        {
            Engine.Send(GameObject.Find("Canvas").GetComponent<scen1UI>(), words[0]);
            Engine.Frame();
        }
        else if (words[0] == "js")
        {
            Engine.Send(GameObject.Find("Cube").GetComponent<zidanfashe>(), words[0]);
            Engine.Frame();
        }
        else if (words[0] == "move" && words.Length == 3)
        {
            // The card goes at 10 units a second of unscaled time.
            Transform card = GameObject.Find("Card").transform;
            // y stays the card's own; x and z are read with the invariant culture, so decimals
            // take a point, never a comma, as in "move 0 4.8".
            Vector3 to = new Vector3(Number(words[1]), card.position.y, Number(words[2]));
            do
            {
                // 0.2 a frame at 0.02 s a frame: from z 0, "move 0 10" runs about 50 frames, the
                // last landing exactly on the target because MoveTowards returns the target itself
                // once it is within 0.2, and that ends the loop; the do-while still runs one frame
                // when the card is already there.
                card.position = Vector3.MoveTowards(card.position, to, 0.2f);
                Engine.Frame();
            } while (card.position.x != to.x || card.position.z != to.z);
        }
        else if (words[0] == "wait" && words.Length == 2)
        {
            // Frames are counted, not seconds: "wait 1.1" runs 55 frames even while timeScale is 0
            // and Time.time stands still.
            for (int i = 0; i < Math.Round(Number(words[1]) / 0.02); i++)
            {
                Engine.Frame();
            }
        }
        else if (words[0] == "list")
        {
            foreach (GameObject g in Engine.scene)
            {
                Console.WriteLine(g.name + " " + g.tag + " " + g.transform.position);
            }
        }
        else
        {
            Console.WriteLine("unknown: " + line);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string Status()
    {
        scen1UI ui = GameObject.Find("Canvas").GetComponent<scen1UI>();
        var shown = new[] { ui.youxi, ui.zhujie, ui.jianchuan, ui.jieshujm, ui.tuichujm }.Where(c => c.enabled).Select(c => c.name);
        return string.Format(CultureInfo.InvariantCulture, "t={0:F2} ship={1} shown={2} boshu={3} shengming={4} zuiyuanxingcheng={5} tongguanjishu={6} slider={7:F1}",
            Time.time, ui.feiji.position, string.Join(",", shown), ui.boshu.text, ui.shengming.text, ui.zuiyuanxingcheng.text, ui.tongguanjishu.text, ui.xiangweizhi.value);
    }
}
