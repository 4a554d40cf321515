using UnityEngine;

/// <summary>
/// Full-screen fader: EndScene fades the sprite to opaque over fadeTime seconds, then loads the
/// level.
/// </summary>
public class FaderScript : MonoBehaviour {
	public float fadeTime = 1.0f;

	private SpriteRenderer _spriteRenderer;
	private int _level = -1;
	private float _alpha;

	void Start () {
		_spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		_spriteRenderer.color = new Color(0f, 0f, 0f, 0f);
	}

	public void EndScene (int level) {
		_level = level;
	}

	void Update () {
		if (_level < 0) return;

		_alpha += Time.deltaTime / fadeTime;
		_spriteRenderer.color = new Color(0f, 0f, 0f, _alpha);

		if (_alpha >= 1.0f) {
			Application.LoadLevel(_level);
			_level = -1;
		}
	}
}
