/*
 * Runs a side-scrolling player character. Update turns arrow-key presses into movement flags and
 * double-tap jumps. FixedUpdate uses those flags to apply hand-rolled gravity, horizontal motion,
 * ground snapping, body animation status and the walking sound. Health is kept through SimpleEnc
 * and regenerates on a half-second timer; when damaged brings it to zero, die flings the body with
 * the rigidbody and a coroutine later either spends a heart to restart or ends the game. Weapons
 * are changed by destroying and re-instantiating the child of weaponParent, and LookAt aims
 * whatever transform weaponTranfrom holds, which reset (called from Start) fills in.
 */
using System;
using System.Collections;
using UnityEngine;

public class Player : MonoBehaviour, IPoolItem
{
    /// <summary>
    /// Terminal fall speed: FixedUpdate clamps velocityY so it never drops below this.
    /// </summary>
    private const float MAX_VELOCITY_Y = -23;
    private const float SPEED = 10;

    private tk2dSpriteAnimator animator;

    #region --------------Key--------------
    /// <summary>
    /// Seconds since the last arrow press, advanced by Update only while one of the four flags
    /// below is armed.
    /// </summary>
    private float doubleDownTime;
    /// <summary>
    /// At most one flag is armed at a time, because each press handler clears the other three, so
    /// pressing the opposite arrow cancels a pending double-tap.
    /// </summary>
    private bool doubleDownableRRight, doubleDownableRLeft, doubleDownableLRight, doubleDownableLLeft;
    #endregion

    public Type type;
    public Status status;

    public GameObject body;
    public GameObject[] bodies;
    public GameObject topAngleObject;
    public GameObject topMoveObject;
    public GameObject armsObject;
    public GameObject armsChildObject;
    public GameObject weaponParent;
    protected IWeapon weapon;
    
    protected Transform weaponTranfrom;
    public GameObject activeSkillObject;

    /// <summary>
    /// Vertical speed in units per second, integrated by FixedUpdate; jump sets it to 26 and
    /// gravity pulls it down toward MAX_VELOCITY_Y.
    /// </summary>
    [HideInInspector]
    public float velocityY;
    public bool UseGravity { get; set; }
    public bool IsRightDown { get; set; }
    public bool IsLeftDown { get; set; }
    public bool isRightDoubleDown { get; set; }
    public bool isLeftDoubleDown { get; set; }
    private bool isGround;

    public bool IsGround
    {
        get { return isGround; }
        // Setting true clears the tilt that jump puts on topAngleObject, so landing levels the
        // upper body.
        set
        {
            if (value)
                topAngleObject.transform.localEulerAngles = Vector3.zero;
            isGround = value;
        }
    }

    public int LastMovedDir { get; set; }

    private int encHP;
    /// <summary>
    /// HP is held only in encoded form, so compound updates such as HP += n decode, add and
    /// re-encode through SimpleEnc.
    /// </summary>
    public int HP { get { return SimpleEnc.decInt(encHP); } set { encHP = SimpleEnc.encInt(value); } }
    public Shadow shadow;
    public ReloadBar ReloadBar;
    public UILevelUP uiLevelUP;
    public HPBar HPBar;
    public AudioSource walkAudio;
    public AudioSource jumpAudio;
    public bool testShot = false;

    /// <summary>
    /// Registers with GameMap and takes the IWeapon component from the first child of weaponParent,
    /// the same child that eqiupWeapon later replaces.
    /// </summary>
    public virtual void AwakePoolItem()
    {
        GameMap.registPlayer(this);
        weapon = weaponParent.transform.GetChild(0).GetComponent(typeof(IWeapon)) as IWeapon;
    }

    public virtual void StartPoolItem()
    {

    }

    private void Start()
    {
        reset();
        // Runs after reset has filled the bar, then lifts it 3 units above the player and tints
        // it.
        HPBar.transform.localPosition = new Vector3(0, 3, 0);
        HPBar = HPBar.GetComponent<HPBar>();
        HPBar.sprite.color = new Color(0f, 0.6666667f, 0f);
    }

