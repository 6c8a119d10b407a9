/*
 * Drives one pooled enemy: on reuse init resets its stats, health bar, shadow, animation,
 * colliders and buffs, and registers it with GameMap. Update walks it toward GameMap.Player or,
 * once in range and off cooldown, calls the overridable attack; FixedUpdate applies gravity,
 * ground snapping on layer 11 and decaying horizontal velocity. damaged scales hits by player
 * power, headshot and defence, awards score and, on a kill, experience, then calls die, which
 * returns the monster and its bar to ObjectPool. Subclasses override attack, move, die, nockback
 * and applyBonusStatus to change behaviour.
 */
using System;
using UnityEngine;
[RequireComponent(typeof(MonsterLookAtPlayer))]
public class Monster : MonoBehaviour, IMonster, IPoolItem
{
    /// <summary>
    /// Terminal fall speed; FixedUpdate clamps velocityY to this after adding gravity.
    /// </summary>
    private const float MAX_VELOCITY_Y = -23f;
    [HideInInspector]
    public float velocityY;
    [HideInInspector]
    public float velocityX;
    public SkeletonAnimation animation;
    public Collider2D[] headCollider;
    public Collider2D[] bodyCollider;
    /// <summary>
    /// Hits on these colliders count as armour shots through isArmorShot; all three collider arrays
    /// need at least one element, since the Enable getters read index 0.
    /// </summary>
    public Collider2D[] armmorCollider;
    protected MonsterEnum.Kind kind;
    public MonsterEnum.Type type;
    public int level;
    public float hp;
    public int atk;
    public float atkSpeed;
    public float atkRange;
    public float speed;
    public int gold;
    public int exp;
    public int def;
    public float nockbackValue = 0.1f;
    /// <summary>
    /// Minimum seconds between two contact hits on the player in OnTriggerEnter2DEX.
    /// </summary>
    protected float atkBodySpeed = 1f;
    protected float curHP;
    protected float dst;
    protected HPBar HPBar;
    protected Shadow shadow;
    protected float atkTime;
    protected float atkBodyTime;
    protected bool attackInProgress;
    /// <summary>
    /// Move lock kept as text such as "_True_" and read back through IsLockMove.
    /// </summary>
    private string isLockMoveEnc;
    /// <summary>
    /// Score earned by the current hit, stored through SimpleEnc and reset to 0 after each hit is
    /// scored.
    /// </summary>
    private float scoreEnc;

    public virtual void AwakePoolItem()
    {
    }
    public virtual void StartPoolItem()
    {
        init();
    }

