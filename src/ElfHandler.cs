using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Handles the actions of the Elf GameObject.
/// </summary>
public class ElfHandler : MonoBehaviour {

    public List<SpriteRenderer> itemSprites;
    public List<Animation> itemAnimations; 
    public TextMesh clickToCatchTextRef;
    private List<int> _items;

    private bool _jumping;//Tells us if we are in the middle of jumping.
    private float _jumpX;//The elf's x position along the jump curve.

    private float _amplitude;//Distance the peak of the jump should cover.
    private float _distance;//Distance between the current platform's center and the destination platform's center.

    private float _b;//Part of the equation.
    private float _c;//Part of the equation.

    private bool _ready = false;//Ready tells us whether were can start our jump.

    public int jumpsRemaining { get; set; }

    public List<int> _lootList { get; set; }
    public bool firstJump { get; set; }
    public bool catchable { get; set; }

    public bool hovering { get; set; }

    public GameObject targetChimney { get; set; }

    // Use this for initialization
    void Start()
    {
        // _jumpX starts at the elf's x position. Update advances it by 0.1 per frame.
        _jumpX = transform.position.x;
        _jumping = false;
        _ready = false;
        firstJump = true;
        catchable = false;
        _items = new List<int>();

        // Random.value can return exactly 1, so each index is in 0 to 50. The three indices may
        // repeat.
        int index1 = Mathf.FloorToInt(Random.value * LocalData.noOfItems);
        int index2 = Mathf.FloorToInt(Random.value * LocalData.noOfItems);
        int index3 = Mathf.FloorToInt(Random.value * LocalData.noOfItems);
        _items.Add(index1);
        itemSprites[0].sprite = Item.getDisplayItem(Item.getRarity(index1), Item.getSpriteIndex(index1), true).First; 
        _items.Add(index2);
        itemSprites[1].sprite = Item.getDisplayItem(Item.getRarity(index2), Item.getSpriteIndex(index2), true).First;
        _items.Add(index3);
        itemSprites[2].sprite = Item.getDisplayItem(Item.getRarity(index3), Item.getSpriteIndex(index3), true).First;
    }

    /// <summary>
    /// Assigns the correct textual values when the elf is caught.
    /// Also shows the caught items and plays their animations.
    /// </summary>
    public void caught()
    {
        clickToCatchTextRef.text = string.Empty;
        foreach(SpriteRenderer itemSprite in itemSprites)
        {
            itemSprite.enabled = true;
        }        

        foreach(Animation itemAnimation in itemAnimations)
        {
            itemAnimation.Play();
        }
        //Stores the items pulled.
        Util.itemsToStore.Add(_items[0]);
        // Each call stores and registers all three items. No state here records that the elf was
        // already caught.
        AlmanacManager.itemAdded(_items[0]);
        Util.itemsToStore.Add(_items[1]);
        AlmanacManager.itemAdded(_items[1]);
        Util.itemsToStore.Add(_items[2]);
        AlmanacManager.itemAdded(_items[2]);
        //Plays the fade animation.
        ElfAnimationHandler.elfAnimator.SetBool("Fade", true);
    }

    /// <summary>
    /// Called when [mouse enter].
    /// </summary>
    void OnMouseEnter()
    {
        hovering = true;
    }

