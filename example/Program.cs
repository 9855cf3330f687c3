// Plays the level as a player would: walks onto the pistol, takes it in hand and shoots the
// training dummy until it breaks and a new one comes. Every value printed is read from the game.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
    public static void Main() {
        Level.Build();
        var camera = GameObject.Find("Player/Main Camera").transform;
        var spawn = GameObject.Find("DummySpawn").transform;
        var score = GameObject.Find("Canvas/Score").GetComponent<Text>();
        var hp = GameObject.Find("Canvas/HP").GetComponent<Slider>();
        var bullets = new HashSet<Bullet>();
        string shown = null;
        int items = 0, broken = 0;
        bool held = false, dummy = false;
        for (int frame = 0; frame < 600 && !(broken == 1 && dummy); frame++) {
            // Walk until something is picked up, then fire one shot every 0.2 s at the dummy.
            Input.axes["Vertical"] = items == 0 ? 1 : 0;
            if (held && dummy && frame % 10 == 0) Input.buttons.Add("Fire1");
            else Input.buttons.Remove("Fire1");
            Engine.Step();

            string t = $"[{Time.realtimeSinceStartup:F2}s]";
            if (Inv.list.Count != items) {
                items = Inv.list.Count;
                Console.WriteLine($"{t} Picked up {Inv.list[items - 1].prefab_gun}; items: {items}");
            }
            if (!held && camera.childCount > 0) {
                held = true;
                Console.WriteLine($"{t} Holding {Inv.CurGun}");
            }
            foreach (var b in Engine.Find<Bullet>())
                if (bullets.Add(b)) Console.WriteLine($"{t} Shot from {b.transform.position}");
            if (dummy != spawn.childCount > 0) {
                dummy = !dummy;
                if (!dummy) broken++;
                Console.WriteLine($"{t} Dummy {(dummy ? "stands at " + spawn.GetChild(0).position : "broken")}");
            }
            if (shown != $"{score.text}, HP: {hp.value}") {
                shown = $"{score.text}, HP: {hp.value}";
                Console.WriteLine($"{t} {shown}");
            }
        }
    }
}
