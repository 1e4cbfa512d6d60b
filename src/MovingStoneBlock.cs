/*
 * Links a stone block's height to this object's horizontal offset from correctPosition. Whenever
 * this object's transform changes, the block is placed at its start x and at its start y plus the
 * offset times moveMultiplicator, moving downward when inverseMove is set.
 */
using UnityEngine;

public class MovingStoneBlock : MonoBehaviour {
	public Transform correctPosition;
	public Transform stoneBlockToAffect;
	public bool inverseMove;
	public float moveMultiplicator = 1f;

	Vector2 startPos;
	// Use this for initialization
	void Start () {
		startPos = stoneBlockToAffect.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (transform.hasChanged) {
			float dist = Mathf.Abs (transform.position.x - correctPosition.position.x);
			int inverseMultiplicator = inverseMove ? -1 : 1;
			stoneBlockToAffect.position = new Vector2 (startPos.x, startPos.y + (dist * inverseMultiplicator * moveMultiplicator));
			print ("Distance: " + dist);
			// Clearing the flag means the block is updated only on frames after this transform has
			// moved.
			transform.hasChanged = false;
		}
	}
}
