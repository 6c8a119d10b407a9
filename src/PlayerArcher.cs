/*
 * Archer version of the player. attack starts a bow-draw tween, and when it finishes, shootArrow
 * fires the weapon, shakes the camera, plays a recoil on topMoveObject and flicks the hand. The
 * shotting flag stays set from the start of the draw until shootArrow, so attacks made during a
 * draw are ignored. resetWeaponPosition returns the bow lines, hand and under arm to rest and runs
 * on reset and on every shot; damaged adds a dodge check.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerArcher : Player
{
    public GameObject underArm;
    public Transform shotHand;
    public Transform topLine;
    public Transform bottomLine;

    /// <summary>
    /// Rest angles of the bow lines; the draw tween bends them apart from these.
    /// </summary>
    private float topLineAngleZ;
    private float bottomLineAngleZ = 180f;

    public bool shotting = false;

    public override void reset()
    {
        base.reset();
        shotting = false;

        resetWeaponPosition();

        LeanTween.cancel(gameObject);
    }

    /// <summary>
    /// A dead player does nothing, and a live active skill takes priority over shooting.
    /// </summary>
    public override void attack(float x, float y)
    {
        if (HP <= 0)
            return;

        if (activeSkillObject != null && activeSkillObject.activeInHierarchy)
        {
            activeSkill();
        }
        else if (weapon.IsAttackable && !shotting)
        {
            shotting = true;
            shotAnimation(shootArrow);
        }
    }

    /// <summary>
    /// Cancels the draw tweens and returns each part to rest; -0.064 is the x that shotAnimation
    /// eases underArm back to.
    /// </summary>
    public void resetWeaponPosition()
    {
        LeanTween.cancel(gameObject);

        if (shotHand != null)
        {
            LeanTween.cancel(shotHand.gameObject);
            shotHand.transform.localEulerAngles = new Vector3(shotHand.transform.localEulerAngles.x, shotHand.transform.localEulerAngles.y, 0);
            shotHand.transform.localEulerAngles = Vector3.zero;
        }

        if (underArm != null)
        {
            LeanTween.cancel(underArm);
            underArm.transform.localPosition = new Vector3(-0.064f, underArm.transform.localPosition.y, underArm.transform.localPosition.z);
        }

        if (topLine != null)
            topLine.transform.localEulerAngles = new Vector3(0, 0, topLineAngleZ);

        if (bottomLine != null)
            bottomLine.transform.localEulerAngles = new Vector3(0, 0, bottomLineAngleZ);
    }

    /// <summary>
    /// When PlayerData.Archer.Dodge is true, the hit is skipped and a pooled Dodge popup is placed
    /// at the player's position, then unparented so it doesn't follow. Otherwise it takes the same
    /// path as the base damage.
    /// </summary>
    public override void damaged(float atk)
    {
        if (HP <= 0)
            return;
        if (PlayerData.Archer.Dodge)
        {
            GameObject dodge = ObjectPool.Obtain("Dodge");
            dodge.transform.parent = transform;
            dodge.transform.localPosition = Vector3.zero;
            dodge.transform.parent = null;
            dodge.GetComponent<UIDodge>().show();
        }
        else
        {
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
    }

    public void shootArrow()
    {
        shotting = false;
        resetWeaponPosition();

        if (weapon.IsAttackable && HP > 0)
        {
            float strength = weapon.shot(0, 0);
            SmoothFollow2D.Shake();

            // dir is the look direction's sign times the facing: looking right while facing left
            // (y 180) gives -1, and looking left while facing left gives 1.
            int dir = weapon.getLookAtDir(0).x >= 0 ? 1 : -1;

            if (dir == 1)
                dir *= transform.localEulerAngles.y == 0 ? 1 : -1;
            else if (transform.localEulerAngles.y != 0 && dir == -1)
                dir = 1;

            if (originAngleZ == 0)
                StopCoroutine(revound);
            revound = shotRevound(dir, strength);
            StartCoroutine(revound);
        }

        // The hand flick runs even when no shot was fired.
        LeanTween.rotateLocal(shotHand.gameObject, new Vector3(0, 0, 60), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(onCompleteShot);
    }

    IEnumerator revound;

    /// <summary>
    /// Over five frames, moves topMoveObject back and up by 0.02 and turns it 3 degrees per frame,
    /// scaled by dir and strength; with dir 1 and strength 1 it ends at (-0.1, 0.1) and 15 degrees,
    /// and the next frame snaps it back.
    /// </summary>
    public IEnumerator shotRevound(int dir, float strength)
    {
        float originAngleZ = armsChildObject.transform.localEulerAngles.z;
        for (int i = 0; i < 5; i++)
        {
            yield return null;
            topMoveObject.transform.localPosition = new Vector3(-(i + 1) * 0.02f * dir * strength, (i + 1) * 0.02f * dir * strength, 0);
            topMoveObject.transform.localEulerAngles = new Vector3(0, 0, (i + 1) * 3 * dir * strength);
        }
        yield return null;
        topMoveObject.transform.localPosition = Vector3.zero;
        topMoveObject.transform.localEulerAngles = Vector3.zero;
    }

    public override void onRun(int dir)
    {
    }

    private void shotAnimation(Action onShotReady)
    {
        shotAnimation(onShotReady, 0.1f);
    }

    /// <summary>
    /// Cancels running tweens so a new draw starts clean, snaps underArm forward to 0.32 and eases
    /// it back over 0.18 s, while a 0 to 20 value over time drives onShotAnimationValue and calls
    /// onShotReady at the end.
    /// </summary>
    public void shotAnimation(Action onShotReady, float time)
    {
        LeanTween.cancel(gameObject);
        LeanTween.cancel(shotHand.gameObject);
        LeanTween.cancel(underArm);

        underArm.transform.localPosition = new Vector3(0.32f, underArm.transform.localPosition.y, underArm.transform.localPosition.z);
        LeanTween.moveLocalX(underArm, -0.064f, 0.18f).setEase(LeanTweenType.easeOutQuad);

        LeanTween.value(gameObject, onShotAnimationValue, 0, 20, time).setOnComplete(onShotReady).setEase(LeanTweenType.easeOutQuad);
    }

    private void onShotAnimationValue(float value)
    {
        topLine.transform.localEulerAngles = new Vector3(topLine.transform.localEulerAngles.x, topLine.transform.localEulerAngles.y, topLineAngleZ - value);
        bottomLine.transform.localEulerAngles = new Vector3(bottomLine.transform.localEulerAngles.x, bottomLine.transform.localEulerAngles.y, bottomLineAngleZ + value);
        shotHand.transform.localEulerAngles = new Vector3(shotHand.transform.localEulerAngles.x, shotHand.transform.localEulerAngles.y, value * 2);
    }

    public void onCompleteShot()
    {
        shotHand.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Same swap as the base, without cancelling a gun reload.
    /// </summary>
    public override void swqpWeapon()
    {
        Item.Weapon temp = MainWeapon;
        eqiupWeapon(SecondWeapon);
        SecondWeapon = temp;
    }
}