    /// <summary>
    /// Restores per-life state. gravityScale goes to 0 because FixedUpdate integrates vertical
    /// motion by hand; die raises it so physics can take over the fall.
    /// </summary>
    public virtual void reset()
    {
        UseGravity = true;

        doubleDownableRRight = doubleDownableRLeft = doubleDownableLRight = doubleDownableLLeft = false;
        doubleDownTime = 0;
        HP = PlayerData.Current.MaxHP;
        if (HPBar != null)
        {
            HPBar.set(HP, HP);
        }
        if (Weapon != null)
        {
            Weapon.reset();
        }
        transform.localPosition = new Vector3(0, -2, 0);
        transform.localEulerAngles = Vector3.zero;
        rigidbody2D.velocity = Vector2.zero;
        rigidbody2D.gravityScale = 0;
        velocityY = 0f;
        // Clearing isDead re-enables Update and FixedUpdate, which return early while it is set.
        isDead = false;

        IsRightDown = false;
        IsLeftDown = false;

        body.transform.localEulerAngles = Vector3.zero;
        weaponTranfrom = weaponParent.transform;

        armsChildObject.transform.localEulerAngles = Vector3.zero;

        if (armsChildObject.transform.childCount >= 1)
        {
            armsChildObject.transform.GetChild(0).localEulerAngles = new Vector3(0, 0, 0);
        }
    }

