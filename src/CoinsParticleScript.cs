/*
 * Plays a burst of coin particles and pulls them toward a target. Start stops the system, so
 * nothing shows until playCoinParticleScript is called. That method sets the emission rate from
 * the amount, capped at 20, starts the system and plays the money sound near the camera. Update
 * then moves each live particle toward the target every frame.
 */
using UnityEngine;

public class CoinsParticleScript : MonoBehaviour {

    public GameObject target;
    public AudioSource moneySound;

	private Particle[] _particles;
    private int _amount;

	void Start () {
        particleSystem.renderer.sortingLayerName = "Chimney";
        particleSystem.renderer.sortingOrder = 1;

        particleSystem.Stop();
    }

    public void playCoinParticleScript(int amount){
        _amount = amount;
        particleSystem.emissionRate = amount;

        if (particleSystem.emissionRate > 20)
        {
            particleSystem.emissionRate = 20;
        }

        particleSystem.Play();

        AudioSource.PlayClipAtPoint(moneySound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 4));
    }

    void Update (){
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[gameObject.particleSystem.particleCount + 1];
        
        int numParticlesAlive = particleSystem.GetParticles(particles);

        for (int i = 0; i < numParticlesAlive; i++){  

            // The pull grows with age: a particle with 3 of its 4 seconds left moves 0.25 units
            // this frame, and one with 1 second left moves 0.75.
            float speedTowardsObject = 1.0f - particles[i].lifetime / particles[i].startLifetime;
        	
        	particles[i].position = Vector3.MoveTowards(particles[i].position, target.transform.position, speedTowardsObject);

		    if(Vector3.Distance(particles[i].position, target.transform.position) < 0.1f){
		    	// Particles within 0.1 of the target are made fully transparent instead of being
		    	// removed.
		    	particles[i].color = new Color(0,0,0,0);
		    }
		}

		particleSystem.SetParticles(particles, numParticlesAlive);
	}
}
