/*
 * An arrow that deals extra damage to zombie monsters, using the W_ZOMBIEBONE weapon stats.
 */
using UnityEngine;

//Zombie Arrow
public class ZombieArrow : Arrow {
    public override void StartPoolItem ()
    {
        base.StartPoolItem ();
        Status = PlayerData.Archer.getWeapon (Item.Weapon.W_ZOMBIEBONE);
    }

    protected override void onDamage(Monster monster, Collider2D collider) {
        // Type is tested as bit flags, so any type that includes Zombie gets damage multiplied by
        // "zombie critical".
        if((monster.type & MonsterEnum.Type.Zombie) == MonsterEnum.Type.Zombie) {
            monster.damaged(collider, Damage * Status.getSkillValue("zombie critical"), PlayerData.Archer.NockBack);
        } else {
            monster.damaged(collider, Damage, PlayerData.Archer.NockBack);
        }
    }
}
