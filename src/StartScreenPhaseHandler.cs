/*
 * Handles the start screens phase, whose Start and Stop do nothing. It exists so the loop has a
 * StartScreen step. The constructor captures GameManager.Instance.GameHandler, so that handler
 * must already exist when CreateHandler runs.
 */
using UnityEngine;

public class StartScreenPhaseHandler : ILoopPhaseHandler {
    private readonly StartScreensPhaseDefinition m_definition;

    private GameHandler m_gameHandler;

    public StartScreenPhaseHandler(StartScreensPhaseDefinition definition) {
        m_definition = definition;
        GameHandler = GameManager.Instance.GameHandler;
    }

    public void Start(string jsonParameters) {
    }

    public void Stop() {
    }

    public ILoopPhaseDefinition Definition { get { return m_definition; } }


    public GameHandler GameHandler {
        get {
            return m_gameHandler;
        }
        
        set {
            m_gameHandler = value;
        }
    }
}
