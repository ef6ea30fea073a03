/*
 * Base cinematic scene. Subclasses override Timeline, which the controller runs as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CinematicScene : MonoBehaviour
{
	[HideInInspector]
	public string sceneName;

	public virtual IEnumerator Timeline()
	{
		yield return 0;
	}
}
