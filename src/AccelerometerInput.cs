/*
 * Moves the object with device tilt on each enabled axis and keeps it near a range. Inside the
 * range it moves by tilt times speed per second. Outside the range it drifts back at a fixed 0.5
 * units per second.
 */
using UnityEngine;

public class AccelerometerInput : MonoBehaviour {

	public bool isHorizontal;
	public float minX;
	public float maxX;
	
	public bool isVertical;
	public float minY;
	public float maxY;
	
	public float speed;

	void Update () {
	if (isHorizontal) {
			if (this.gameObject.transform.position.x > minX && this.gameObject.transform.position.x < maxX) {
				transform.Translate (Input.acceleration.x * Time.deltaTime * speed, 0, 0, Space.World);
			} else if (this.gameObject.transform.position.x < minX) {
				transform.Translate (0.5f * Time.deltaTime, 0, 0, Space.World);
			} else {
				transform.Translate (-0.5f * Time.deltaTime, 0, 0, Space.World);
			}
		}
		if (isVertical) {
			if (this.gameObject.transform.position.y > minY && this.gameObject.transform.position.y < maxY) {
				// Vertical tilt moves y, and the negated z acceleration moves z. No Space argument
				// is passed here, so the object moves along its own axes and not world axes.
				transform.Translate (0, Input.acceleration.y * Time.deltaTime * speed, -Input.acceleration.z * Time.deltaTime * speed);
			} else if (this.gameObject.transform.position.y < minY) {
				transform.Translate (0, 0.5f * Time.deltaTime, 0, Space.World);
			} else {
				transform.Translate (0, -0.5f * Time.deltaTime, 0, Space.World);
			}
		}
	}
}
