using UnityEngine;

/// <summary>
/// Handles the Elf animation.
/// </summary>
public class ElfAnimationHandler : MonoBehaviour {

    /// <summary>
    /// The elf animator.
    /// </summary>
    public static Animator elfAnimator;

	// Use this for initialization
	void Start ()
    {
        //gets the animator attached to our ELF
        elfAnimator = gameObject.GetComponent<Animator>();
	}
}
