/*
 * A card that turns about its vertical axis toward whichever side flipCard last chose and raises
 * FinishFlip when it arrives; mouse presses raise CardClicked. FadeOut only sets a flag, and
 * Update starts the fade once no turn is in progress.
 */
using UnityEngine;

public class card : MonoBehaviour {
	const float FLIP_TO_BACK_DURATION = 1.2f;
	const float FLIP_TO_FRONT_DURATION = 0.4f;
    public const float FADE_OUT_DURATION = 0.7f;
    bool _fade_out = false;
    FlipSide _filpped_to_side = FlipSide.Back;

	public int CardTag {
		get; set;
	}
    public ParticleSystem _pratic_sys = null;
	// Use this for initialization
	void Start () {
        _pratic_sys = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
		Transform t = transform;
		if (_filpped_to_side == FlipSide.Front && t.eulerAngles.y < 180) {
			// A half turn takes the set duration: 180 degrees over 0.4 seconds is 450 degrees per
			// second.
			t.Rotate (new Vector3 (0, 180, 0) * Time.deltaTime / FLIP_TO_FRONT_DURATION, Space.World);

			if (t.eulerAngles.y > 180) {
				t.rotation = Quaternion.AngleAxis(180, Vector3.up);
				_OnFinishFlip (FlipSide.Front);
			}
		} else if (_filpped_to_side == FlipSide.Back&& t.eulerAngles.y > 0) {
			t.Rotate (new Vector3 (0, -180, 0) * Time.deltaTime / FLIP_TO_BACK_DURATION, Space.World);

			// Turning past zero wraps the angle to near 360, so a value above 180 marks arrival;
			// for example, 5 minus 8 gives 357, which is snapped to 0.
			if (t.eulerAngles.y > 180) {
				t.rotation = Quaternion.AngleAxis(0, Vector3.up);
				_OnFinishFlip (FlipSide.Back);
			}
		} else if (_fade_out) {
            // The flag is cleared first so that only one fade coroutine is started.
            _fade_out = false;
            Fader fader = new Fader(transform);
            StartCoroutine(fader.FadeOut(FADE_OUT_DURATION));
        }
	}
    void OnMouseDown()
    {
        _OnCardClicked();
    }
    public delegate void CardClickedHandler(card card);
    public event CardClickedHandler CardClicked;


    void _OnCardClicked()
    {
        if (CardClicked != null)
        {
            CardClicked(this);
        }
    }
    public delegate void FinishFlipHandler(card card,FlipSide side);
    public event FinishFlipHandler FinishFlip;

    void _OnFinishFlip(FlipSide side)
    {
        if (FinishFlip != null)
        {
            FinishFlip(this,side);
        }
    }

    public void flipCard(FlipSide flip_to)
    {
        _filpped_to_side = flip_to;
    }

    public void PlayParti()
    {
        _pratic_sys.Play();
    }

    public void FadeOut()
    {
        _fade_out = true;
    }

    public void ChangeSprite(Sprite sprite)
    {
        // Needs a child named front that carries a SpriteRenderer.
        SpriteRenderer mySpriteRenderer = transform.Find("front").GetComponent<SpriteRenderer>();
        mySpriteRenderer.sprite = sprite;
    }
}
