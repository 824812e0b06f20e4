/*
 * Removes its object through the pool manager once any end condition holds: elapsed time, a count
 * of rendered frames, a movie clip reaching its last frame, or an attached particle system no
 * longer alive. OnEnable resets the counters and restarts the clip and particles, and FixedUpdate
 * advances time and checks. When the object is really destroyed, a prefab can be spawned at its
 * position, except while the application quits.
 */
using UnityEngine;

public class AutomaticDestroy: MonoBehaviour
{

    [SerializeField]
    private float lifetime;
	
	public float Lifetime {
		get {
			return this.lifetime;
		}
		set {
			this.lifetime = value;
		}
	}
	
	[SerializeField]
	private bool movieClipDestroyAtEnd;
	private MovieClipBehaviour m_movieClip;
	
	private int m_frameCount;
	
	private int m_worldFrameCount;
	
	[SerializeField]
	private GameObject m_prefabToInstanciateOnDestroy;
	
	private int m_frameLifetime;

	public int FrameLifetime {
		get {
			return m_frameLifetime;
		}
		set {
			m_frameLifetime = value;
		}
	}

	private float m_currentTime;
	
	private void Start() {
		this.m_movieClip = this.GetComponent<MovieClipBehaviour>();
		m_part = GetComponent<ParticleSystem>();
		this.m_worldFrameCount = Time.frameCount;
	}
	
	/// <summary>
	/// On the first enable this runs before Start, so m_movieClip is still null and the clip is
	/// only restarted on later enables.
	/// </summary>
	private void OnEnable() {
		if (this.m_movieClip != null) {
			this.m_movieClip.movieClip.setFrame( 1 );
			this.m_movieClip.movieClip.play();
		}
		this.m_currentTime = 0;
		this.m_worldFrameCount = Time.frameCount;
		this.m_frameCount = 0;
		

		var part = GetComponent<ParticleSystem>();
        if (part != null) {
            part.Play();
        }
		
	}
	
	/// <summary>
	/// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so Lifetime is measured
	/// in fixed steps added up.
	/// </summary>
	private void FixedUpdate() {
		this.m_currentTime += Time.deltaTime;

		if( CheckIfDestroy() )
			GameObjectPoolManager.Destroy( gameObject );
	}

	private bool m_quitting = false;
	private ParticleSystem m_part;

    private bool CheckIfDestroy(  )
    {
        var checkFrameLifetime = false;
		if( FrameLifetime > 0 ) {
			// Each new rendered frame counts once, however many fixed steps run in it; with
			// FrameLifetime 3, the object ends on the third later frame that FixedUpdate sees.
			if ( Time.frameCount > m_worldFrameCount ) {
				m_worldFrameCount = Time.frameCount;
				m_frameCount++;
			}
			if( m_frameCount >= FrameLifetime )
				checkFrameLifetime = true;
		}
        bool checkLifetime = Lifetime > 0 && m_currentTime >= Lifetime;
		bool checkMovieClip = movieClipDestroyAtEnd && m_movieClip.movieClip.currentFrame >= m_movieClip.movieClip.totalFrames;
        if (checkLifetime || checkMovieClip || checkFrameLifetime)
        {
            return true;
        }

		if (m_part != null && !m_part.IsAlive ()) {
            return true;
        }

        return false;
    }

	private void OnDestroy()
	{
		if (m_quitting == true) return;

		if (this.m_prefabToInstanciateOnDestroy != null) {
			GameObject go = (GameObject)GameObject.Instantiate(m_prefabToInstanciateOnDestroy);
			go.transform.position = transform.position;
		}
	}
    void OnApplicationQuit() {
		m_quitting = true;
        Destroy(this.gameObject);
    }
}
