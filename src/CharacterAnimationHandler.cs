/*
 * Stores this object's Animator in a static field in Start so other scripts can reach it.
 */
using UnityEngine;

public class CharacterAnimationHandler : MonoBehaviour {

	public static Animator characterAnimator;

	void Start () {
        characterAnimator = gameObject.GetComponent<Animator>();
    }

}
