/*
 * Moves platform through the points array in a loop at moveSpeed units per second, starting from
 * index pointSelection. Each time it reaches a point it targets the next one, wrapping to index 0
 * after the last. The move sound plays only on that wrap, and only when the main camera is within
 * 8 units.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {
	public GameObject platform;
	public float moveSpeed;
	public Transform currentPoint;
	public Transform[] points;
	public int pointSelection;
	public AudioClip moveSound;

	public bool moving = true;

	Transform camera;

	// Use this for initialization
	void Start () {
		currentPoint = points [pointSelection];
		camera = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		if (!moving) {
			return;
		}
		platform.transform.position = Vector3.MoveTowards (platform.transform.position, currentPoint.position, Time.deltaTime * moveSpeed);

		// MoveTowards lands exactly on the target once the remaining gap is no larger than the
		// step, so this equality is reached.
		if (platform.transform.position == currentPoint.position) {
			pointSelection++;
			if (pointSelection >= points.Length) {
				pointSelection = 0;

				if (moveSound != null) {
					float cameraDistance = Vector2.Distance (camera.position, platform.transform.position);
					Debug.Log ("cameraDistance: " + cameraDistance);
					if (cameraDistance < 8f) {
						SoundManager.getInstance ().PlaySound (moveSound);
					}
				}

			}
		}

		currentPoint = points [pointSelection];
	}

	public void setMoving(bool moving){
		this.moving = moving;
	}
}
