/*
 * Goal net cloth control. The cloth simulation runs for the first 6 seconds, stays on while the
 * ball is inside the trigger, and turns off 6 seconds after the ball leaves. Entering sets the
 * ball's sphere collider radius to 16, and the timeout sets it back to 6.1.
 */
using UnityEngine;

[System.Serializable]
public class Porteria : MonoBehaviour 
{

	public GameObject clothObj;

	private InteractiveCloth interactive;

	private bool saliendo = false;
	private float saliendo_time = 0;
	/// <summary>
	/// Null until the ball first enters, which is why Update checks it before resizing.
	/// </summary>
	private SphereCollider ballc;
	private bool balon_dentro = false;

	public virtual void  Start ()
	{
		interactive = clothObj.GetComponent<InteractiveCloth>();
		interactive.enabled = false;
		saliendo = true;
		saliendo_time = Time.time;
		balon_dentro = false;
		interactive.enabled = true;

	}
	
	public virtual void  Update ()
	{
		if(saliendo)
		{
			// Measured from Start or from the ball's last exit.
			if(Time.time - saliendo_time > 6)
			{
				saliendo = false;
				interactive.enabled = false;
				if(ballc)
					ballc.radius = 6.1f;
			}
		}else
		if(balon_dentro)
		{
		}

	}
	
	public virtual void  OnTriggerEnter ( Collider other  )
	{
    	if(other.name == "ball") 
		{
			ballc = (SphereCollider)other;
			ballc.radius = 16f;
			interactive.enabled = true;
			balon_dentro = true;
		}
	}
	
	public virtual void  OnTriggerExit ( Collider other  )
	{
		if(other.name == "ball")
		{
			ballc = (SphereCollider)other;
			saliendo = true;
			saliendo_time = Time.time;
			balon_dentro = false;
		}
	}
	
	public virtual void  Main (){}
}
