/*
 * A pooled floating "dodge" label. Calling show() makes it green and opaque, cancels older tweens
 * on it, and raises it 1.5 units over one second. At the same time it fades the alpha from 1 to 0
 * over 0.75 s and returns the object to the pool when the fade ends.
 */
using UnityEngine;

public class UIDodge : MonoBehaviour, IPoolItem {

    public tk2dTextMesh text;

    #region IPoolItem implementation

    public virtual void AwakePoolItem ()
    {
    }

    public virtual void StartPoolItem ()
    {
    }

    #endregion

    public void show() {
        text.color = new Color(77f/255f, 218f/255f, 77f/255f, 1f);

        LeanTween.cancel (this.gameObject);
        LeanTween.moveLocalY (this.gameObject, transform.localPosition.y + 1.5f, 1f).setEase (LeanTweenType.easeOutQuart);
        // The release comes with the 0.75 s fade, before the one-second rise has finished.
        LeanTween.value (this.gameObject, onValueUpdate, 1f, 0f, 0.75f).setOnComplete(onComplete);
    }

    void onValueUpdate(float val) {
        text.color = new Color(77f/255f, 218f/255f, 77f/255f, val);
    }

    void onComplete() {
        ObjectPool.Release (this.gameObject);
    }
}
