// Stand-in for 2D Toolkit (tk2d 2.x): the sprite, text mesh, mask, scrollable area and button components the game uses.
// They are MonoBehaviours that hold their values (setting a property takes effect by itself, no Commit()); nothing is drawn.
// A tk2dUIItem button SendMessages its target when clicked (Click(), what a touch on it does); a tk2dUIScrollableArea
// SendMessages its target when its Value changes, as tk2d's do.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] protected Color _color = new Color(1, 1, 1, 1);
	[SerializeField] protected Vector3 _scale = new Vector3(1, 1, 1);
	[SerializeField] protected int _spriteId = 0;
	[SerializeField] protected int renderLayer = 0;

	public Color color {
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale {
		get { return _scale; }
		set { _scale = value; }
	}

	public int spriteId {
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public int SortingOrder {
		get { return renderLayer; }
		set { renderLayer = value; }
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] private string _text = "";
	[SerializeField] private Color _color = new Color(1, 1, 1, 1);
	[SerializeField] private Color _color2 = new Color(1, 1, 1, 1);

	// the text as set, inline colour codes (^cRGBA) included
	public string text {
		get { return _text; }
		set { _text = value; }
	}

	public Color color {
		get { return _color; }
		set { _color = value; }
	}

	// bottom colour of the gradient
	public Color color2 {
		get { return _color2; }
		set { _color2 = value; }
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
}

public class tk2dUIMask : MonoBehaviour
{
	public Vector2 size = new Vector2(1, 1);

	// rebuilds the mask mesh from size; there is no mesh here
	public void Build()
	{
	}
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] private float contentLength = 1;
	[SerializeField] private float percent = 0;
	public GameObject SendMessageTarget = null;
	public string SendMessageOnScrollMethodName = "";

	public float ContentLength {
		get { return contentLength; }
		set { contentLength = value; }
	}

	// scroll position 0..1; a change sends the scroll message with this area as its argument
	public float Value {
		get { return Mathf.Clamp01(percent); }
		set {
			value = Mathf.Clamp01(value);
			if (value != percent) {
				percent = value;
				if (SendMessageTarget != null && SendMessageOnScrollMethodName.Length > 0) {
					SendMessageTarget.SendMessage(SendMessageOnScrollMethodName, this);
				}
			}
		}
	}

	public void SetScrollPercentWithoutEvent(float newScrollPercent)
	{
		percent = Mathf.Clamp01(newScrollPercent);
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget = null;
	public string SendMessageOnClickMethodName = "";

	// a full press and release on the item (tk2d's SimulateClick); the game's buttons use only the click message
	public void Click()
	{
		if (sendMessageTarget != null && SendMessageOnClickMethodName.Length > 0) {
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		}
	}
}
