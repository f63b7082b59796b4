/*
 * SKbaozha, run as a coroutine, emits particles for three seconds and plays its clip. It destroys
 * pengzhuang, stores 1 in PlayerPrefs under "shitou"+shitouID, spawns pooled effect 27, and
 * destroys itself five seconds later. Once it starts, boo stays true, so Update calls xiaoshi on
 * the scene's ZhaYaoControl every frame until the object is gone.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class BombtongShikuai : MonoBehaviour {
		
		private ParticleEmitter emitter;
		private EffectGamepool gamePool;

		public int shitouID;
		public GameObject pengzhuang;
		public bool boo;
		private bool ready=true;
		private ZhaYaoControl ZYC;
		
		public void Start () {
				
						gamePool=(FindObjectOfType(typeof(EffectGamepool)) as EffectGamepool);
						ZYC=(ZhaYaoControl)FindObjectOfType(typeof(ZhaYaoControl));
						{
						emitter = (ParticleEmitter)transform.Find("Particle").GetComponent(typeof(ParticleEmitter));
						animation["Take 001"].wrapMode = WrapMode.ClampForever;
						animation.Stop();
					}




		}

		public void Update () {
			if(boo && ZYC != null)
			ZYC.xiaoshi();			
		}
		
		public IEnumerator SKbaozha () {
			if(ready){
				boo = true;
			ready=false;
			emitter.emit = true;
			yield return new WaitForSeconds (3);
			
			emitter.emit = false;
			
		    animation.Play("Take 001");
		    Destroy(pengzhuang);
		    // For example, shitouID 3 writes the key "shitou3".
		    PlayerPrefs.SetInt("shitou"+shitouID,1);
		    
		    gamePool.StartCoroutine(gamePool.SpawnEffect(27,transform));
			
			if (collider) collider.enabled = false;
				yield return new WaitForSeconds (5);
				Destroy (gameObject);
				ready=true;
			}
		}
}
