// Builds the level in code, as its scene file would, with blank placeholder art.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build creates every object at once. Templates are made in the scene and then pulled out of it by
/// Engine.Prefab. The level's own objects are placed afterwards, some as Instantiate copies of
/// those templates. A second call adds a second copy of everything.
/// </summary>
public static class Level {
    /// <summary>
    /// Build sets both of these. They are templates, not scene objects, and the shooting components
    /// receive one of them in their bullet field.
    /// </summary>
    public static GameObject Bullet, EnemyBullet;

    /// <summary>
    /// The position is set after SetParent, so x, y and z are offsets from the parent. SetParent
    /// keeps the world pose, so setting it first would make them world coordinates.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0) {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Body(GameObject go, float x, float y, float z) {
        go.AddComponent<Rigidbody>();
        go.AddComponent<BoxCollider>().size = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The Renderer sits on a child named MaleDummy_Mesh. The returned root is the object that
    /// later gets the collider and the behaviour.
    /// </summary>
    static GameObject Mesh(GameObject go) {
        Make("MaleDummy_Mesh", go).AddComponent<Renderer>().material = new Material();
        return go;
    }

    // A pickup: Item, collider and body on the root; what it does on its first child.
    static GameObject Weapon(string name, int num) {
        var go = Body(Make(name), 0.5f, 0.5f, 0.5f);
        var item = go.AddComponent<Item>();
        // prefab_gun holds the same string that this template is registered under at the end of
        // Build, so Resources.Load with it finds the template.
        item.prefab_gun = name;
        item.sprite = new Sprite();
        item.pos = new Vector3(0.3f, -0.2f, 0.8f);
        item.num = num;
        // Model must stay the first child, because Build reaches it by GetChild(0) to attach the
        // weapon's own behaviour.
        Make("Model", go);
        return go;
    }

