using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine and the game keep static state: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play {
    protected Play() {
        Engine.Clear();
        PlayerMove.HP = 10;
        ScoreManeger.Score = 0;
        ScoreManeger.Nextlvl = 150;
    }

    protected static void Seconds(float seconds) => Engine.Step((int)MathF.Round(seconds / Engine.step));

    protected static void Hold(KeyCode key, float seconds) {
        Input.keys.Add(key);
        Seconds(seconds);
        Input.keys.Remove(key);
        Engine.Step();
    }
}

// The level that example/ builds, after its first step.
public abstract class LevelPlay : Play {
    protected GameObject player;
    protected Transform hand;

    protected LevelPlay() {
        Level.Build();
        Engine.Step();
        player = GameObject.Find("Player");
        hand = player.transform.Find("Main Camera");
    }

    // Walks forward onto the pistol on the floor until it is held.
    protected void Arm() {
        Input.axes["Vertical"] = 1;
        Seconds(0.5f);
        Input.axes.Clear();
        Engine.Step(2);
    }

    // Drops a pickup of the named item onto the player.
    protected void Give(string name) {
        Object.Instantiate(Resources.Load<GameObject>(name), player.transform.position, Quaternion.identity);
        Engine.Step(4);
    }

    // Presses Fire1 for one step, then waits for the bullet to land.
    protected static void Fire(int presses) {
        for (int i = 0; i < presses; i++) {
            Input.buttons.Add("Fire1");
            Engine.Step();
            Input.buttons.Remove("Fire1");
            Seconds(0.4f);
        }
    }

    // The target breaks at the last of this many shots, not before.
    protected static void Breaks(GameObject target, int shots) {
        Fire(shots - 1);
        Assert.True(target != null);
        Fire(1);
        Assert.True(target == null);
    }

    protected void Stand(float x, float z, GameObject target) {
        player.transform.position = new Vector3(x, 0, z);
        player.transform.rotation = Quaternion.LookRotation(target.transform.position - player.transform.position);
    }

    // A bullet put inside the target, as one that has just reached it.
    protected static void Hit(GameObject target) {
        Object.Instantiate(Level.Bullet, target.transform.position, Quaternion.identity);
        Seconds(0.1f);
    }

    // The new components of a type that come into the scene, with the time each came.
    protected static List<(float time, T made)> Made<T>(float seconds) {
        var seen = new HashSet<T>(Engine.Find<T>());
        var times = new List<(float, T)>();
        for (int i = 0; i < MathF.Round(seconds / Engine.step); i++) {
            Engine.Step();
            foreach (var t in Engine.Find<T>())
                if (seen.Add(t)) times.Add((Time.realtimeSinceStartup, t));
        }
        return times;
    }
}
