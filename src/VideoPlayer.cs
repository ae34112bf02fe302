using System.Collections;
using UnityEngine;

/// <summary>
/// Plays a named movie full screen through Handheld when the object starts, then calls the
/// OnVideoClose hook.
/// </summary>
public class VideoPlayer : MonoBehaviour
{
	public string movieName;
	public Color backgroundColor = Color.white;

	IEnumerator Start()
	{
		if (string.IsNullOrEmpty(movieName))
			yield return null;
		
		StartCoroutine(CoroutinePlayMovie(movieName));
	}
	
	protected virtual void	OnVideoClose()
	{}


	protected IEnumerator	CoroutinePlayMovie(string name)
	{
		// CancelOnInput lets user input stop the movie.
		Handheld.PlayFullScreenMovie (name, backgroundColor, FullScreenMovieControlMode.CancelOnInput);
		// OnVideoClose runs as soon as PlayFullScreenMovie returns. Subclasses override it to
		// react.
		OnVideoClose ();
		yield break;
	}
}
