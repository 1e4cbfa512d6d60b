/*
 * Destroys each object that enters its trigger or hits its collider, except those whose name
 * contains MainGround. The tag is passed to canRemove but is not used.
 */
using UnityEngine;

public class GarbageCollector : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){		
		if (canRemove (other.transform.tag, other.name)) {
			Destroy (other.gameObject);
		} 
	}

	void OnCollisionEnter2D(Collision2D other){
		if (canRemove (other.transform.tag, other.transform.name)) {
			Destroy (other.gameObject);
		}
	}

	bool canRemove(string tag, string name){
		if (name.Contains ("MainGround")) {
			return false;
		}
		return true;
	}
}