    public static void Build() {
        var canvas = Make("Canvas");
        var player = Make("Player");
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>();
        var move = player.AddComponent<PlayerMove>();
        move.speed = 5;
        move.dash = 1000;
        move.frot = 5;
        // The camera follows the player, 0.5 above its origin. The death camera has no parent and
        // starts inactive, 10 units above the world origin.
        move.camera = Make("Main Camera", player, 0, 0.5f, 0);
        move.dieCam = Make("Die Camera", null, 0, 10, 0);
        move.dieCam.SetActive(false);
        move.GG = Make("Game Over", canvas);
        move.GG.SetActive(false);
        move.hpBar = Make("HP", canvas).AddComponent<Slider>();

        var inv = player.AddComponent<Inv>();
        inv.Inventory = Make("Inventory", canvas);
        // Four cells, Cell0 to Cell3, each accept drops. The inventory then starts hidden, so
        // GameObject.Find skips it and its cells.
        for (int i = 0; i < 4; i++) Make("Cell" + i, inv.Inventory).AddComponent<Drop>();
        inv.Inventory.SetActive(false);
        // Icon is built with no parent. At the end of this block it becomes a template together
        // with its Count child.
        inv.cell = Make("Icon");
        inv.cell.AddComponent<Image>();
        inv.cell.AddComponent<CanvasGroup>();
        inv.cell.AddComponent<Drag>();
        Make("Count", inv.cell).AddComponent<Text>();
        Engine.Prefab(inv.cell);

        var score = Make("Score", canvas);
        score.AddComponent<Text>();
        score.AddComponent<ScoreManeger>();
        var menu = Make("Pause", canvas);
        menu.AddComponent<SceneManag>();
        Make("Restart", menu).SetActive(false);
        Make("Exit", menu).SetActive(false);

        // Both bullet templates are 0.1 cubes with a Rigidbody. The enemy one is tagged Enemy, and
        // copies keep that tag.
        Bullet = Body(Make("Bullet"), 0.1f, 0.1f, 0.1f);
        Bullet.AddComponent<Bullet>();
        EnemyBullet = Body(Make("EnemyBullet"), 0.1f, 0.1f, 0.1f);
        EnemyBullet.AddComponent<EnemyBull>();
        EnemyBullet.tag = "Enemy";

        // Barrels face sideways; the shooting scripts turn each bullet 90 degrees to fly forward.
        var pistol = Weapon("Pistol", -1);
        // GetChild(0) is the Model child made by Weapon. The shooting behaviour goes on it, along
        // with barrels Gun1 and Gun2, which are 0.2 apart and 0.3 ahead.
        var shoot = pistol.transform.GetChild(0).gameObject.AddComponent<PistolShooting>();
        shoot.bullet = Bullet;
        shoot.ShotForce = 30;
        Make("Gun1", shoot.gameObject, -0.1f, 0, 0.3f).transform.localRotation = Quaternion.Euler(0, -90, 0);
        Make("Gun2", shoot.gameObject, 0.1f, 0, 0.3f).transform.localRotation = Quaternion.Euler(0, -90, 0);
        var rifle = Weapon("WeaponR", 30);
        var rifleShoot = rifle.transform.GetChild(0).gameObject.AddComponent<RifleShoot>();
        rifleShoot.bullet = Bullet;
        rifleShoot.ShotForce = 30;
        var kit = Weapon("FAKlow", 3);
        var medKit = kit.transform.GetChild(0).gameObject.AddComponent<MedKit>();
        medKit.heal = 3;
        medKit.ammo = 3;

        // The dummy and the soldier have a collider on the root but no Rigidbody. The bullets that
        // reach them carry one.
        var dummy = Mesh(Make("Dummy"));
        dummy.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        dummy.AddComponent<Dummy>().matDamage = new Material();

        // The soldier's gun faces backward; ManGun turns each bullet 180 degrees.
        var soldier = Mesh(Make("Soldier"));
        soldier.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Make("Gun", soldier, 0, 0.5f, 0.8f).transform.localRotation = Quaternion.Euler(0, 180, 0);
        var manGun = soldier.AddComponent<ManGun>();
        manGun.matDamage = new Material();
        manGun.rangeOfDetecting = 20;
        manGun.speed = 3;
        manGun.bullet = EnemyBullet;
        manGun.ShootForce = 20;

        // From here on, these seven exist only as templates along with their children. The level
        // uses Instantiate copies, spawner fields or Resources.Load by name.
        foreach (var prefab in new[] { Bullet, EnemyBullet, pistol, rifle, kit, dummy, soldier }) Engine.Prefab(prefab);
        foreach (var item in new[] { pistol, rifle, kit }) Engine.Register(item.name, item);

        // The level: a pistol on the floor, the training dummy ahead, the fighting further off.
        Object.Instantiate(pistol, new Vector3(0, 0, 3), Quaternion.identity);
        Make("DummySpawn", null, 0, 0, 10).AddComponent<DummySpawn>().dummy = dummy;

        // Shield, ShieldMan and Turret are placed straight into the scene instead of being copied
        // from templates. Shield carries its Renderer itself, not on a mesh child.
        var shield = Make("Shield", null, -6, 0, 10);
        shield.AddComponent<Renderer>().material = new Material();
        shield.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.3f);
        shield.AddComponent<Shield>().matDamage = new Material();

        var shieldMan = Mesh(Make("ShieldMan", null, -40, 0, 0));
        shieldMan.tag = "Enemy";
        shieldMan.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2, 1.5f);
        var manShield = shieldMan.AddComponent<ManShield>();
        manShield.matDamage = new Material();
        manShield.rangeOfDetecting = 15;
        manShield.speed = 3;

        var mobs = Make("MobSpawn", null, 40, 0, 0).AddComponent<MobSpawn>();
        mobs.mob = soldier;

        var turret = Make("Turret", null, 0, 0, -40);
        turret.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
        // The Make calls run innermost first, which gives the chain Turret, Base, Pylon, Weapon,
        // Block. Weapon is raised 0.5, and Block takes the two barrels, 1.5 ahead and 0.6 apart.
        var block = Make("Block", Make("Weapon", Make("Pylon", Make("Base", turret)), 0, 0.5f, 0));
        Make("Gun1", block, -0.3f, 0, 1.5f).transform.localRotation = Quaternion.Euler(0, -90, 0);
        Make("Gun2", block, 0.3f, 0, 1.5f).transform.localRotation = Quaternion.Euler(0, -90, 0);
        var turretScript = turret.AddComponent<Turret>();
        turretScript.bullet = EnemyBullet;
        turretScript.rotateSpeed = 5;
        turretScript.rangeOfDetecting = 20;
        turretScript.ShotForce = 20;
    }
}
