using UnityEngine;

/// <summary>
/// Scene singleton that holds the GameHandler running the game loop.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager s_instance;
	private GameHandler m_gameHandler;

	public static GameManager Instance
	{
		get { return s_instance; }
	}

	public GameHandler GameHandler
	{
		get { return m_gameHandler; }
	}

	private void Awake()
	{
		s_instance = this;
		DontDestroyOnLoad(gameObject);
		m_gameHandler = new GameHandler();
	}
}
