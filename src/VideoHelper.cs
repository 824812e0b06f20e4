/*
 * Plays a full-screen trailer video, optionally after a fade-in, through a lazily created
 * singleton that persists across scenes. PlayTrailer stores the callback and either starts a
 * fade-in that ends in OnFadeInEnd or starts the coroutine at once. Both paths run
 * PlayTrailerCoroutine with the stored callback. The coroutine blacks the screen, turns to
 * landscape, plays a movie chosen by system language and then a second movie, returns to portrait,
 * fades out and calls the callback.
 */
using System;
using System.Collections;
using UnityEngine;


public class VideoHelper : MonoBehaviour
{
	static VideoHelper s_instance;

	GUIFadeToBlack m_GUIFadeToBlack;
	Action m_callback;
	
	private void Awake()
	{
		m_GUIFadeToBlack = FindObjectOfType( typeof( GUIFadeToBlack ) ) as GUIFadeToBlack;
	}

	public static VideoHelper Instance
	{
		get
		{
			if ( s_instance != null )
				return s_instance;

			// Returns null while the application quits, so callers must handle a null instance.
			if ( InitGame.ApplicationIsQuitting )
				return null;

			s_instance = new GameObject( "VideoHelper" ).AddComponent<VideoHelper>();
			s_instance.transform.position = Vector3.zero;
			DontDestroyOnLoad( s_instance );
			
			return s_instance;
		}
	}

	public void PlayTrailer( float fadeInLength = 0, Action callback = null )
	{
		m_callback = callback;

		// Looked up again here in case no fade object existed at Awake.
		if ( m_GUIFadeToBlack == null)
			m_GUIFadeToBlack = FindObjectOfType( typeof( GUIFadeToBlack ) ) as GUIFadeToBlack;

		// A length of zero or less, or no fade object, skips the fade.
		if ( fadeInLength > 0 && m_GUIFadeToBlack != null )
		{
			m_GUIFadeToBlack.StartFadeIn( fadeInLength, OnFadeInEnd, false );
		}
		else
		{
			StartCoroutine( PlayTrailerCoroutine( m_callback ) );
		}
	}

	void OnFadeInEnd()
	{
		StartCoroutine( PlayTrailerCoroutine( m_callback ) );
	}

	IEnumerator PlayTrailerCoroutine( Action callback = null )
	{
		if ( m_GUIFadeToBlack != null )
		{
			m_GUIFadeToBlack.DisplayBlackScreen();
		}

		yield return new WaitForEndOfFrame();

		Screen.orientation = ScreenOrientation.LandscapeLeft;

		yield return new WaitForSeconds( 1.5f );

		yield return new WaitForEndOfFrame();

		// French picks the file without suffix, English the _EN file, and any other language keeps
		// the _INT file.
		string videoName = "Trailer_Dofus_Android_INT.mp4";
        if(Application.systemLanguage == SystemLanguage.French)
        {
            videoName = "Trailer_Dofus_Android.mp4";
        }
        else if(Application.systemLanguage == SystemLanguage.English)
        {
            videoName = "Trailer_Dofus_Android_EN.mp4";
        }

		Handheld.PlayFullScreenMovie( videoName, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill );

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		Handheld.PlayFullScreenMovie( "blank.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill );

		yield return new WaitForEndOfFrame();

		yield return new WaitForEndOfFrame();

		Screen.orientation = ScreenOrientation.Portrait;

		yield return new WaitForSeconds( 0.1f );

		if ( m_GUIFadeToBlack != null )
		{
			m_GUIFadeToBlack.StartFadeOut( 2f, null, false );
		}

		if ( callback != null )
			callback();
	}
}
