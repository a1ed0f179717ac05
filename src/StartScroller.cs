/*
 * Slides this object's local position to y = 0 over about 100 timed steps, keeping a
 * raycast-blocking object active during the motion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartScroller : MonoBehaviour
{
	[SerializeField]
	private GameObject rayCastLocker;

	void Start ()
	{
		StartCoroutine (Move ());
	}
	
	IEnumerator Move ()
	{

		rayCastLocker.SetActive (true);

		Vector3 sp = this.transform.localPosition;
		Vector3 fp = new Vector3 (sp.x, 0.0f, sp.z);

		// Each step waits at least 0.01 seconds, so the slide lasts a second or longer, depending
		// on frame rate.
		for (float f = 0f; f <= 1f; f += 0.01f) {

			this.transform.localPosition = Vector3.Lerp (sp, fp, f);

			yield return new WaitForSeconds (0.01f);
		}

		rayCastLocker.SetActive (false);

		yield return null;
	}
}
