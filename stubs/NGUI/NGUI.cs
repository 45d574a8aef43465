// Stand-in for the NGUI library: the members that the scripts call. A click is
// SendMessage("OnClick") on an active object, which UIEventListener passes to its onClick.
using UnityEngine;

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate (GameObject go);
	public VoidDelegate onClick;

	void OnClick () {
		if (onClick != null) {
			onClick(gameObject);
		}
	}

	public static UIEventListener Get (GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) {
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}
}

public static class NGUITools {
	public static void SetActive (GameObject go, bool state) {
		if (go) {
			go.SetActive(state);
		}
	}
}

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
}

public class UILabel : UIWidget {
	public string text = string.Empty;
}

public class UISprite : UIWidget {
	public float fillAmount = 1f;
}

public class UITexture : UIWidget {
	public Texture mainTexture;

	public void MakePixelPerfect () {
		if (mainTexture != null) {
			width = mainTexture.width;
			height = mainTexture.height;
		}
	}
}

public class UIButton : MonoBehaviour {
	public bool isEnabled = true;
	public string normalSprite = string.Empty;
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;

	public void Invalidate (bool includeChildren) { }
	public void Refresh () { }
}

// onChange runs when the value changes; the scene wires it.
public class UISlider : MonoBehaviour {
	public System.Action onChange;
	float mValue = 1f;

	public float value {
		get { return mValue; }
		set {
			if (mValue != value) {
				mValue = value;
				if (onChange != null) {
					onChange();
				}
			}
		}
	}
}

// The touches that the host passes on.
public class UICamera : MonoBehaviour {
	public static int touchCount;
	public static RaycastHit lastHit;
}

// Plays from the start each time it is enabled, over duration seconds, then turns itself off.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float factor;

	protected abstract void Sample (float factor);

	void OnEnable () { factor = 0f; }

	void Update () {
		factor = Mathf.Min(1f, factor + Time.deltaTime / duration);
		Sample(factor);
		if (factor >= 1f) {
			enabled = false;
		}
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample (float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener {
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample (float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

	public static TweenScale Begin (GameObject go, float duration, Vector3 scale) {
		TweenScale tween = go.GetComponent<TweenScale>();
		if (tween == null) {
			tween = go.AddComponent<TweenScale>();
		}
		tween.from = go.transform.localScale;
		tween.to = scale;
		tween.duration = duration;
		tween.enabled = true;
		return tween;
	}
}
