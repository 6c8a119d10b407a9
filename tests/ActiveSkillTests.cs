/*
 * Plays a started game through the HUD's skill button and checks each active skill's timing,
 * cooldown and damage. Each test presses the button, lets game time pass, then compares a zombie's
 * hit points with one skill hit worked out by Hurt and reads the pool's counts for the skill's
 * objects.
 */
using UnityEngine;
using Xunit;

// The skill button (UIActionSkill) and the skills it takes from the pool.
public class ActiveSkillTests : PlayTestBase
{
    /// <summary>
    /// The click sends the item's message; the UIActionSkill on that same object is returned so its
    /// cooldown mask can be read.
    /// </summary>
    static UIActionSkill PressSkill()
    {
        Click("Skill");
        return Engine.Find("Skill").GetComponent<UIActionSkill>();
    }

    // what one hit of that damage takes from a monster, off the head
    static float Hurt(Monster monster, float damage)
    {
        // For example a damage of 100 with Power 1 on a monster of def 20 gives 100 × 1 × 0.8 =
        // 80.
        return damage * PlayerData.Current.Power * (1 - monster.def / 100f);
    }

    [Fact]
    public void StrafeWaitsForTheAttackThenCoolsDown()
    {
        Player player = StartGame(Player.Type.Archer);
        RollTheMiddle();
        Monster monster = Spawn(6);
        PlayerDefaultData.ActiveSkill skill = PlayerData.Archer.getActiveSkill(Item.Skill.S_A_STRAFE);
        UIActionSkill button = PressSkill();
        Assert.NotNull(player.activeSkillObject.GetComponent<Strafe>());
        Assert.Equal(0, skill.LeftCoolDown);

        player.LookAt = 0;
        player.attack(0, 0);
        // Pressing only arms the skill; the attack fires it, clears the armed object and starts
        // the full cooldown.
        Assert.Null(player.activeSkillObject);
        Assert.Equal(skill.CoolDown, skill.LeftCoolDown);
        Seconds(0.25f);
        Assert.Equal(monster.hp - Hurt(monster, skill.getSkillValue("damage")), HP(monster), 3);
        Seconds(1f);
        Assert.True(ObjectPool.ObtainCount("MagicArrow") > 10);
        Assert.Equal(0, ObjectPool.ObtainCount("Strafe"));
        Assert.InRange(button.mask.size.y, 0.1f, 0.2f);

        PressSkill();
        Assert.Null(player.activeSkillObject);
        // With the earlier waits this reaches 0.15 s past the full cooldown counted from the
        // attack (0.25 + 1 + CoolDown - 1.1), when the mask is full and a press arms the skill
        // again.
        Seconds(skill.CoolDown - 1.1f);
        Assert.Equal(1, button.mask.size.y);
        PressSkill();
        Assert.NotNull(player.activeSkillObject);
    }

    [Fact]
    public void MineActsAtOnceAndBlowsUnderTheMonsterThatStepsOnIt()
    {
        Player player = StartGame(Player.Type.Gunner);
        PlayerDefaultData.ActiveSkill skill = PlayerData.Gunner.getActiveSkill(Item.Skill.S_A_MINE);
        PressSkill();
        Assert.Null(player.activeSkillObject);
        Assert.Equal(skill.CoolDown, skill.LeftCoolDown);
        Input.SetKey(KeyCode.LeftArrow, true);
        Seconds(0.4f);
        Input.SetKey(KeyCode.LeftArrow, false);
        Seconds(0.2f);
        Assert.Equal(1, ObjectPool.ObtainCount("Mine"));

        // Two seconds after this zombie appears at x 3, the mine is expected gone and the zombie
        // down by exactly one skill hit.
        Monster monster = Spawn(3);
        Seconds(2f);
        Assert.Equal(0, ObjectPool.ObtainCount("Mine"));
        Assert.Equal(monster.hp - Hurt(monster, skill.getSkillValue("damage")), HP(monster), 3);
    }

    [Fact]
    public void GrenadeFliesOverAndBlowsOnTheMonsterItMeets()
    {
        // Loads the player data first so the gunner's first active skill slot holds the grenade
        // before the game starts.
        PlayerData.instance();
        PlayerData.Gunner.activeSkillsStr[0] = Item.Skill.S_A_GRENADE.ToString();
        StartGame(Player.Type.Gunner);
        PlayerDefaultData.ActiveSkill skill = PlayerData.Gunner.getActiveSkill(Item.Skill.S_A_GRENADE);
        Monster under = Spawn(5);
        PressSkill();
        Assert.Equal(skill.CoolDown, skill.LeftCoolDown);
        Seconds(0.6f);
        // After 0.6 s the zombie at x 5 is still whole: the grenade has passed over it.
        Assert.Equal(under.hp, HP(under));

        Monster met = Spawn(10.6f);
        Seconds(0.3f);
        Assert.Equal(0, ObjectPool.ObtainCount("Grenade"));
        Assert.Equal(met.hp - Hurt(met, skill.getSkillValue("damage")), HP(met), 3);
        Assert.Equal(under.hp, HP(under));
    }
}
