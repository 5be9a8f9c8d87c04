// Stand-in for the NGUI widget library: only the widgets and tweens that the touch controls use.
using UnityEngine;

public class UIBasicSprite : MonoBehaviour
{
	public int width = 100, height = 100;
	public float alpha = 1f;
	public Texture mainTexture;

	// Centred on the widget: in its own space, or in relativeTo's when one is given.
	public Bounds CalculateBounds(Transform relativeTo = null)
	{
		Vector3 c = relativeTo == null ? Vector3.zero : transform.position - relativeTo.position;
		return new Bounds(c, new Vector3(width, height, 0));
	}
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UITexture : UIBasicSprite { }

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public class UICamera : MonoBehaviour
{
	public static int currentTouchID = -1;
}

// Each frame moves the tween toward its end over duration seconds; it switches itself off there.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	int direction = 1;

	public void ResetToBeginning() { factor = direction > 0 ? 0f : 1f; }
	public void Play(bool forward = true) { direction = forward ? 1 : -1; enabled = true; }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	void Update()
	{
		factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
		Sample(factor);
		if (factor == (direction > 0 ? 1f : 0f)) enabled = false;
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void Sample(float f) { GetComponent<UIBasicSprite>().alpha = Mathf.Lerp(from, to, f); }
}