    /// <summary>
    /// Must run on each reuse from the pool, because a pooled monster keeps its old HP, timers,
    /// events and buffs otherwise.
    /// </summary>
    protected void init()
    {
        if (animation != null)
        {
            animation.state.RemoveAllEvents();
        }

        GameMap.registMonster(this);
        // Runs before curHP is set, so the current HP starts from the scaled maximum.
        applyBonusStatus(MonsterEnum.DefaultStatus);
        
        curHP = hp;
        GameObject HPObj = ObjectPool.Obtain("HPBar");
        // Scale is set while the bar has no parent, so its world scale is one; assigning the
        // parent keeps that world scale under the monster.
        HPObj.transform.parent = null;
        HPObj.transform.localScale = Vector3.one;
        HPObj.transform.parent = transform;
        HPObj.transform.localPosition = new Vector3(0, 0, 0);
        HPBar = HPObj.GetComponent<HPBar>();
        HPBar.set(hp, curHP);
        // The shadow is obtained only once and stays a child between reuses, since release returns
        // only the bar and the monster.
        if (shadow == null)
        {
            shadow = ObjectPool.Obtain("Shadow").GetComponent<Shadow>();
        }
        shadow.transform.parent = transform;
        shadow.transform.localPosition = new Vector3(0, 0, 0);
        shadow.transform.localScale = Vector2.one * 1f;
        shadow.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
        if (animation != null)
        {
            animation.AnimationName = "walk";
            animation.loop = true;
            animation.Reset();
        }
        this.UseGravity = true;
        IsGround = false;
        IsLockMove = false;
        EnableCollider = true;
        // Every collider gets a MonsterOnCollisionPlayer pointing back at this monster, and a
        // component added on an earlier use is reused rather than added twice.
        for (int i = 0; i < headCollider.Length; ++i)
        {
            if (headCollider[i].GetComponent<MonsterOnCollisionPlayer>() == null)
            {
                headCollider[i].gameObject.AddComponent<MonsterOnCollisionPlayer>();
            }
            headCollider[i].GetComponent<MonsterOnCollisionPlayer>().monster = this;

        }
        for (int i = 0; i < bodyCollider.Length; ++i)
        {
            if (bodyCollider[i].GetComponent<MonsterOnCollisionPlayer>() == null)
            {
                bodyCollider[i].gameObject.AddComponent<MonsterOnCollisionPlayer>();
            }
			bodyCollider[i].GetComponent<MonsterOnCollisionPlayer>().monster = this;
        }
        for (int i = 0; i < armmorCollider.Length; ++i)
        {
            if (armmorCollider[i].GetComponent<MonsterOnCollisionPlayer>() == null)
            {
                armmorCollider[i].gameObject.AddComponent<MonsterOnCollisionPlayer>();
            }
            armmorCollider[i].GetComponent<MonsterOnCollisionPlayer>().monster = this;
        }
        atkTime = 0;
        atkBodyTime = 0;
        Score = 0;
        if (animation != null)
        {
            animation.state.RemoveAllEvents();
        }
        removeAllBuff();
    }
    private void removeAllBuff()
    {
        Component[] buffs = GetComponents(typeof(IBuff));
        if (buffs != null && buffs.Length > 0)
        {
            for (int i = 0; i < buffs.Length; ++i)
            {
                ((IBuff)buffs[i]).remove();
            }
        }
    }
    /// <summary>
    /// Returns the bar and the monster to the pool without the kill rewards that damaged gives.
    /// </summary>
    public void release()
    {
        ObjectPool.Release(HPBar.gameObject);
        ObjectPool.Release(gameObject);
    }
    protected virtual void Update()
    {
        if (GameMap.IsPause)
        {
            return;
        }
        // Both cooldown timers keep growing while unpaused; attack and the contact hit reset them.
        atkTime += Time.deltaTime;
        atkBodyTime += Time.deltaTime;
        if (GameMap.Player != null)
        {
            //Player와의 거리 산정

            float distance = Vector3.Distance(transform.position, GameMap.Player.transform.position);

            //Player와 일정거리 이상이면 이동
            if (distance <= atkRange && curHP > 0)
            {
                //Player와 일정거리 이하면 공격딜레이 후 공격
                if (atkTime >= atkSpeed && !attackInProgress)
                {
                    attack();
                }
            }
            else if (this.EnableCollider && !IsLockMove)
            {
                move();
            }
        }
    }
    /// <summary>
    /// Builds the new position in px, py, pz and writes it once at the end, so the gravity and
    /// ground steps work on the same values.
    /// </summary>
    private void FixedUpdate()
    {
        if (GameMap.IsPause)
        {
            return;
        }
        float px = transform.position.x;
        float py = transform.position.y;
        float pz = transform.position.z;
        if (this.UseGravity)
        {
            // Gravity of 50 units per second squared; at 0.02 s per step velocityY drops by 1, and
            // after 23 such steps from rest it sits at -23.
            velocityY -= Time.fixedDeltaTime * 50; // 중력
            if (velocityY <= MAX_VELOCITY_Y)
            {
                velocityY = MAX_VELOCITY_Y; //최대중력

            }
            if (velocityY <= 0)
            {
                // Only a falling or resting monster probes 0.1 units down for ground on layer 11;
                // a hit lands it and snaps its y to the contact point.
                RaycastHit2D hitInfo = Physics2D.Raycast((Vector2)transform.position, -Vector2.up, 0.1f, 1 << 11);
                if (hitInfo.collider != null && hitInfo.transform.gameObject.layer == 11)
                {
                    IsGround = true;
                    velocityY = 0;
                    py = hitInfo.point.y;
                }
            }
        }
        bool isCorrnection = false;
        if (IsGround)
        {

            // While grounded the probe starts 0.1 above and reaches 0.1 below, so slopes and small
            // steps keep the monster on the surface.
            RaycastHit2D hitInfo = Physics2D.Raycast(new Vector2(px, py + 0.1f), -Vector2.up, 0.2f, 1 << 11);
            if (hitInfo.collider != null && hitInfo.transform.gameObject.layer == 11)
            {
                py = hitInfo.point.y;
                isCorrnection = true;
            }
        }
        if (velocityX != 0)
        {
            //타켓이 없이 이동중이면 속도를 줄여준다
            if (0f < velocityX)
            {
                // Each step removes a fraction dt of the speed, so it decays toward 0: at 0.02 s,
                // 10 becomes 9.8, then 9.604.
                velocityX -= Time.fixedDeltaTime * Mathf.Abs(velocityX); // 이동속도
                if (velocityX <= 0)
                {
                    velocityX = 0;
                }
            }
            else
            {
                velocityX += Time.fixedDeltaTime * Mathf.Abs(velocityX); // 이동속도
                if (velocityX >= 0)
                {
                    velocityX = 0;
                }
            }
            if (IsGround)
            {
                // Inside FixedUpdate Time.deltaTime equals the fixed step; ground motion is scaled
                // by 5 and air motion by 10.
                px += velocityX * Time.deltaTime * 5;
            }
            else
            {
                px += velocityX * Time.deltaTime * 10;
            }

        }
        // A snapped y is kept as is, so vertical velocity moves the monster only when no ground
        // was found.
        if (!isCorrnection)
        {
            py += velocityY * Time.fixedDeltaTime;
        }
        transform.position = new Vector3(px, py, pz);
    }

