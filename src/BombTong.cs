/*
 * Clicking the object runs a one-shot sequence: it emits particles for three seconds, plays the
 * idle clip, spawns pooled effect 27 from EffectGamepool at this transform, and disables the
 * collider. It then destroys the object after five more seconds.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class Bombtong : MonoBehaviour {
		private ParticleEmitter emitter;
		private EffectGamepool gamePool;

		
		private bool ready=true;
		
		
		public void Start () {
						gamePool=(FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool);
						emitter = (ParticleEmitter)transform.Find("Particle").GetComponent(typeof(ParticleEmitter));
						animation["idle"].wrapMode = WrapMode.ClampForever;
						animation.Stop();


		}

		public void OnMouseDown () {
			StartCoroutine(ApplyDamage());
		}

		public IEnumerator ApplyDamage () {
			// ready blocks repeat clicks while the sequence is running.
			if(ready){
			ready=false;
			emitter.emit = true;
			yield return new WaitForSeconds (3);
			
			emitter.emit = false;
			
		    animation.Play("idle");
		    
		    gamePool.StartCoroutine(gamePool.SpawnEffect(27,transform));
			
			if (collider) collider.enabled = false;
				yield return new WaitForSeconds (5);
				Destroy (gameObject);
				ready=true;
			}
		}
}
