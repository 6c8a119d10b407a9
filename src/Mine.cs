/*
 * A pooled mine skill. Taken from the pool, it appears at the player and falls under tripled
 * gravity until a short downward ray hits. Grounded, it tests a small circle on every unpaused
 * physics step. The first overlap spawns a BazookaExplosion carrying the mine's damage and returns
 * the mine to the pool. AwakePoolItem clears the S_A_MINE cooldown, StartPoolItem reads its
 * damage, and action() starts the cooldown again.
 */
using UnityEngine;

public class Mine : MonoBehaviour, IActiveSkill, IPoolItem {

    public Vector3 velocity;
    private float drag;
    /// <summary>
    /// Downward acceleration is 9.81 × 3, or 29.43 units per second squared.
    /// </summary>
    static Vector3 gravity = Vector3.up * -9.81f * 3;
    private float time;
    private PlayerDefaultData.ActiveSkill skill;
    // flip
    public bool flipHorizen = false;

    // detect the hitting ground
    private bool isGround = false;

    public void AwakePoolItem() {
        velocity = Vector3.zero;
        // Parenting to the player with zero local offset and rotation, then unparenting, leaves
        // the mine at the player's world position and orientation.
        transform.SetParent(GameMap.Player.transform);
        transform.localPosition = new Vector3(0, 0, 0);
        transform.localEulerAngles = Vector3.zero;
        transform.parent = null;

        
        flipHorizen = false;

        time = 0f;

        isGround = false;

        skill = PlayerData.Current.getActiveSkill (Item.Skill.S_A_MINE);
        skill.LeftCoolDown = 0;
    }

    public void StartPoolItem() {
        audio.Play ();
        Damage = PlayerData.Current.getActiveSkill (Item.Skill.S_A_MINE).getSkillValue ("damage");
    }

    // Use this for initialization
    void Start() {
    }

    void FixedUpdate() {

        if (GameMap.IsPause) {
            return;
        }

        if(!isGround) {
            time += Time.fixedDeltaTime;

            velocity += gravity * Time.fixedDeltaTime;
            velocity -= velocity * Mathf.Pow(drag, (time + Time.deltaTime) /time);

            Vector3 diff = velocity * Time.deltaTime;
            transform.position += diff;

            // The ray starts 0.2 above the mine and reaches 0.5 down, so it finds ground up to 0.3
            // below. The snap then sets the mine 0.2 above the hit, and the two-argument Vector3
            // sets z to 0.
            RaycastHit2D hit = Physics2D.Raycast(new Vector3(transform.position.x, transform.position.y + 0.2f, transform.position.z), -Vector2.up, 0.5f, 2048);
            if(hit.collider != null) {
                isGround = true;
                transform.position = new Vector3(transform.position.x, hit.point.y + 0.2f);
            }
        }

        if(isGround) {
            // A zero direction and distance make this an overlap test of a 0.25-radius circle
            // centred 0.25 to the right and 0.03 below the mine.
            RaycastHit2D[] monsters = Physics2D.CircleCastAll(transform.position + new Vector3(0.25f, -0.03f, 0), 0.25f, Vector2.zero, 0, 1024);

            if(monsters.Length >= 1) {
                GameObject go = ObjectPool.Obtain("BazookaExplosion");
                // The same parent-then-unparent step puts the explosion at the mine's world
                // position before the mine is released.
                go.transform.parent = this.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.parent = null;
                go.GetComponent<BazookaExplosion>().Damage = Damage;
                go.GetComponent<BazookaExplosion>().radius = 4.5f;
                ObjectPool.Release(this.gameObject);
            }
        }
        
    }

    // Damage Method
    // encrypt and decrypt
    private float damage = SimpleEnc.encUFloat(0f);
    /// <summary>
    /// The value is kept only in SimpleEnc's encoded form and passes through it on every read and
    /// write.
    /// </summary>
    public float Damage {
        get{return SimpleEnc.decUFloat(damage);}
        set{damage = SimpleEnc.encUFloat(value);}
    }

    public void action() {
        skill.LeftCoolDown = skill.CoolDown;
    }

    public bool isImmediate() {
        return true;
    }
}
