/*
 * A pooled volley skill for the archer. action() arms it, starts the S_A_STRAFE cooldown and reads
 * the skill's damage. While armed and unpaused, FixedUpdate starts a short shot animation every
 * 0.025 s of accumulated time, and each finished animation fires a MagicArrow at that damage.
 * After one second the archer's shotting flag is cleared and the object returns to the pool.
 */
using UnityEngine;

public class Strafe : MonoBehaviour, IActiveSkill, IPoolItem {
    private float time;
    private float totalTime;
    private float cooldown;
    private PlayerArcher archer;

    private bool isAction;

    private PlayerDefaultData.ActiveSkill skill;

    public void AwakePoolItem() {
        // The object is placed at the player's world position. The player must be a PlayerArcher,
        // or the cast throws.
        transform.SetParent(GameMap.Player.transform);
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localEulerAngles = Vector3.zero;
        transform.parent = null;

        archer = (PlayerArcher)GameMap.Player;

        isAction = false;

        skill = PlayerData.Current.getActiveSkill (Item.Skill.S_A_STRAFE);
        skill.LeftCoolDown = 0;
    }

    public void StartPoolItem() {
    }

    // Use this for initialization
    void Start() {
    }

    void FixedUpdate() {
        if(!GameMap.IsPause) {
            if(isAction) {
                archer.shotting = true;

                time += Time.fixedDeltaTime;
                totalTime += Time.fixedDeltaTime;

                // With a 0.02 s fixed step, time passes 0.025 on every second step, so a shot
                // starts every 0.04 s, about 25 per volley.
                if(0.025f <= time) {
                    time = 0;

                    archer.shotAnimation(onCompleteShotAnimation, 0.02f);
                }

                // shotting is forced on during each armed step and turned off only here.
                if(1f <= totalTime) {
                    totalTime = 0f;
                    archer.shotting = false;
                    ObjectPool.Release(this.gameObject);
                }
            }
        }
    }

    void onCompleteShotAnimation() {
        ((Bow)archer.Weapon).shotArrow( (int)Damage, 1, 0f, 0f, "MagicArrow", MathUtil.random(-0.25f, 0.25f));
        PlayerData.Archer.ArrowCount ++;
    }

    // Damage Method
    // encrypt and decrypt
    private float encDamage = SimpleEnc.encUFloat(0f);
    
    public float Damage {
        get{return SimpleEnc.decUFloat(encDamage);}
        set{encDamage = SimpleEnc.encUFloat(value);}
    }

    public void action() {
        isAction = true;

        // The full cooldown starts when the volley begins, not when it ends.
        skill.LeftCoolDown = skill.CoolDown;

        Damage = skill.getSkillValue("damage");
    }

    public bool isImmediate() {
        return false;
    }
}