    private void FixedUpdate()
    {
        if (GameMap.IsPause || isDead)
            return;

        onFixedUpdate(Time.fixedDeltaTime);

        float x = transform.localPosition.x;
        float y = transform.localPosition.y;
        float z = transform.localPosition.z;
        float prevY = y;

        if (UseGravity)
        {
            // Gravity of 50 per second squared: with a 0.02 s step velocityY loses 1 per step, so
            // a jump starting at 26 peaks after 26 steps and reaches the -23 cap 23 steps later.
            velocityY -= Time.fixedDeltaTime * 50;
            if (velocityY <= MAX_VELOCITY_Y)
                velocityY = MAX_VELOCITY_Y;
        }

        y = y + velocityY * Time.fixedDeltaTime;

        // Right wins when both arrows are held. Facing is set by turning the whole transform to y
        // 0 or 180, and the check rounds the float Euler readback before comparing.
        if (IsRightDown)
        {
            x += SPEED * Time.fixedDeltaTime * PlayerData.Current.Speed;
            if (IsGround)
                notifiToBodies(Status.RUN);
            if (Mathf.RoundToInt(transform.localEulerAngles.y) != 0)
                transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        else if (IsLeftDown)
        {
            x -= SPEED * Time.fixedDeltaTime * PlayerData.Current.Speed;
            if (IsGround)
                notifiToBodies(Status.RUN);
            if (Mathf.RoundToInt(transform.localEulerAngles.y) != 180)
                transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            if (IsGround)
                notifiToBodies(Status.IDLE);
        }

        // Compares the x still on the transform with the new x before it is written, giving 1, -1
        // or 0 for this step.
        if (transform.localPosition.x < x)
            LastMovedDir = 1;
        else if (transform.localPosition.x > x)
            LastMovedDir = -1;
        else
            LastMovedDir = 0;

        bool isRaycast = false;
        // While grounded, a 0.2 unit ray cast down from 0.1 above the previous y, limited by the
        // 2048 layer mask, snaps the player onto the surface and discards the gravity result.
        // velocityY keeps falling to the cap meanwhile, so stepping off an edge where the ray
        // misses starts the fall at MAX_VELOCITY_Y.
        if (IsGround)
        {
            RaycastHit2D hit = Physics2D.Raycast(new Vector3(x, prevY + 0.1f), -Vector2.up, 0.2f, 2048);
            if (hit.collider != null)
            {
                isRaycast = true;
                transform.position = new Vector3(x, hit.point.y);
            }
        }
        if (!isRaycast)
            transform.localPosition = new Vector3(x, y, z);

        // The walking sound plays only while an arrow is held on the ground and stops otherwise,
        // including in mid-air.
        if ((IsRightDown || IsLeftDown) && IsGround)
        {
            if (!walkAudio.isPlaying)
            {
                walkAudio.Play();
            }
        }
        else
        {
            if (walkAudio.isPlaying)
            {
                walkAudio.Stop();
            }
        }
    }

    /// <summary>
    /// Every half second, adds MaxHP times Recorvery, rounded and capped at MaxHP; for example
    /// MaxHP 200 and Recorvery 0.02 add 4 HP per tick. Subclasses that override this replace the
    /// regeneration.
    /// </summary>
    protected virtual void onFixedUpdate(float elipseTime)
    {
        healTime += elipseTime;
        if (healTime >= 0.5)
        {
            int maxHP = PlayerData.Current.MaxHP;
            HP += Mathf.RoundToInt(maxHP * PlayerData.Current.Recorvery);
            if (HP > maxHP)
            {
                HP = maxHP;
            }
            healTime = 0;
            HPBar.set(maxHP, HP);
        }
    }

    public virtual void attack(float x, float y)
    {

    }

    public virtual void magic(Item.Magic magic)
    {

    }

    /// <summary>
    /// Fires the held skill only if its object is active in the scene, then drops the reference so
    /// it fires once.
    /// </summary>
    public virtual void activeSkill()
    {
        if (activeSkillObject != null && activeSkillObject.activeInHierarchy)
        {
            ((IActiveSkill)activeSkillObject.GetComponent(typeof(IActiveSkill))).action();
            activeSkillObject = null;
        }
    }

    /// <summary>
    /// Pushes the status to each IStatus on bodies only when it changes, but calls onRun on every
    /// RUN notification, which FixedUpdate sends each step while running on the ground.
    /// </summary>
    public void notifiToBodies(Status status)
    {
        if (this.status != status)
        {
            for (int i = 0; i < bodies.Length; i++)
            {
                ((IStatus)bodies[i].GetComponent(typeof(IStatus))).setStatus(status);
            }
        }
        this.status = status;

        if (status == Status.RUN)
        {
            onRun(0);
        }
    }

    public virtual void onRun(int dir)
    {

    }

    /// <summary>
    /// Right arrow presses go to onRRightDown and left arrow presses to onLLeftDown; a key-up is
    /// checked only when that key was not pressed in the same frame.
    /// </summary>
    private void Update()
    {
        if (GameMap.IsPause || isDead)
            return;

        if (doubleDownableRRight || doubleDownableRLeft || doubleDownableLRight || doubleDownableLLeft)
            doubleDownTime += Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            onRRightDown();
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            onRightUp();
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            onLLeftDown();
        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            onLeftUp();
        }
    }

    #region Button Method
    /// <summary>
    /// A second right press within 0.5 s, made while grounded, jumps right: a press at t=0 followed
    /// by one at t=0.3 jumps, while a second press at t=0.6 only restarts the window. The timer
    /// resets on every press, so a third quick tap jumps again.
    /// </summary>
    private void onRRightDown()
    {
        if (doubleDownableRRight && doubleDownTime <= 0.5f && IsGround)
        {
            onRightDoubleDown();
        }

        resetKeydownTime();
        IsRightDown = true;

        doubleDownableRRight = true;
        doubleDownableLLeft = doubleDownableLRight = doubleDownableRLeft = false;
    }

    /// <summary>
    /// Same double-tap rule as onRRightDown, tracked on its own flag.
    /// </summary>
    private void onLRightDown()
    {
        if (doubleDownableLRight && doubleDownTime <= 0.5f && IsGround)
        {
            onRightDoubleDown();
        }

        resetKeydownTime();
        IsRightDown = true;

        doubleDownableLRight = true;
        doubleDownableRRight = doubleDownableLLeft = doubleDownableRLeft = false;
    }

