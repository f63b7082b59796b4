/*
 * Objects that enter this trigger fall out: PrivateStatus holders get FalloutDeath called, while
 * other rigidbody or CharacterController objects are destroyed. Reset makes the collider a
 * trigger.
 */
using UnityEngine;

public class FalloutDeath : MonoBehaviour {
	
	private PrivateStatus cstatus;

	void OnTriggerEnter( Collider other ){ //fall->fall injured,die
		if( (PrivateStatus)other.GetComponent(typeof(PrivateStatus) ) ){
			cstatus = (PrivateStatus) other.GetComponent(typeof(PrivateStatus) );
			cstatus.FalloutDeath();	
		}
		else if ( other.attachedRigidbody )
		{
			Destroy( other.attachedRigidbody.gameObject );
		}
		else if (other.GetType() == typeof(CharacterController))
		{
			Destroy( other.gameObject);
		}
	}
	
	void Reset(){
		if( this.collider == null )
		this.gameObject.AddComponent( typeof( BoxCollider ) );
		collider.isTrigger = true;
	}
	
}