    /// <summary>
    /// Called when [mouse exit].
    /// </summary>
    void OnMouseExit()
    {
        hovering = false;
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        Debug.Log("catchable: " + catchable + " jumping: " + _jumping + " ready: " + _ready);
        // A jump runs only after jumpToNextPlatform sets _jumping and then readyToJump sets
        // _ready. jumpToNextPlatform clears _ready, so readyToJump must be called after it.
        if (_jumping && _ready)
        {
            //Gets the Velocity along the x axis
            //The velocity of the y axis is based off of it.
            _jumpX += 0.1f;

            // This evaluates y = a*x^2 + b*x + c at the current x, using the coefficients built in
            // jumpToNextPlatform.
            float jumpCurve = _amplitude * (_jumpX * _jumpX) + _b * _jumpX + _c;

            //If we haven't reached our destination then keep jumping.
            if (jumpCurve < targetChimney.transform.position.y)
            {
                //if we are there then terminate the jump.
                if (transform.position.x >= targetChimney.transform.position.x)
                {
                    _jumping = false;
                    ElfAnimationHandler.elfAnimator.SetBool("Land", true);
                    ElfAnimationHandler.elfAnimator.SetBool("Jump", false);
                    ElfAnimationHandler.elfAnimator.SetBool("Idle", true);
                    _jumpX = transform.position.x;
                    // y snaps to the chimney's height. x stays at the last step, which can
                    // overshoot the target's x by up to 0.1.
                    jumpCurve = targetChimney.transform.position.y;
                    jumpsRemaining--;
                    // jumpsRemaining drops only on landing. The elf becomes catchable when it
                    // reaches exactly 0, and jumpToNextPlatform does nothing once it is 0 or
                    // below.
                    if (jumpsRemaining == 0)
                    {
                        catchable = true;
                        clickToCatchTextRef.text = "Click To Catch";
                    }
                }
            }

            //Carry out the jump curve.
            transform.position = new Vector3(_jumpX, jumpCurve, transform.position.z);
        }
    }

    /// <summary>
    /// Readies to jump.
    /// </summary>
    public void readyToJump()
    {
        _ready = true;
    }

    //For use when the landingSpot hasn't been loaded yet.
    /// <summary>
    /// Jumps to next platform.
    /// </summary>
    /// <param name="landingPlatform">The landing platform.</param>
    /// <param name="targetPlatform">The target platform.</param>
    public void jumpToNextPlatform(GameObject landingPlatform, GameObject targetPlatform)
    {
        if (jumpsRemaining > 0)
        {
            //Values to carry in equation.
            float x, y, startX, yTarget;
            // x is the midpoint between the two platforms' x positions, where the curve peaks.
            x = landingPlatform.transform.position[0] + ((targetPlatform.transform.position[0] - landingPlatform.transform.position[0]) / 2);

            // The peak height is the world y at the centre of the screen, not including the platform
            // or elf.
            y = Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, Camera.main.nearClipPlane))[1];

            //Destination y pos,
            yTarget = 0;

            //Gets the x location of the current platform.
            startX = landingPlatform.transform.position[0];

            //Gets the amplitude
            //Calculation = (0(yvalue at the lowest point of the curve) - y value at the middle of the screen)/(math.pow(x value of current platform - center of given platform))
            _amplitude = (yTarget - y) / Mathf.Pow(startX - x, 2);

            //==========================
            //Generate Quadratic Equation.
            //Will represent the path
            //between two platforms.
            //==========================
            //bx1=(2*amplitude)*x1*-1
            _b = x * (2 * _amplitude) * -1;

            //c=y3-amplitude*x2^2-bx1*x2
            _c = yTarget - _amplitude * Mathf.Pow(startX, 2) - _b * startX;

            // The curve is 0 at both ends rather than at the platforms' heights. Update corrects
            // this by snapping to the target's y on landing.
            _jumping = true;
            _ready = false;

            //Begin animation for jumping.
            //RESETS ANIMATIONS TO HAPPEN IN A SPECIFIC ORDER(e.g jump->land->Idle)
            if (ElfAnimationHandler.elfAnimator != null)
            {
                ElfAnimationHandler.elfAnimator.SetBool("Land", false);
                ElfAnimationHandler.elfAnimator.SetBool("Jump", true);
                ElfAnimationHandler.elfAnimator.SetBool("Idle", false);
            }

            // Update reads targetChimney every jumping frame. It is already set by the time
            // readyToJump allows movement.
            targetChimney = targetPlatform;
        }
    }
}