    private void onRightUp()
    {
        IsRightDown = false;
    }

    /// <summary>
    /// Same double-tap rule, jumping left when its own flag is armed.
    /// </summary>
    private void onRLeftDown()
    {
        if (doubleDownableRLeft && doubleDownTime <= 0.5f && IsGround)
        {
            onLeftDoubleDown();
        }

        resetKeydownTime();
        IsLeftDown = true;

        doubleDownableRLeft = true;
        doubleDownableRRight = doubleDownableLLeft = doubleDownableLRight = false;
    }

    private void onLLeftDown()
    {
        if (doubleDownableLLeft && doubleDownTime <= 0.5f && IsGround)
        {
            onLeftDoubleDown();
        }

        resetKeydownTime();
        IsLeftDown = true;

        doubleDownableLLeft = true;
        doubleDownableRRight = doubleDownableLRight = doubleDownableRLeft = false;
    }

    private void onLeftUp()
    {
        IsLeftDown = false;
    }

    private void onRightDoubleDown()
    {
        notifiToBodies(Status.JUMP);
        jump(1);
    }

    private void onLeftDoubleDown()
    {
        notifiToBodies(Status.JUMP);
        jump(-1);
    }

    /// <summary>
    /// Sets the upward speed to 26 and clears IsGround, which stops FixedUpdate from snapping to
    /// the floor; the tilt stays until IsGround is set true again.
    /// </summary>
    private void jump(int dir)
    {
        velocityY = 26;
        IsGround = false;
        jumpAudio.Play();
        if (dir == 1)
        {
            topAngleObject.transform.localEulerAngles = new Vector3(0, 0, 320);
        }
        else if (dir == -1)
        {
            topAngleObject.transform.localEulerAngles = new Vector3(0, 0, -40);
        }
    }

    private void resetKeydownTime()
    {
        doubleDownTime = 0;
    }
    #endregion

    private void OnCollisionEnter2D(Collision2D collision)
    {

    }

    private bool isDead;
    /// <summary>
    /// Damage is atk divided by Defense, truncated toward zero, so atk 25 with Defense 2 removes
    /// 12. The early return stops a dead player from dying twice; the hurt sound restarts only if
    /// it is not already playing.
    /// </summary>
    public virtual void damaged(float atk)
    {
        if (HP <= 0)
            return;
        HP -= (int)(atk / PlayerData.Current.Defense);

        if (HP <= 0)
        {
            HP = 0;
            die();
            AudioManager.instance.death.Play();
        }
        else
        {
            if (!AudioManager.instance.argh.isPlaying)
            {
                AudioManager.instance.argh.Play();
            }
        }
        HPBar.set(PlayerData.Current.MaxHP, HP);
    }

    /// <summary>
    /// Hands the body to physics with a random kick (integer Random.Range, so x in -5..4 and y in
    /// 8..11) and gravity, tips the body over, and sets isDead so input and manual movement stop.
    /// The active skill object returns to the pool.
    /// </summary>
    public void die()
    {
        rigidbody2D.velocity = new Vector2(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(8, 12));
        rigidbody2D.gravityScale = 2;
        LeanTween.rotateLocal(body, new Vector3(0, 0, 90), 1.0f).setEase(LeanTweenType.easeOutQuart);

        isDead = true;

        if (activeSkillObject != null)
        {
            ObjectPool.Release(activeSkillObject);
            activeSkillObject = null;
        }

        StartCoroutine(coDie());
    }

