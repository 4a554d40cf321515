/*
 * Keeps a particle emitter drifting back and forth around the camera container. It reverses
 * direction once it is more than one unit to either side, and it snaps back to the container's x
 * if it gets more than five units away, such as after the camera jumps. Start puts it on the
 * Character layer and uses denser, larger particles when Util.cold is set.
 */
using UnityEngine;

public class BackgroundParticlesScript : MonoBehaviour {

    public GameObject cameraContainer;

    /// <summary>
    /// +1 moves right and -1 moves left; it starts at 0, so the emitter stays still until it is
    /// first more than one unit off.
    /// </summary>
    private int _movementMulti;
	
	void Start () {
        particleSystem.renderer.sortingLayerName = "Character";
        particleSystem.renderer.sortingOrder = 20;

        if (Util.cold) {
            particleSystem.emissionRate = 100;
            particleSystem.startSize = 1;
            particleSystem.maxParticles = 1500;
        }
        else {
            particleSystem.emissionRate = 10;
            particleSystem.startSize = 0.05f;
            particleSystem.maxParticles = 500;
        }
    }
	
	void Update () {
        if (transform.position.x < cameraContainer.transform.position.x - 1) {
            _movementMulti = 1;
        }
        else if (transform.position.x > cameraContainer.transform.position.x + 1) {
            _movementMulti = -1;
        }

        if (transform.position.x < cameraContainer.transform.position.x - 5) {
            transform.position = new Vector3(cameraContainer.transform.position.x, transform.position.y, transform.position.z);
        }
        else if(transform.position.x > cameraContainer.transform.position.x + 5) {
            transform.position = new Vector3(cameraContainer.transform.position.x, transform.position.y, transform.position.z);
        }

        // The step is 0.1 units per frame, so the drift speed depends on frame rate.
        transform.position = new Vector3(transform.position.x + 0.1f * _movementMulti, transform.position.y, transform.position.z);
	}
}
