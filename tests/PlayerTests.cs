/*
 * Checks the player's own behaviour in the built level: walking and mouse look, the dash, damage
 * and death, picking up, switching and firing weapons and med kits, the E inventory panel with its
 * drag-and-drop cells, and how long bullets last. Input is fed by filling Input.keys,
 * Input.buttons and Input.axes, then stepping the engine. Results are read back from transforms,
 * PlayerMove.HP, the entries of Inv.list and the panel's cells. Drag takes the event system's part
 * by calling the begin, drag, drop and end handlers itself.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : LevelPlay {
    /// <summary>
    /// Each child of the panel is one cell; a filled cell holds an icon whose first child carries
    /// the count Text.
    /// </summary>
    Transform Cells => GameObject.Find("Canvas").transform.Find("Inventory");

    [Fact]
    public void WalkAndLook() {
        Input.axes["Vertical"] = 1;
        Seconds(0.4f);
        Input.axes.Clear();
        // 0.4 s of full forward input moves 2 units, so the walking speed is 5 units per second.
        Assert.Equal(2, player.transform.position.z, 2);
        Input.axes["Mouse X"] = 2;
        Engine.Step();
        // A Mouse X of 2 for one step turns the body 10 degrees, 5 per unit per step.
        Assert.Equal(10, player.transform.localEulerAngles.y, 2);
        Input.axes["Mouse X"] = 0;
        Input.axes["Mouse Y"] = 1;
        Engine.Step();
        // Mouse Y moves the camera's pitch the other way: 1 for a step gives −5 degrees, read back
        // as 355 because Euler angles come in 0 to 360.
        Assert.Equal(355, hand.localEulerAngles.x, 2);
        Seconds(0.4f);
        // 0.4 s more of upward input is expected to end at 290, that is −70; 0.4 s of
        // three-times-stronger downward input is expected to end at 40.
        Assert.Equal(290, hand.localEulerAngles.x, 2);
        Input.axes["Mouse Y"] = -3;
        Seconds(0.4f);
        Assert.Equal(40, hand.localEulerAngles.x, 2);
    }

    [Fact]
    public void Dash() {
        var collider = player.GetComponent<CapsuleCollider>();
        var body = player.GetComponent<Rigidbody>();
        Input.keys.Add(KeyCode.Space);
        Engine.Step(3);
        // Three steps into the dash the collider and gravity are both off.
        Assert.False(collider.enabled);
        Assert.False(body.useGravity);
        Seconds(0.2f);
        Assert.True(collider.enabled);
        // Once the dash ends, the body is stopped dead about 3 units further along z, the way the
        // player faces.
        Assert.Equal(0, body.velocity.magnitude);
        float z = player.transform.position.z;
        Assert.InRange(z, 2.5f, 3.5f);
        // Space held: no second dash.
        Seconds(0.5f);
        Assert.Equal(z, player.transform.position.z);
        // Space still held: the dash's end is not done again, so a fall goes on.
        body.velocity = new Vector3(0, -1, 0);
        Engine.Step();
        Assert.Equal(-1, body.velocity.y);
        Input.keys.Remove(KeyCode.Space);
        Engine.Step();
        Input.axes["Horizontal"] = 1;
        Input.keys.Add(KeyCode.Space);
        Seconds(0.16f);
        // With Horizontal held, the dash goes along x and covers the same 2.5 to 3.5 units within
        // 0.16 s.
        Assert.InRange(player.transform.position.x, 2.5f, 3.5f);
    }

    [Fact]
    public void TakeHitsAndDie() {
        Object.Instantiate(Level.EnemyBullet, player.transform.position, Quaternion.identity);
        // One enemy bullet on the player costs 1 HP, and the HP slider shows the same value.
        Engine.Step(2);
        Assert.Equal(9, PlayerMove.HP);
        Assert.Equal(9, GameObject.Find("Canvas/HP").GetComponent<Slider>().value);
        PlayerMove.HP = 1;
        // Waits out the 0.5 s without damage that follows a hit, so the next bullet counts.
        Seconds(0.5f);
        Object.Instantiate(Level.EnemyBullet, player.transform.position, Quaternion.identity);
        Engine.Step();
        // At 0 HP the death camera and Game Over panel are shown and the player object is
        // destroyed.
        Assert.True(GameObject.Find("Die Camera").activeSelf);
        Assert.True(GameObject.Find("Canvas/Game Over").activeSelf);
        Assert.True(player == null);
    }

    [Fact]
    public void PickUpHoldAndSwitch() {
        Arm();
        Assert.Equal("Pistol", Inv.list.Single().prefab_gun);
        var held = hand.GetChild(0);
        Assert.Same(held.GetComponent<Item>(), Engine.Find<Item>().Single());
        // The held copy has no BoxCollider or Rigidbody, unlike a pickup lying in the world.
        Assert.Null(held.GetComponent<BoxCollider>());
        Assert.Null(held.GetComponent<Rigidbody>());
        Give("WeaponR");
        // Number keys pick slots: 2 holds the rifle, 1 the pistol, and 3, an empty slot, leaves
        // the hand empty.
        Hold(KeyCode.Alpha2, 0.04f);
        Assert.Equal("WeaponR", hand.GetChild(0).GetComponent<Item>().prefab_gun);
        Hold(KeyCode.Alpha1, 0.04f);
        Assert.Equal("Pistol", hand.GetChild(0).GetComponent<Item>().prefab_gun);
        Hold(KeyCode.Alpha3, 0.04f);
        Assert.Equal(0, hand.childCount);
        // Each entry keeps its own count: a switch to another rifle, quick switches, and a used
        // rifle taken in hand again.
        Give("WeaponR");
        Fire(1);
        Hold(KeyCode.Alpha2, 0.04f);
        Input.keys.Add(KeyCode.Alpha3);
        Engine.Step();
        Input.keys.Clear();
        Input.keys.Add(KeyCode.Alpha1);
        Engine.Step();
        Input.keys.Clear();
        Engine.Step(2);
        // The pistol reads −1 and the first rifle still 30, while the rifle picked up into slot 3
        // and fired once reads 29; the quick 2, 3, 1 presses changed none of them.
        Assert.Equal(new[] { -1, 30, 29 }, Inv.list.Select(i => i.num));
        Hold(KeyCode.Alpha3, 0.04f);
        Fire(1);
        // Back in slot 3 the same rifle fires from 29 to 28.
        Assert.Equal(28, Inv.list[2].num);
    }

    [Fact]
    public void InventoryPanel() {
        Give("Pistol");
        Give("WeaponR");
        Hold(KeyCode.Alpha2, 0.04f);
        Fire(1);
        Hold(KeyCode.E, 0.04f);
        // Opening the panel turns movement off, frees the cursor and hides the held weapon.
        Assert.True(Cells.gameObject.activeSelf);
        Assert.False(player.GetComponent<PlayerMove>().enabled);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(hand.GetChild(0).gameObject.activeSelf);
        // The pistol's count text is null, the rifle shows 29 from its one shot, and the third
        // cell has no icon.
        Assert.Null(Cells.GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal("29", Cells.GetChild(1).GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.Equal(0, Cells.GetChild(2).childCount);
        Hold(KeyCode.E, 0.04f);
        Assert.False(Cells.gameObject.activeSelf);
        // Closing the panel clears the icons from the cells.
        Assert.Equal(0, Cells.GetChild(0).childCount);
        Assert.True(player.GetComponent<PlayerMove>().enabled);
        Assert.True(hand.GetChild(0).gameObject.activeSelf);
        Hold(KeyCode.E, 0.04f);
        // Clicking the rifle's icon drops it: only the pistol stays in the list, and the rifle
        // lies at z 1 keeping its 29 rounds, its cell now empty.
        Cells.GetChild(1).GetChild(0).GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        Assert.Equal("Pistol", Inv.list.Single().prefab_gun);
        var dropped = Engine.Find<Item>().Single(i => i.prefab_gun == "WeaponR");
        Assert.Equal(1, dropped.transform.position.z, 2);
        Assert.Equal(29, dropped.num);
        Assert.Equal(0, Cells.GetChild(1).childCount);
    }

    [Fact]
    public void Rearrange() {
        Give("Pistol");
        Give("WeaponR");
        Hold(KeyCode.E, 0.04f);
        var pistol = Cells.GetChild(0).GetChild(0).gameObject;
        var rifle = Cells.GetChild(1).GetChild(0).gameObject;
        // Dropped on the empty third cell the icon moves there; dropped on the rifle's cell the
        // two swap, and Inv.list ends with the rifle first.
        Drag(pistol, Cells.GetChild(2));
        Assert.Same(Cells.GetChild(2), pistol.transform.parent);
        Drag(pistol, Cells.GetChild(1));
        Assert.Same(Cells.GetChild(1), pistol.transform.parent);
        Assert.Same(Cells.GetChild(2), rifle.transform.parent);
        Assert.Equal(new[] { "WeaponR", "Pistol" }, Inv.list.Select(i => i.prefab_gun));
        // A drag released over no cell leaves the icon where it was.
        Drag(pistol, null);
        Assert.Same(Cells.GetChild(1), pistol.transform.parent);
    }

    /// <summary>
    /// Plays one drag with no pointer motion: begin, one drag, a drop on the target cell's Drop
    /// handler if there is a cell, then end, the order in which the event system calls them.
    /// </summary>
    static void Drag(GameObject icon, Transform cell) {
        var drag = icon.GetComponent<Drag>();
        var e = new PointerEventData { pointerDrag = icon };
        drag.OnBeginDrag(e);
        drag.OnDrag(e);
        if (cell != null) cell.GetComponent<Drop>().OnDrop(e);
        drag.OnEndDrag(e);
    }

    [Fact]
    public void Pistol() {
        Input.buttons.Add("Fire1");
        Engine.Step(5);
        // Without a weapon in hand, Fire1 makes no bullet.
        Assert.Empty(Engine.Find<Bullet>());
        Input.buttons.Clear();
        Arm();
        Input.buttons.Add("Fire1");
        Engine.Step();
        var first = Engine.Find<Bullet>().Single().transform.position;
        // A held Fire1 fires the pistol once; no new bullet comes for 0.5 s until the button is
        // released and pressed again.
        Assert.Empty(Made<Bullet>(0.5f));
        Input.buttons.Clear();
        Engine.Step();
        Input.buttons.Add("Fire1");
        Engine.Step();
        var second = Engine.Find<Bullet>().Last();
        // The second bullet starts 0.2 units along x from the first and flies at 30 along z.
        Assert.Equal(0.2f, second.transform.position.x - first.x, 2);
        Assert.Equal(30, second.GetComponent<Rigidbody>().velocity.z, 2);
    }

    [Fact]
    public void Rifle() {
        Give("WeaponR");
        Input.buttons.Add("Fire1");
        Seconds(0.1f);
        Assert.Single(Engine.Find<Bullet>());
        Assert.Equal(29, Inv.list[0].num);
        Seconds(1.5f);
        // Fire1 held, the rifle fires one bullet within 0.1 s (30 to 29) and about ten more in the
        // next 1.5 s; within 4 s more it runs out, its entry is removed and the hand is empty.
        Assert.InRange(Inv.list[0].num, 19, 20);
        Seconds(4);
        Assert.Empty(Inv.list);
        Assert.Equal(0, hand.childCount);
    }

    [Fact]
    public void MedKit() {
        PlayerMove.HP = 5;
        Give("FAKlow");
        Input.buttons.Add("Fire1");
        Seconds(0.1f);
        // One use heals 3, from 5 to 8, leaving 2 charges; the second use stops at 10 rather than
        // 11 and leaves 1.
        Assert.Equal(8, PlayerMove.HP);
        Assert.Equal(2, Inv.list[0].num);
        Seconds(0.5f);
        Assert.Equal(10, PlayerMove.HP);
        Seconds(1);
        Assert.Equal(1, Inv.list[0].num);
        // Taken in hand again, the kit keeps its one charge.
        Hold(KeyCode.Alpha2, 0.04f);
        Hold(KeyCode.Alpha1, 0.04f);
        PlayerMove.HP = 5;
        Seconds(0.1f);
        Assert.Equal(8, PlayerMove.HP);
        // Using the last charge removes the entry from the list.
        Assert.Empty(Inv.list);
    }

    [Fact]
    public void Bullets() {
        var hit = Object.Instantiate(Level.Bullet, new Vector3(0, 0, 8), Quaternion.identity);
        hit.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 30);
        var free = Object.Instantiate(Level.Bullet, new Vector3(0, 50, 0), Quaternion.identity);
        var enemy = Object.Instantiate(Level.EnemyBullet, new Vector3(0, 60, 0), Quaternion.identity);
        Seconds(0.2f);
        // The bullet moving along z from z 8 is gone within 0.2 s; the two placed high above the
        // level are still there at 4.9 s and gone by 5.1 s.
        Assert.True(hit == null);
        Seconds(4.7f);
        Assert.True(free != null && enemy != null);
        Seconds(0.2f);
        Assert.True(free == null && enemy == null);
    }

    [Fact]
    public void Rules() {
        // 0.5 s without damage after a hit; the player's own kind of bullet hurts too.
        Object.Instantiate(Level.EnemyBullet, player.transform.position, Quaternion.identity);
        Engine.Step();
        Seconds(0.3f);
        Object.Instantiate(Level.Bullet, player.transform.position, Quaternion.identity);
        Engine.Step();
        Assert.Equal(9, PlayerMove.HP);
        Seconds(0.3f);
        Object.Instantiate(Level.Bullet, player.transform.position, Quaternion.identity);
        Engine.Step();
        Assert.Equal(8, PlayerMove.HP);
        // At most 16 items; the 17th stays in the world.
        for (int i = 0; i < 17; i++) Give("FAKlow");
        // Seventeen pickups give 16 entries and leave exactly one med kit lying with no parent.
        Assert.Equal(16, Inv.list.Count);
        Assert.Single(Engine.Find<Item>(), i => i.transform.parent == null && i.prefab_gun == "FAKlow");
        // A held E toggles the panel once.
        Hold(KeyCode.E, 0.4f);
        Assert.True(GameObject.Find("Canvas/Inventory") != null);
    }
}
