/// <summary>
/// Scripted ball flight: it moves toward negative z at 200 units a second until z drops below 145,
/// is held at z 145, then sinks 40 units a second until clamped at y 6.
/// </summary>
public class testball : UnityEngine.MonoBehaviour {
	private bool exitada = false;
	private bool cayendo = false;

	public void Start () {
		rigidbody.AddForce(0,0,-10000);
	}

	public void Update () {
		if(exitada)
			return;
		if(cayendo)
			if(transform.position.y > 6)
				transform.position = new UnityEngine.Vector3(transform.position.x, transform.position.y - 40*UnityEngine.Time.deltaTime, transform.position.z);
			else
				transform.position = new UnityEngine.Vector3(transform.position.x, 6, transform.position.z);
		else
			transform.position = new UnityEngine.Vector3(transform.position.x, transform.position.y, transform.position.z - 200*UnityEngine.Time.deltaTime);

		if(transform.position.z < 145) {
			cayendo = true;
			UnityEngine.Vector3 position = transform.position;
			position.z = 145;
			transform.position = position;
		}
	}

	public void OnTriggerExit (UnityEngine.Collider other) {
		// Once the ball leaves a trigger, Update stops moving it.
		exitada = true;
		UnityEngine.Debug.Log ("ball exit");
	}
}
