/*
 * Drives the built level through the host's stepping engine to check each enemy kind and the
 * canvas around it. For each enemy it checks how it reacts to hits, how many player shots break
 * it, what it drops and what it adds to ScoreManeger.Score. It also checks the spawners that bring
 * broken enemies back, the score-driven scene change and the pause menu. Every test starts from
 * the level that LevelPlay's constructor builds, and most first call Arm so the player holds the
 * pistol. Hits come either from real Fire presses through Breaks, or from bullets put straight on
 * the target through Hit.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class EnemyTests : LevelPlay {
    /// <summary>
    /// Dummy and Mob are looked up on each use, since a respawn puts a new child under the spawner
    /// and a kept reference would be the destroyed one.
    /// </summary>
    GameObject Dummy => GameObject.Find("DummySpawn").transform.GetChild(0).gameObject;
    GameObject Mob => GameObject.Find("MobSpawn").transform.GetChild(0).gameObject;

    /// <summary>
    /// A pickup lying in the world has no parent, unlike one held under the camera; SingleOrDefault
    /// throws if two such items with the same name lie around.
    /// </summary>
    static Item Dropped(string name) => Engine.Find<Item>().SingleOrDefault(i => i.prefab_gun == name && i.transform.parent == null);

    [Fact]
    public void TrainingDummy() {
        Arm();
        var dummy = Dummy;
        var mesh = dummy.transform.Find("MaleDummy_Mesh").GetComponent<Renderer>();
        var normal = mesh.material;
        Input.buttons.Add("Fire1");
        Engine.Step();
        Input.buttons.Clear();
        // The bullet needs some steps to travel from the player to the dummy, so this waits up to
        // 20 steps for the material to change; the assert below fails if it never does.
        for (int i = 0; i < 20 && mesh.material == normal; i++) Engine.Step();
        Assert.Same(dummy.GetComponent<Dummy>().matDamage, mesh.material);
        // After 0.1 s the damage flash is over and the first material is back.
        Seconds(0.1f);
        Assert.Same(normal, mesh.material);
        // The shot above was the first of the five hits a dummy takes (DummySpawner breaks a fresh
        // one with 5), so four more shots finish it.
        Breaks(dummy, 4);
        Assert.Equal(1, ScoreManeger.Score);
    }

    [Fact]
    public void OneHitPerBurstOfBullets() {
        var dummy = Dummy;
        // Two bullets at once count as one hit, at most one per 0.05 s.
        for (int i = 0; i < 4; i++) {
            Object.Instantiate(Level.Bullet, dummy.transform.position, Quaternion.identity);
            Hit(dummy);
        }
        // Eight bullets in four bursts counted as four hits, one short of the five that break a
        // dummy, so one more single bullet is enough.
        Assert.True(dummy != null);
        Hit(dummy);
        Assert.True(dummy == null);
    }

    [Fact]
    public void DummySpawner() => Respawns(GameObject.Find("DummySpawn").transform, 5, 3);

    // The spawner's one child, broken by bullets, comes back after this many seconds, not before.
    static void Respawns(Transform spawn, int hits, float seconds) {
        Assert.Equal(1, spawn.childCount);
        for (int i = 0; i < hits; i++) Hit(spawn.GetChild(0).gameObject);
        Assert.Equal(0, spawn.childCount);
        // Checks on both sides of the delay: 0.2 s early the spawner is still empty, and the next
        // 0.2 s brings the child back.
        Seconds(seconds - 0.2f);
        Assert.Equal(0, spawn.childCount);
        Seconds(0.2f);
        Assert.Equal(1, spawn.childCount);
    }

    [Fact]
    public void Soldier() {
        Arm();
        var soldier = Mob;
        // MobSpawner shows the soldier starts at (40, 0, 0), so the player stands 15 units from it
        // along z.
        Stand(40, 15, soldier);
        var shots = Made<EnemyBull>(2.5f);
        // The soldier closes in and stops at about 10 units; a forward z of 1 means it faces
        // straight down +z at the player.
        Assert.InRange((soldier.transform.position - player.transform.position).magnitude, 9.9f, 10);
        Assert.Equal(1, soldier.transform.forward.z, 2);
        // Bursts of three shots 0.1 s apart, then 1 s of quiet.
        Assert.InRange(shots[1].time - shots[0].time, 0.09f, 0.13f);
        Assert.InRange(shots[2].time - shots[1].time, 0.09f, 0.13f);
        Assert.InRange(shots[3].time - shots[2].time, 0.99f, 1.03f);
        Assert.InRange(shots[4].time - shots[3].time, 0.09f, 0.13f);
        // The player started at 10 HP, so at least one enemy shot landed.
        Assert.True(PlayerMove.HP < 10);
        Breaks(soldier, 3);
        Assert.NotNull(Dropped("WeaponR"));
        // Three shots break the soldier, it leaves a rifle pickup in the world and adds 15 to the
        // score.
        Assert.Equal(15, ScoreManeger.Score);
    }

    [Fact]
    public void ShieldBearer() {
        Arm();
        var shieldMan = GameObject.Find("ShieldMan");
        Stand(-40, 14, shieldMan);
        Seconds(5);
        // Over 5 s the bearer walks up to about 1 unit away and costs the player exactly one HP.
        Assert.InRange((shieldMan.transform.position - player.transform.position).magnitude, 1, 1.1f);
        Assert.Equal(9, PlayerMove.HP);
        // Moves the player 12 units further along z from where the bearer stopped, still facing
        // it, before the three breaking shots.
        Stand(-40, shieldMan.transform.position.z + 12, shieldMan);
        Breaks(shieldMan, 3);
        Assert.NotNull(Dropped("FAKlow"));
        Assert.Equal(10, ScoreManeger.Score);
    }

    [Fact]
    public void Turret() {
        Arm();
        var turret = GameObject.Find("Turret");
        var weapon = turret.transform.Find("Base/Pylon/Weapon");
        Stand(0, -30, turret);
        var shots = Made<EnemyBull>(2);
        // Aimed at the player, the weapon faces +z and fires 3 or 4 times in 2 s, 0.6 s apart,
        // each bullet starting 0.6 units along x from the one before.
        Assert.Equal(1, weapon.forward.z, 2);
        Assert.InRange(shots.Count, 3, 4);
        Assert.InRange(shots[1].time - shots[0].time, 0.6f, 0.63f);
        Assert.Equal(0.6f, shots[1].made.transform.position.x - shots[0].made.transform.position.x, 2);
        // A wall between: the ray misses the player, so no shot.
        var wall = new GameObject("Wall");
        wall.transform.position = new Vector3(0, 0, -34);
        wall.AddComponent<BoxCollider>();
        Assert.Empty(Made<EnemyBull>(1.5f));
        Object.Destroy(wall);
        // One step so the engine can take the destroyed wall away before the player's shots go
        // down the same line.
        Engine.Step();
        Breaks(turret, 5);
        // The turret takes five shots and adds 20 to the score.
        Assert.Equal(20, ScoreManeger.Score);
    }

    [Fact]
    public void BreakableShield() {
        Arm();
        var shield = GameObject.Find("Shield");
        Stand(-6, 3, shield);
        Breaks(shield, 3);
        // A shield breaks after three shots but adds nothing to the score.
        Assert.Equal(0, ScoreManeger.Score);
    }

    [Fact]
    public void MobSpawner() {
        var spawn = GameObject.Find("MobSpawn").transform;
        Assert.Equal(new Vector3(40, 0, 0), Mob.transform.position);
        // A mob needs 3 hits and returns after 5 s.
        Respawns(spawn, 3, 5);
        // One more second with nothing shot: the spawner still has only its one child.
        Seconds(1);
        Assert.Equal(1, spawn.childCount);
    }

    [Fact]
    public void Score() {
        var text = GameObject.Find("Canvas/Score").GetComponent<Text>();
        ScoreManeger.Score = 150;
        PlayerMove.HP = 3;
        Engine.Step();
        // A score of 150 equals Nextlvl, set in Play's constructor, so the scene stays the unnamed
        // one; at 151 LevelInf loads and HP is reset to 10.
        Assert.Equal("Score: 150", text.text);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        ScoreManeger.Score = 151;
        Engine.Step();
        Assert.Equal("LevelInf", SceneManager.GetActiveScene().name);
        Assert.Equal(10, PlayerMove.HP);
        SceneManager.LoadScene("Level1");
        ScoreManeger.Score = 500;
        Engine.Step();
        // After that first switch, a score of 500 in Level1 causes no scene change.
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        // A new game goes on to LevelInf again.
        GameObject.Find("Canvas/Pause").GetComponent<SceneManag>().PlayPressed();
        ScoreManeger.Score = 151;
        Engine.Step();
        Assert.Equal("LevelInf", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuAndPause() {
        var pause = GameObject.Find("Canvas/Pause").GetComponent<SceneManag>();
        // Escape held 0.5 s still toggles only once: pause shows Restart and Exit, frees the
        // cursor and turns player movement off.
        Hold(KeyCode.Escape, 0.5f);
        Assert.True(pause.transform.Find("Restart").gameObject.activeSelf);
        Assert.True(pause.transform.Find("Exit").gameObject.activeSelf);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(player.GetComponent<PlayerMove>().enabled);
        // A short second press closes the menu and undoes all three.
        Hold(KeyCode.Escape, 0.04f);
        Assert.False(pause.transform.Find("Restart").gameObject.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(player.GetComponent<PlayerMove>().enabled);
        ScoreManeger.Score = 40;
        PlayerMove.HP = 2;
        pause.PlayPressed();
        // PlayPressed resets score to 0 and HP to 10 and loads Level1; the other buttons load
        // Tutorial and Menu, and ExitPressed sets Application.quitAsked.
        Assert.Equal((0, 10, "Level1"), (ScoreManeger.Score, PlayerMove.HP, SceneManager.GetActiveScene().name));
        pause.TrainPressed();
        Assert.Equal("Tutorial", SceneManager.GetActiveScene().name);
        pause.GoMenuPressed();
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        pause.ExitPressed();
        Assert.True(Application.quitAsked);
    }
}
