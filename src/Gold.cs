/*
 * A pooled coin pickup. It launches with random upward and sideways speed, falls under its own
 * gravity until a short downward ray hits, then bobs in place. Touching an object tagged Player
 * disables its collider, adds the parsed value to PlayerData.Gold and raises a "+value" label.
 * With the collider off, Update fades the coin and label, and the end of the label tween returns
 * the coin to ObjectPool.
 */
using UnityEngine;

public class Gold : MonoBehaviour, IPoolItem {
    public string value;
    public tk2dTextMesh text;
    public tk2dSprite gold;
    public bool rotate;

    public GameObject spriteParent;

    private float angleY;

    private bool UseGravity {
        get;
        set;
    }
    private bool IsGround {
        get;
        set;
    }
    private float time;
    private int waveDir;

    [HideInInspector]
    public float velocityY;
    [HideInInspector]
    public float velocityX;

    public float rightWallX;
    public float leftWallX;

    #region IPoolItem implementation

    public virtual void AwakePoolItem ()
    {
        // The collider's enabled flag doubles as the "not yet collected" state read by Update, and
        // time must restart at zero for the fade. The label gets alpha 0 so it stays hidden until
        // the fade sets alpha near 1.
        gameObject.collider2D.enabled = true;
        UseGravity = true;
        gold.color = new Color(1f, 1f, 1f, 1f);
        text.color = new Color (1, 227f/255f, 0, 0);
        time = 0;
    }


    public virtual void StartPoolItem ()
    {
        // For example, a velocityY of 20 loses 25 per second, so the coin rises for 0.8 s before
        // the ground check below can run.
        velocityX = MathUtil.random (-1f, 1f);
        velocityY = MathUtil.random (15f, 20f);
        IsGround = false;
        rightWallX = GameMap.RightWallX;
        leftWallX = GameMap.LeftWallX;
        
        waveDir = 1;

        // Undo the offsets left by the previous use and stop the bob tween still looping on
        // spriteParent.
        spriteParent.transform.localPosition = new Vector3 (0, 0, -1);
        text.transform.localPosition = new Vector3 (0, 0, 0.5f);
        LeanTween.cancel (spriteParent);
    }

    #endregion

    void FixedUpdate() {
        // Once landed, the coin stops here on every later step, so the 1.5 ground multiplier below
        // applies only on the step it lands.
        if (IsGround || GameMap.IsPause) {
            return;
        }

        float posX = transform.position.x;
        float posY = transform.position.y;
        float posZ = transform.position.z;

        if(UseGravity) {
            velocityY -= Time.fixedDeltaTime * 25f;
            // The ground ray runs only while falling, so a coin that passes ground on the way up
            // cannot land early.
            if(velocityY <= 0) {
                RaycastHit2D hit = Physics2D.Raycast (transform.position, -Vector2.up, 0.1f, 2048);
                if(hit.collider != null && hit.transform.gameObject.layer == 11) {
                    IsGround = true;
                    velocityY = 0;
                    UseGravity = false;
                    // The sprite bobs 0.25 below its resting height and back, once per second each
                    // way, for as long as the tween lives.
                    LeanTween.moveLocalY(spriteParent, spriteParent.transform.localPosition.y - 0.25f, 1f).setLoopPingPong().setEase(LeanTweenType.easeInOutSine);
                }
            }
        }

        if(velocityX != 0f) {
            if(velocityX > 0f) {
                // Sideways speed shrinks by half of itself per second: with a 0.02 s step, 1.0
                // becomes 0.99.
                velocityX -= Time.fixedDeltaTime * Mathf.Abs(velocityX) / 2f;
                if(velocityX <= 0f) {
                    velocityX = 0f;
                }

            } else {
                velocityX += Time.fixedDeltaTime * Mathf.Abs(velocityX) / 2f;
                if(velocityX >= 0f) {
                    velocityX = 0f;
                }
            }

            if(!IsGround) {
                posX += velocityX * Time.deltaTime * 10f;
            } else {
                posX += velocityX * Time.deltaTime * 1.5f;

            }
        }

        // A coin that is still sliding or falling is held at least 1 unit inside each wall, and
        // hitting a wall stops its sideways motion.
        if(velocityX != 0 || UseGravity) {
            if(posX >= (rightWallX - 1)) {
                velocityX = 0;
                posX = rightWallX - 1;
            } else if(posX <= (leftWallX + 1)) {
                velocityX = 0;
                posX = leftWallX + 1;
            }
        }


        posY += velocityY * Time.fixedDeltaTime;

        transform.position = new Vector3(posX, posY, posZ);
    }

    void Update() {
        // An enabled collider means the coin is uncollected and may spin. A disabled one means it
        // has been picked up and fades.
        if(collider2D.enabled) {
            if(rotate) {
                // Adds 400 degrees per second and wraps the result into the 0 to 360 range.
                angleY = gold.transform.localEulerAngles.y + 400 * Time.deltaTime;
                angleY = angleY % 360;
                gold.transform.localEulerAngles = new Vector3(0, angleY, 0);
            }

        } else {
            // Alpha is 1 minus twice the elapsed time: 0.5 at 0.25 s and 0 at 0.5 s, which is when
            // the label's rise ends and the coin is released.
            if (time < 1f) {
                time += Time.deltaTime;
                text.color = new Color (1, 227f/255f, 0, 1f - time*2);
                gold.color = new Color (1f, 1f, 1f, 1f - time*2);
            }
        }
    }

    void OnTriggerEnter2D (Collider2D other) {
        // Disabling the collider first stops repeat pickups and switches Update to the fade. value
        // must hold an integer string for int.Parse.
        if(other.tag.Equals("Player")) {
            collider2D.enabled = false;
            audio.Play();
            UseGravity = false;
            text.text = "+" + value;
            LeanTween.moveLocalY (text.gameObject, 2, 0.5f).setEase (LeanTweenType.easeOutQuad).setOnComplete (onCompleteEatEffectf);

            PlayerData.Gold += int.Parse(value);
        }
    }

    /// <summary>
    /// Runs when the label's 0.5 s rise finishes.
    /// </summary>
    void onCompleteEatEffectf() {
        ObjectPool.Release (this.gameObject);
    }
}
