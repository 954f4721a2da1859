/*
 * Moves a ball each frame with its own velocity integration: Update applies drag, then either
 * ground friction or acceleration including the downward az, writes the new position, and calls
 * checkSuelo to reflect it off the floor height suelo_limite. The shadow child, found once in
 * Start, follows the ball at a fixed depth and shrinks as the ball rises, while the ball spins and
 * txt shows its height.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Ball : MonoBehaviour
{

	private float x2;

	private float y2;

	private float z2;

	private float vx = -40;

	private float vy = -173;

	private float vz = 200;

	private float vx2;

	private float vy2;

	private float vz2;

	private float ax;

	private float ay;

	private float az = -200f;

	private float rozamiento_aire = 0.0001f;

	private float rozamiento_suelo = 0.6f;

	private float elasticidad_bote = 0.4f;

	private float suelo_limite = 1.2f;

	private int wait_band_out_turns;

	private bool waiting_band_out;

	private bool trapped;

	private Transform shadow;

	public GUIText txt;

	public virtual void Start ()
	{
		Vector3 position = base.transform.position;
		position.z = 100;
		base.transform.position = position;
		shadow = base.transform.FindChild("shadow_01");
	}

	public virtual void Update ()
	{
		vx -= vx * (rozamiento_aire * Time.deltaTime);
		vy -= vy * (rozamiento_aire * Time.deltaTime);
		vz -= vz * (rozamiento_aire * Time.deltaTime);
		// Ground mode applies only when z is at most 0.1 above suelo_limite and |vz| is below 1;
		// there the acceleration is skipped and horizontal speed decays by rozamiento_suelo.
		if (!(base.transform.position.z > suelo_limite + 0.1f) && !(Mathf.Abs(vz) >= 1)) {
			vx2 = vx - vx * (rozamiento_suelo * Time.deltaTime);
			vy2 = vy - vy * (rozamiento_suelo * Time.deltaTime);
			vz2 = vz;
		} else {
			vx2 = vx + ax * Time.deltaTime;
			vy2 = vy + ay * Time.deltaTime;
			vz2 = vz + az * Time.deltaTime;
		}
		x2 = base.transform.position.x + vx2 * Time.deltaTime;
		y2 = base.transform.position.y + vy2 * Time.deltaTime;
		z2 = base.transform.position.z + vz2 * Time.deltaTime;
		base.transform.position = new Vector3(x2, y2, z2);
		vx = vx2;
		vy = vy2;
		vz = vz2;
		checkSuelo();
		Vector3 ballPosition = base.transform.position;
		shadow.position = new Vector3(ballPosition.x, ballPosition.y, -5.5f);
		// Height above the floor divided by 400, capped at 1, then lerped: at 200 above the floor,
		// 0.5 gives a shadow scale of 0.115.
		float scale = (base.transform.position.z - suelo_limite) / 400f;
		if (!(scale <= 1)) {
			scale = 1;
		}
		scale = Mathf.Lerp(0.2f, 0.03f, scale);
		Vector3 shadowScale = shadow.localScale;
		shadowScale.x = scale;
		shadowScale.y = scale;
		shadow.localScale = shadowScale;
		base.transform.Rotate(- Time.realtimeSinceStartup, 0, - 0.7853982f);
		// Reset every frame so the shadow child does not inherit the ball's spin.
		shadow.rotation = Quaternion.EulerRotation(0, 0, 0);
		txt.text = string.Empty + base.transform.position.z;
	}

	public virtual void checkSuelo ()
	{
		if (!(base.transform.position.z >= suelo_limite)) {
			Vector3 position = base.transform.position;
			// Mirrors the overshoot back above the floor: with suelo_limite 1.2, z 0.8 becomes
			// 1.6; vz -10 rebounds as 4, while -2 gives 0.8 and is zeroed.
			position.z = suelo_limite + (suelo_limite - position.z);
			base.transform.position = position;
			vz = - vz;
			vz *= elasticidad_bote;
			if (!(vz >= 1)) {
				vz = 0;
			}
			vx -= vx * (rozamiento_suelo * Time.deltaTime);
			vy -= vy * (rozamiento_suelo * Time.deltaTime);
			ax *= 0.6f;
			ay *= 0.6f;
		}
	}

	public virtual void setWaitingBandOut ()
	{
		wait_band_out_turns = 2;
		waiting_band_out = true;
	}

	public virtual void Main ()
	{
	}

}
