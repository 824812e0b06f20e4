/*
 * Builds the stage for a round and moves straight on. Start calls CreateStage and then immediately
 * asks the game handler to advance, so this phase never waits for input. CreateStage replaces any
 * existing stage with a new instance. It picks stage 0 on a first game and a random stage
 * afterwards, starts the matching music, and stores both the stage object and its index on the
 * game handler.
 */
using System;
using UnityEngine;

public class LevelCreationPhaseHandler : ILoopPhaseHandler {
    private LoopDefinition m_gameDefinition;

    private readonly LevelCreationPhaseDefinition m_definition;

    public LevelCreationPhaseHandler(LevelCreationPhaseDefinition definition) {
        m_definition = definition;
    }

    public void Start(string jsonParameters) {
        CreateStage();
        GameManager.Instance.GameHandler.AdvanceToNextPhase(string.Empty);
    }

    /// <summary>
    /// Being static, this can be called from outside the phase loop to rebuild the stage. With no
    /// stage list configured it does nothing, and the old stage is left in place.
    /// </summary>
    public static void CreateStage() {
        var stages = GlobalConstants.Instance.AvaliableStages;

        if (stages == null) {
            return;
        }

        if (GameManager.Instance.GameHandler.Stage != null) {
            TaskManager.Instance.DestroyNew(GameManager.Instance.GameHandler.Stage);
        }

        var stageIndex = 0;
        if (GameManager.Instance.GameHandler.FirstGamePlayed) {
            // Random.Range with ints excludes the upper bound, so with 3 stages the index is 0, 1
            // or 2.
            stageIndex = UnityEngine.Random.Range(0, GlobalConstants.Instance.AvaliableStages.Count);
        }
        PlayMusic(stageIndex);
        GameManager.Instance.GameHandler.Stage = 
            TaskManager.Instance.NewObject(GlobalConstants.Instance.AvaliableStages[stageIndex], Vector3.zero, Quaternion.identity);
        GameManager.Instance.GameHandler.StageIndex = stageIndex;
    }

    /// <summary>
    /// Maps stage indices 0 to 2 to their level tracks. Any other index falls through without
    /// changing the music.
    /// </summary>
    private static void PlayMusic(int stage)
    {
        switch (stage)
        {
            case 0:
                AudioController.PlayMusic("Music_Level_01");
                break;
            case 1:
                AudioController.PlayMusic("Music_Level_02");
                break;
            case 2:
                AudioController.PlayMusic("Music_Level_03");
                break;
        }
    }

    public void Stop() {
    }
    
    public ILoopPhaseDefinition Definition { get { return m_definition; } }
}
