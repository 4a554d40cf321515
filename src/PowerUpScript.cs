/*
 * Plays a power-up sprite sequence while play is true, advancing one step every three frames.
 */
using UnityEngine;

public class PowerUpScript : MonoBehaviour {
	public Sprite[] powerUpSprites;
    private bool _play = false;
    private int _index;
    private int _count;
    private int _multi;

    public int multi
    {
        set { _multi = value; }
    }

    /// <summary>
    /// Setting play restarts at the first sprite and resets multi to 1, so any other multi must be
    /// set after play.
    /// </summary>
    public bool play
    {
        get
        {
            return _play;
        }
        set
        {
            _play = value;
            gameObject.GetComponent<SpriteRenderer>().sprite = powerUpSprites[0];
            _index = 0;
            _count = 0;
            _multi = 1;
        }
    }

	// Update is called once per frame
    void Update()
    {
        if (play)
        {
            _count++;
            if (_count % 3 == 0)
            {
                // multi is the step per advance, and the index is clamped. A step of 1 over 5
                // sprites reaches the last sprite at frame 12 and holds there, while a negative
                // step runs back to the first sprite and stays.
                _index += _multi;

                if (_index < 0)
                {
                    _index = 0;
                }

                if (_index >= powerUpSprites.Length)
                {
                    _index = powerUpSprites.Length - 1;
                }
            }
            gameObject.GetComponent<SpriteRenderer>().sprite = powerUpSprites[_index];
        }
    }
}