    public virtual void move()
    {
        // Steps toward the player along x only: speed 2 at 0.5 s per frame moves it 1 unit left or
        // right.
        int dir = GameMap.Player.transform.position.x < this.transform.position.x ? -1 : 1;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x + (speed * dir) * Time.deltaTime, this.transform.localPosition.y, this.transform.localPosition.z);
    }
    /// <summary>
    /// Returns the overkill left after this hit, or the raw value when the monster is already dead.
    /// </summary>
    public virtual float damaged( Collider2D collider , float value , float nockbackValue = 0.1f)
    {
        if (curHP <= 0)
        {
            return value;
        }        
        bool is_head_shot = isHeadShot(collider);
        value *= PlayerData.Current.Power;       
        if (is_head_shot)
        {
            value *= PlayerData.Current.HeadPower;
        }
        // Example: value 10, Power 2, HeadPower 1.5 and def 20 give 10 × 2 × 1.5 × 0.8 = 24.
        float _damaged = damagedWithDef(value);
        float displayDamaged = _damaged;
        // With 24 damage against curHP 15, displayDamaged is 9 and Score gains 15; against curHP
        // 50 it is 0 and Score gains 24.
        if (displayDamaged > curHP)
        {
            displayDamaged -= curHP;
        }
        else
        {
            displayDamaged = 0;
        }
        this.curHP -= _damaged;   
        this.HPBar.set(hp, curHP);
        this.Score += _damaged - displayDamaged;
        if (is_head_shot)
        {
            this.Score *= 1.25f;
        }
        nockback(nockbackValue);
        if (curHP <= 0)
        {
           
            GameMap.deadMonster(this);            
            // Level is read before experience is added, so levelUP fires only when this gain
            // raised it.
            int playerLv = PlayerData.Current.Level;
            if (is_head_shot)
            {
                PlayerData.Current.Exp += (int)(exp * PlayerData.Current.BonusExp * PlayerData.Current.BonusHeadExp);
            }
            else
            {
                PlayerData.Current.Exp += (int)(exp * PlayerData.Current.BonusExp);
            }                
            
            if (playerLv < PlayerData.Current.Level)
            {
                GameMap.Player.levelUP();
            }
            if (is_head_shot)
            {
                GameObject headShot = ObjectPool.Obtain("BloodLarge");
                // Parenting to the hit collider puts the blood at its spot, and moving it to the
                // map keeps that world position after the monster is released.
                headShot.transform.parent = collider.transform;
                headShot.transform.localPosition = Vector3.zero;
                headShot.transform.parent = GameMap.instance.transform;
                this.Score += this.hp / 10.0f;
            }
            die(collider, value);            
        }
        // Runs on every hit that reaches here, killing or not, and Score is cleared afterwards so
        // it never carries into the next hit.
        addScore();
        Score = 0;
        return displayDamaged;
    }
    protected virtual void nockback(float value)
    {     
        // A y rotation of 0 pushes toward +x, any other angle toward -x, by value units.
        int dir = transform.localEulerAngles.y == 0 ? 1 : -1;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x + (value * dir), this.transform.localPosition.y, this.transform.localPosition.z);
    }
    private void addScore()
    {
        // Popups stop at 50 active ScorePlus objects, but the player's score, ScoreCRC and the
        // world score are always updated.
        int iScore = Mathf.RoundToInt(Score);
        if (ObjectPool.ObtainCount("ScorePlus") < 50)
        {
            GameObject scorePlus = ObjectPool.Obtain("ScorePlus");
            scorePlus.transform.position = new Vector3(HPBar.transform.position.x, HPBar.transform.position.y + .5f, HPBar.transform.position.z);
            scorePlus.GetComponent<UIScorePlus>().show(iScore);
        }
        PlayerData.Current.Score += iScore;                
        PlayerData.ScoreCRC += iScore;
        PlayerData.Current.SetWorldScore(GameMap.World, PlayerData.Current.Score);
    }
    public virtual void die(Collider2D collider, float value)
    {
        ObjectPool.Release(HPBar.gameObject);
        ObjectPool.Release(gameObject);
    }
    /// <summary>
    /// Breaks the gold into the largest coins first: 167 gives 100, 50, 10, 5, 1 and 1; totals
    /// below 1 spawn nothing.
    /// </summary>
    protected void dropGold( float bonus )
    {
        int tmpGold = (int)(gold * bonus * PlayerData.Current.BonusGold);
        while (1 <= tmpGold)
        {
            Gold coin = null;
            
            if (tmpGold >= 100)
            {
                coin = ObjectPool.Obtain("Gold100").GetComponent<Gold>();
                tmpGold -= 100;
            }
            else if (tmpGold >= 50)
            {
                coin = ObjectPool.Obtain("Gold50").GetComponent<Gold>();
                tmpGold -= 50;
            }
            else if (tmpGold >= 10)
            {
                coin = ObjectPool.Obtain("Gold10").GetComponent<Gold>();
                tmpGold -= 10;
            }
            else if (tmpGold >= 5)
            {
                coin = ObjectPool.Obtain("Gold5").GetComponent<Gold>();
                tmpGold -= 5;
            }
            else
            {
                coin = ObjectPool.Obtain("Gold1").GetComponent<Gold>();
                tmpGold -= 1;
            }
            // Parenting and then reparenting to the map places each coin at the monster's position
            // in world space.
            coin.transform.parent = transform;
            coin.transform.localPosition = Vector3.zero;
            coin.transform.parent = GameMap.instance.transform;
        }
    }

    public virtual void OnTriggerEnter2DEX(Collider2D other , string arg = null )
    {
        if (other.tag.Equals("Player"))//몸박스
        {
            // Contact with the player hurts it at most once per atkBodySpeed seconds.
            if (atkBodyTime >= atkBodySpeed)
            {
                GameMap.Player.damaged(atk);
                atkBodyTime = 0;
            }
        }
    }
    public virtual void attack()
    {
        // Base attack only restarts the cooldown; subclasses add the actual strike.
        atkTime = 0;
    }
    public bool UseGravity
    {
        get;
        set;
    }
    public bool EnableCollider
    {
        get
        {
            // Reports the body colliders only, while the setter switches head, body and armour
            // together.
            return EnableBodyCollider;
        }
        set
        {
            EnableHeadCollider = EnableBodyCollider = EnableArmmorCollider = value;
        }
    }
    public bool EnableHeadCollider {
        get
        {
            return headCollider[0].enabled;
        }
        set
        {
            for (int i = 0; i < headCollider.Length; ++i)
            {
                headCollider[i].enabled = value;
            }
        }
    }
    public bool EnableBodyCollider{
        get
        {
            return bodyCollider[0].enabled;
        }
        set
        {
            for (int i = 0; i < bodyCollider.Length; ++i)
            {
                bodyCollider[i].enabled = value;
            }
        }
    }
    public bool EnableArmmorCollider
    {
        get
        {
            return armmorCollider[0].enabled;
        }
        set
        {
            for (int i = 0; i < armmorCollider.Length; ++i)
            {
                armmorCollider[i].enabled = value;
            }
        }
    }
    public virtual bool isHeadShot( Collider2D collider )
    {
        return isInTheseColliers(collider, headCollider);
    }
    public virtual bool isArmorShot(Collider2D collider)
    {
        return isInTheseColliers(collider, armmorCollider);
    }
    /// <summary>
    /// Matches by reference against the given array.
    /// </summary>
    private bool isInTheseColliers(Collider2D collider, Collider2D[] list)
    {
        for (int i = 0; i < list.Length; ++i)
        {
            if (list[i] == collider)
            {
                return true;
            }
        }
        return false;
    }
    
    public bool IsGround {get;set;
    }
    public bool IsLockMove
    {
        get
        {
            // Unset or empty storage reads as unlocked; otherwise the underscores are removed and
            // the rest parsed as a bool.
            if (isLockMoveEnc == null || isLockMoveEnc.Equals(string.Empty))
            {
                return false;
            }
            return System.Boolean.Parse(isLockMoveEnc.Replace("_", string.Empty));
        }
        set
        {
            isLockMoveEnc = "_" + value + "_";
        }
    }
    private float Score{
        get
        {
            return SimpleEnc.decUFloat(scoreEnc);
        }
        set
        {
            scoreEnc = SimpleEnc.encUFloat(value);
        }
    }
    public MonsterEnum.StatusRate BonusStatus
    {
        // Reading always gives null; only setting has an effect, applying the multipliers at once.
        get
        {
            return null;
        }
        set
        {
            applyBonusStatus(value);
        }
    }
    protected virtual void applyBonusStatus(MonsterEnum.StatusRate bonusStatus)
    {
        if (bonusStatus != null)
        {
            // Resets current HP to the new maximum and truncates the integer stats: hp 100 with
            // rate 1.5 gives 150.
            curHP = hp = (int)(hp * bonusStatus.hp);
            atk = (int)(atk * bonusStatus.atk);
            atkSpeed *= bonusStatus.atkSpeed;
            exp = (int)(exp * bonusStatus.exp);
            def = (int)(def * bonusStatus.def);
            gold = (int)(gold * bonusStatus.gold);
            speed *= bonusStatus.speed;
        }
    }
    public virtual float damagedWithDef(float damage){
        // def is a percentage cut: def 20 keeps 80 percent, and def 100 blocks all damage.
        float defValue = 1.0f - ((float)def) / 100.0f;
        float damaged = damage * defValue;
        return damaged;
    }
}