    /// <summary>
    /// After 2.5 s, spends a heart to restart with the weapon's ammo refilled, or ends the game
    /// when no hearts are left.
    /// </summary>
    IEnumerator coDie()
    {
        yield return new WaitForSeconds(2.5f);
        
        if (PlayerData.Current.Heart >= 1)
        {
            PlayerData.Current.Heart -= 1;
            GameMap.restart();
            UI.showRevival();
            if (weapon != null)
            {
                weapon.CurBullet = weapon.MaxBullet;
            }

        }
        else
        {
            GameMap.gameOver();
        }
    }

    public void levelUP()
    {
        PlayerData.Current.SkillPoint += 1;
        uiLevelUP.show();
        PlayerData.update();
    }

    /// <summary>
    /// Setting goes through eqiupWeapon with the value's Type, so the assigned object itself is not
    /// stored; a fresh instance is loaded instead.
    /// </summary>
    public IWeapon Weapon
    {
        get { return weapon; }
        set { eqiupWeapon(value.Type); }
    }

    public Item.Weapon MainWeapon { get; set; }
    public Item.Weapon SecondWeapon { get; set; }

    /// <summary>
    /// Cancels any reload on the current gun, then swaps main and second; SecondWeapon receives the
    /// old main even when eqiupWeapon declines the switch.
    /// </summary>
    public virtual void swqpWeapon()
    {
        ((Gun)Weapon).reloadCancel();
        Item.Weapon temp = MainWeapon;
        eqiupWeapon(SecondWeapon);
        SecondWeapon = temp;
    }

    /// <summary>
    /// Does nothing when the type is already main or the player doesn't own it. Otherwise it
    /// destroys child 0 of weaponParent, loads the prefab at Weapons/ plus the type name from
    /// Resources, and parents it with a zeroed local pose. Destroy takes effect at frame end, so
    /// the old object still occupies child 0 until then.
    /// </summary>
    public virtual void eqiupWeapon(Item.Weapon type)
    {
        if (MainWeapon != type)
        {
            PlayerDefaultData.Weapon weapon = PlayerData.Current.getWeapon(type);

            if (weapon != null && weapon.Have)
            {
                MainWeapon = type;
                Destroy(weaponParent.transform.GetChild(0).gameObject);

                GameObject weaponObject = Instantiate(Resources.Load("Weapons/" + type, typeof(GameObject))) as GameObject;

                weaponObject.transform.parent = weaponParent.transform;
                weaponObject.transform.localPosition = Vector3.zero;
                weaponObject.transform.localEulerAngles = Vector3.zero;

                weaponTranfrom = weaponObject.transform;
                this.weapon = weaponObject.GetComponent(typeof(IWeapon)) as IWeapon;
            }
        }
    }

    protected float originAngleZ;

    private float lookAtAngleZ;
    /// <summary>
    /// Aims the weapon by z angle in degrees. Values in [-80, 90) rotate it directly; all others
    /// mirror it with y 180. For example, 45 gives z 44, and 135 gives y 180 with z -316. The
    /// getter returns this adjusted angle, not the value that was set.
    /// </summary>
    public float LookAt
    {
        get
        {
            return lookAtAngleZ;
        }
        set
        {
            lookAtAngleZ = value;

            if (-80f <= lookAtAngleZ && lookAtAngleZ < 90)
            {
                lookAtAngleZ = lookAtAngleZ - 1;

                weaponTranfrom.rotation = Quaternion.Euler(new Vector3(0, 0, lookAtAngleZ));
            }
            else
            {
                lookAtAngleZ = -lookAtAngleZ - 180 - 1;

                weaponTranfrom.rotation = Quaternion.Euler(new Vector3(0, 180, lookAtAngleZ));
            }
        }
    }

    public Transform WeaponTranfrom
    {
        get { return weaponTranfrom; }
    }

    /// <summary>
    /// Seconds since the last regeneration tick.
    /// </summary>
    private float healTime;

    public enum Type
    {
        NONE, Gunner, Archer, Wizard
    }

    public enum Status
    {
        IDLE, RUN, JUMP
    }
}
