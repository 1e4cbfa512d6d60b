/*
 * Moves a background with the camera and recycles its child layers as the camera travels. Each
 * frame, the parent shifts by the camera's movement times the parallax speeds. When the camera
 * comes within viewZone of the leftmost or rightmost layer, the layer at the other end is moved
 * over to extend the row. leftIndex and rightIndex track which child sits at each end.
 */
using UnityEngine;

public class Parallax : MonoBehaviour {

	public float backgroundSize;
	public bool useParallax;

	private Transform cameraTransform;
	/// <summary>
	/// Start treats child 0 as the left end and the last child as the right end, so the children
	/// are expected to be laid out in that order.
	/// </summary>
	private Transform[] layers;

	private int leftIndex;
	private int rightIndex;

	public float paralaxSpeed;
	public float paralaxSpeedVertical;

	private float viewZone = 10;
	private float lastCameraX;
	private float lastCameraY;

	// Use this for initialization
	void Start () {
		cameraTransform = Camera.main.transform;
		lastCameraX = cameraTransform.position.x;
		lastCameraY = cameraTransform.position.y;
		layers = new Transform[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			layers[i] = transform.GetChild(i);
		}

		leftIndex = 0;
		rightIndex = layers.Length - 1;
	}
	
	// Update is called once per frame
	void Update () {

		// veci sa najprv pohne pozadie, aby mal pocit ze sa ide
		float deltaX = cameraTransform.position.x - lastCameraX; 
		float deltaY = cameraTransform.position.y - lastCameraY; 


		// presual back ovplyvnuje priblizenie pocitacu k cloudom
		if(useParallax) {
			// With a speed of 1 the background moves as far as the camera and looks still on
			// screen; with 0 it stays fixed in the world.
			transform.position += Vector3.right * (deltaX * paralaxSpeed);
			transform.position += Vector3.up * (deltaY * paralaxSpeedVertical);
		}

		//pozrie dolava v pripade ze je blizko pozadie
		lastCameraY = cameraTransform.position.y;
		lastCameraX = cameraTransform.position.x;

		if(cameraTransform.position.x < (layers[leftIndex].transform.position.x + viewZone)) {
			ScrollLeft();
		}

		// pozrie doprava
		if(cameraTransform.position.x > (layers[rightIndex].transform.position.x - viewZone)) {
			ScrollRight();
		}
	}


	private void ScrollLeft() {

		// With 3 layers, left 0 and right 2: layer 2 moves to backgroundSize left of layer 0, then
		// left becomes 2 and right becomes 1.
		layers[rightIndex].position = new Vector2 (layers[leftIndex].position.x - backgroundSize, layers[rightIndex].position.y);

		leftIndex = rightIndex;
		rightIndex--;
		if(rightIndex < 0)
			rightIndex = layers.Length - 1;
	}

	private void ScrollRight() {
		// Mirror of ScrollLeft: with left 0 and right 2, layer 0 moves to backgroundSize right of
		// layer 2, then right becomes 0 and left becomes 1.
		layers[leftIndex].position = new Vector2 (layers[rightIndex].position.x + backgroundSize, layers[leftIndex].position.y);

		rightIndex = leftIndex;
		leftIndex++;
		if(leftIndex == layers.Length)
			leftIndex = 0;
	}
}
