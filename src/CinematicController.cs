/*
 * Gathers every CinematicScene on this object into a dictionary keyed by type name. It runs their
 * timelines as coroutines, starting currentScene in Start when playOnStart is set, and switches
 * scenes through SetScene.
 */
using System.Collections.Generic;
using UnityEngine;

public class CinematicController : MonoBehaviour
{
	public CinematicScene currentScene;
	public Dictionary<string, CinematicScene> scenes;
	public bool playOnStart = true;
	private Coroutine runningTimeline;

	// Use this for initialization
	void Start()
	{
		CinematicScene[] allScenes = GetComponents<CinematicScene>();
		scenes = new Dictionary<string, CinematicScene>();
		for( int i = 0 ; i < allScenes.Length ; i++ )
		{
			CinematicScene thisScene = allScenes [i];
			thisScene.sceneName = allScenes [i].GetType().ToString();
			// Dictionary.Add throws on a duplicate key, so two scenes of the same type on one
			// object make Start throw.
			scenes.Add( allScenes [i].sceneName, allScenes [i] );
		}

		if( currentScene != null && playOnStart )
		{
			runningTimeline = StartCoroutine( currentScene.Timeline() );
		}

	}

	public void SetScene( string scene )
	{
		if( currentScene != null && runningTimeline != null )
			StopCoroutine( runningTimeline );
		
		// An unknown name throws KeyNotFoundException. scenes is null until Start has run.
		currentScene = scenes[ scene ];
		if( currentScene != null )
			runningTimeline = StartCoroutine( currentScene.Timeline() );
	}

}
