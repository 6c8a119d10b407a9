/*
 * Drives the gunner through attack calls and HUD clicks and checks bullets, reloads, swaps and
 * aiming. Magazine counts and zombie hit points read after stretches of game time show when a
 * weapon may fire again, how long a reload lasts and which zombies a shot or a flame reaches.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The gunner fires, reloads and swaps.
public class GunnerTests : PlayTestBase
{
    [Fact]
    public void ShotHurtsTheMonsterInLineAndMissesWhenNoneIs()
    {
        Player player = StartGame(Player.Type.Gunner);
        Monster monster = Spawn(5);
        Gun gun = (Gun)player.Weapon;
        Assert.Equal(Item.Weapon.W_USP, gun.Type);
        player.LookAt = 0;
        // shotRayCast gives the object a shot at that angle meets: the zombie ahead at 0 degrees,
        // nothing at 90.
        Assert.Same(monster.gameObject, gun.shotRayCast(0));
        Assert.Null(gun.shotRayCast(90));

        player.attack(0, 0);
        float hit = HP(monster);
        Assert.True(hit < monster.hp);
        player.attack(0, 0);
        // The second attack comes in the same frame and is refused, so only one of the twelve
        // rounds is spent.
        Assert.Equal(11, gun.CurBullet);

        Seconds(0.3f);
        player.LookAt = 60;
        // Aimed 60 degrees off, the shot still spends a round but leaves the zombie untouched.
        player.attack(0, 0);
        Assert.Equal(10, gun.CurBullet);
        Assert.Equal(hit, HP(monster));

        Seconds(0.3f);
        player.LookAt = 0;
        player.attack(0, 0);
        Assert.True(HP(monster) < hit);
    }

    [Fact]
    public void EmptyMagazineReloadsAndSwapCancelsTheReload()
    {
        PlayerData.instance();
        PlayerData.Gunner.getWeapon(Item.Weapon.W_UZI).Have = true;
        PlayerData.Gunner.SecondWeapon = Item.Weapon.W_UZI;
        Player player = StartGame(Player.Type.Gunner);
        GameObject bar = player.ReloadBar.gameObject;
        // With a full magazine the reload button does nothing.
        Click("Reload");
        Assert.False(bar.activeSelf);

        for (int i = 0; i < 12; ++i)
        {
            Seconds(0.3f);
            player.attack(0, 0);
        }
        Assert.Equal(0, player.Weapon.CurBullet);
        Assert.True(bar.activeSelf);
        // The reload starts with the twelfth shot and ends between 1.4 and 1.6 s later.
        Seconds(1.4f);
        Assert.False(player.Weapon.IsAttackable);
        Seconds(0.2f);
        Assert.Equal(12, player.Weapon.CurBullet);
        Assert.False(bar.activeSelf);

        player.attack(0, 0);
        Click("Reload");
        Assert.True(bar.activeSelf);
        Click("Swap");
        // Swapping cancels the running reload and puts the Uzi first; a frame later it holds its
        // full 30.
        Assert.False(bar.activeSelf);
        Assert.Equal(Item.Weapon.W_UZI, player.Weapon.Type);
        Assert.Equal(Item.Weapon.W_USP, player.SecondWeapon);
        Frames(1);
        Assert.Equal(30, player.Weapon.CurBullet);

        // with no second weapon Swap neither swaps nor reloads
        player.SecondWeapon = Item.Weapon.WEAPON;
        Seconds(0.3f);
        player.attack(0, 0);
        Click("Swap");
        Click("Swap");
        Frames(1);
        Assert.Equal(Item.Weapon.W_UZI, player.Weapon.Type);
        Assert.Equal(29, player.Weapon.CurBullet);
    }

    // TypeB's first touch aiming at no monster turns the aim to one, after a swap too
    [Fact]
    public void TypeBsFirstTouchAfterASwapTurnsTheAimToAMonster()
    {
        PlayerData.instance();
        PlayerData.Gunner.getWeapon(Item.Weapon.W_UZI).Have = true;
        PlayerData.Gunner.SecondWeapon = Item.Weapon.W_UZI;
        UI.JoystickType = 2;
        StartGame(Player.Type.Gunner);
        Click("Swap");
        Spawn(5);
        Frames(2);

        // a finger aiming just over its head: the aim is turned down to it
        Vector3 stick = UICamera.Camera.WorldToScreenPoint(Engine.Find("JoystickB").transform.position);
        // The finger points 60 pixels right and 12 up from the stick's centre, just above the
        // zombie's line.
        Input.SetTouch(new Vector2(stick.x + 60, stick.y + 12));
        Frames(2);
        float aim = Engine.Find("JoystickB").GetComponent<JoystickCircleSemi>().AngleZ;
        // Atan2(60, 12) is the finger's direction measured from straight up, about 78.7 degrees; a
        // larger AngleZ means the aim was turned lower, toward the zombie.
        Assert.True(aim > Mathf.Atan2(60, 12) * Mathf.Rad2Deg + 0.5f);
    }

    [Fact]
    public void Dp24BulletAndFlameHurtWhatTheyTouch()
    {
        PlayerData.instance();
        PlayerData.Gunner.getWeapon(Item.Weapon.W_DP24).Have = true;
        PlayerData.Gunner.getWeapon(Item.Weapon.W_FLAMESHOT).Have = true;
        PlayerData.Gunner.MainWeapon = Item.Weapon.W_DP24;
        PlayerData.Gunner.SecondWeapon = Item.Weapon.W_FLAMESHOT;
        Player player = StartGame(Player.Type.Gunner);
        Monster near = Spawn(3);
        Monster far = Spawn(7);
        player.LookAt = 0;
        player.attack(0, 0);
        Seconds(0.8f);
        float hit = HP(far);
        Assert.True(hit < far.hp);
        // The near zombie's hit points equal the far one's, so the DP24 shot hurt both alike.
        Assert.Equal(hit, HP(near));
        Seconds(0.9f);
        Assert.True(HP(far) < hit);
        // By 1.7 s each has taken a second, equal loss, and the pool's DP24Bullet count is back to
        // 0.
        Assert.Equal(HP(far), HP(near));
        Assert.Equal(0, ObjectPool.ObtainCount("DP24Bullet"));

        Click("Swap");
        Seconds(0.1f);
        // The flameshot's magazine holds 100 and one attack spends one round; its flame reaches
        // both zombies within 0.3 s.
        Assert.Equal(100, player.Weapon.MaxBullet);
        hit = HP(far);
        player.attack(0, 0);
        Assert.Equal(99, player.Weapon.CurBullet);
        Seconds(0.3f);
        Assert.True(HP(far) < hit);
        Assert.True(HP(near) < hit);
    }
}
