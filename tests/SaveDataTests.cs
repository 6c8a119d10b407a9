/*
 * Checks that progress survives a restart. Values are set through PlayerData and saved, the run is
 * restarted, and Open reads them back by opening DB, creating PlayerData and loading it. Two tests
 * write an old-format save with ES2 as one string, which Encrypt produces with AES and the key and
 * IV of the AES class. They expect the splash to move its values into the current store and delete
 * the old file. Other tests check a store with no version entry, and the wizard's continue point
 * through to a game over.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

// The player's progress is kept between runs.
public class SaveDataTests : PlayTestBase
{
    static void Open()
    {
        DB.open();
        PlayerData.instance();
        PlayerData.load();
    }

    [Fact]
    public void ProgressComesBackInANewRun()
    {
        Open();
        // a fresh save: nothing owned, no skill levels (the values left at 0 read back as 0)
        Assert.False(PlayerData.Archer.getWeapon(Item.Weapon.W_LONGBOW).Have);
        Assert.Equal(0, PlayerData.Archer.getSkill(Item.Skill.S_CRITICAL).Level);
        Assert.False(PlayerData.hasContinueData());

        // Each kind of saved value is set once: shared gold and max wave, archer stats, skill,
        // weapon and active-skill levels, equipped weapons, arrow count, another class's weapon
        // and unlock, and the continue point from World, Wave and LastPlayPlayer.
        PlayerData.Gold = 1234;
        PlayerDefaultData archer = PlayerData.Archer;
        archer.Level = 4;
        archer.Exp = 77;
        archer.SkillPoint = 3;
        archer.Heart = 2;
        archer.WaveScore = 900;
        archer.Unlock = true;
        archer.getSkill(Item.Skill.S_CRITICAL).Level = 2;
        archer.getWeapon(Item.Weapon.W_LONGBOW).Have = true;
        archer.getWeapon(Item.Weapon.W_LONGBOW).setUpgradeLevel("damage", 3);
        archer.MainWeapon = Item.Weapon.W_LONGBOW;
        archer.SecondWeapon = Item.Weapon.W_WOODENBOW;
        archer.getActiveSkill(Item.Skill.S_A_STRAFE).setSkillLevel("damage", 2);
        PlayerData.Archer.ArrowCount = 17;
        PlayerData.Gunner.getWeapon(Item.Weapon.W_DP24).Have = true;
        PlayerData.Wizard.Unlock = true;
        PlayerData.SetMaxWave(3, 12);
        GameMap.World = 3;
        GameMap.Wave = 7;
        PlayerData.LastPlayPlayer = Player.Type.Archer;
        PlayerData.save();

        // Restart ends the run, and Open then reads the values back from the store that save
        // wrote.
        Restart();
        Open();
        Assert.Equal(1234, PlayerData.Gold);
        archer = PlayerData.Archer;
        Assert.Equal(4, archer.Level);
        Assert.Equal(77, archer.Exp);
        Assert.Equal(3, archer.SkillPoint);
        Assert.Equal(2, archer.Heart);
        // The 900 set as WaveScore comes back as Score after the reload.
        Assert.Equal(900, archer.Score);
        Assert.True(archer.Unlock);
        Assert.Equal(2, archer.getSkill(Item.Skill.S_CRITICAL).Level);
        Assert.True(archer.getWeapon(Item.Weapon.W_LONGBOW).Have);
        Assert.Equal(3, archer.getWeapon(Item.Weapon.W_LONGBOW).getSkillLevel("damage"));
        Assert.Equal(Item.Weapon.W_LONGBOW, archer.MainWeapon);
        Assert.Equal(Item.Weapon.W_WOODENBOW, archer.SecondWeapon);
        Assert.Equal(2, archer.getActiveSkill(Item.Skill.S_A_STRAFE).getSkillLevel("damage"));
        Assert.Equal(17, PlayerData.Archer.ArrowCount);
        Assert.True(PlayerData.Gunner.getWeapon(Item.Weapon.W_DP24).Have);
        Assert.True(PlayerData.Wizard.Unlock);
        Assert.Equal(12, PlayerData.GetMaxWave(3));
        // the continue point: world, wave and class
        Assert.True(PlayerData.hasContinueData());
        Assert.Equal(3, PlayerData.ContinueWorld());
        Assert.Equal(7, PlayerData.ContinueWave());
        Assert.Equal(Player.Type.Archer, PlayerData.ContinuePlayer());
        Assert.Equal(Player.Type.Archer, PlayerData.LastPlayPlayer);
    }

    /// <summary>
    /// Uses the framework Aes defaults, CBC with PKCS7 padding, and returns Base64. The UTF-8 bytes
    /// of AES.Key and AES.IV must have valid AES lengths, or setting them throws.
    /// </summary>
    static string Encrypt(string text)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = Encoding.UTF8.GetBytes(AES.Key);
            aes.IV = Encoding.UTF8.GetBytes(AES.IV);
            byte[] plain = Encoding.UTF8.GetBytes(text);
            return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
        }
    }

    [Fact]
    public void SplashConvertsAnOldSaveOnce()
    {
        // The old save is stored under the pubd tag of public_data.dat, and its maxwave entry is
        // expected to read back as GetMaxWave(1) = 14.
        ES2.Save<string>(Encrypt("id=old\nW_UZI=2\ngold=500\nlevel=3\nskillpoint=2\nscore=10995\nwave=9\nmaxwave=m:14\n"), "public_data.dat?tag=pubd");
        Engine.LoadScene("Splash");
        Seconds(1f);

        // After the splash, the old file is gone, its values belong to the gunner or are shared,
        // and a version entry exists.
        Assert.False(ES2.Exists("public_data.dat"));
        Assert.Equal(500, PlayerData.Gold);
        Assert.Equal(3, PlayerData.Gunner.Level);
        Assert.Equal(2, PlayerData.Gunner.SkillPoint);
        Assert.Equal(14, PlayerData.GetMaxWave(1));
        Assert.True(PlayerData.Gunner.getWeapon(Item.Weapon.W_UZI).Have);
        Assert.NotNull(UserData.GetShareStr("version"));

        // A second launch, with no old file, keeps the converted values, score 10995 included, and
        // offers the old wave 9 as the gunner's continue point.
        Restart();
        Engine.LoadScene("Splash");
        Seconds(1f);
        Assert.Equal(500, PlayerData.Gold);
        Assert.Equal(3, PlayerData.Gunner.Level);
        Assert.Equal(10995, PlayerData.Gunner.Score);

        // the old save's continue point is the gunner's
        Click("Start");
        Click("Continue");
        Click("TypeA");
        Assert.True(GameMap.Player is PlayerGunner);
        Assert.Equal(9, GameMap.Wave);
    }

    [Fact]
    public void AnOldSaveWinsOverTheGunnerAStoreAlreadyHolds()
    {
        // The store already holds a level-1 gunner with no points, and the old save's level 3 and
        // 2 points replace both values.
        UserData.SetPrivateInt("gunner", "level", 1);
        UserData.SetPrivateInt("gunner", "skillpoint", 0);
        DB.save();
        ES2.Save<string>(Encrypt("level=3\nskillpoint=2\n"), "public_data.dat?tag=pubd");
        Engine.LoadScene("Splash");
        Seconds(1f);

        Assert.Equal(3, PlayerData.Gunner.Level);
        Assert.Equal(2, PlayerData.Gunner.SkillPoint);
    }

    [Fact]
    public void TheWizardsContinuePointIsHisAndAGameOverRemovesIt()
    {
        // Saving at wave 5 as the wizard makes the continue point his. A game over with no hearts
        // and no network then removes it.
        Player wizard = StartGame(Player.Type.Wizard);
        GameMap.Wave = 5;
        PlayerData.save();
        Assert.True(PlayerData.hasContinueData());
        Assert.Equal(Player.Type.Wizard, PlayerData.ContinuePlayer());

        Engine.Reachability = NetworkReachability.NotReachable;
        PlayerData.Current.Heart = 0;
        wizard.damaged(1000);
        Seconds(2.6f);
        Assert.True(UI.self.gameOverScene.gameObject.activeSelf);
        Assert.False(PlayerData.hasContinueData());
    }

    [Fact]
    public void SaveWithoutVersionGetsItsGunnerWeaponsConverted()
    {
        // With no version in the store, the gunner's DP24 entry of 3 is converted at the splash:
        // the weapon becomes owned with damage level 2, and the current Define.Version is then
        // written.
        UserData.SetPrivateInt("gunner", Item.Weapon.W_DP24.ToString(), 3);
        DB.save();
        Engine.LoadScene("Splash");
        Seconds(1f);

        PlayerDefaultData.Weapon dp24 = PlayerData.Gunner.getWeapon(Item.Weapon.W_DP24);
        Assert.True(dp24.Have);
        Assert.Equal(2, dp24.getSkillLevel("damage"));
        Assert.Equal(Define.Version, UserData.GetShareStr("version"));
    }
}
