/*
 * Runs a frame-counted ending scene. While the game mode is Game, each Update increments
 * sceneCounter. At 350 frames it writes the first text, at 450 the second, and at 550 it triggers
 * the animator's endCutscene and shows the end UI. sceneStatus gates the two texts so that each is
 * written once and in order. After End, holding the left mouse button restarts the game.
 */
using UnityEngine;

public class Kukulkhan : MonoBehaviour
{
    public GameObject EndCutsceneUI;
    
    private Animator _objectAnimator;

    GameMenuScreen _gameScreen;

    private enum SceneState
    {
        Starting,
        FirstTextBubbleDone,
        SecondTextBubbleDone,
        End
    }

    private int sceneCounter;

    private SceneState sceneStatus = SceneState.Starting;

    /// <summary>
    /// These thresholds count frames, so real time depends on frame rate; at 60 fps, 350 frames is
    /// about 5.8 seconds.
    /// </summary>
    private int showFirstTextBubbleCounter = 350;
    private int showSecondTextBubbleCounter = 450;
    private int finishSceneCounter = 550;

    private void Awake()
    {
        _objectAnimator = GetComponent<Animator>();

        // Awake requires the UIManager singleton and its GameMenu to already exist and to carry a
        // GameMenuScreen.
        _gameScreen = BehaviourSingleton<UIManager>.Instance.GameMenu.GetComponent<GameMenuScreen>();
    }

    // Update is called once per frame
    void Update()
    {
        //count frames until a text bubble or the outro should appear
        if (BehaviourSingleton<Game>.Instance.CurrentMode == GameMode.Game)
        { 
            sceneCounter++;
        }
        

        if (sceneCounter == showFirstTextBubbleCounter && sceneStatus == SceneState.Starting)
        {
           _gameScreen.WriteText("For ages I has't been waiting for a mortal to release me from mine slumber. Alas, mine reign wilt cometh back, for those humans has't to payeth for the damage caused to the earth, air and water.");
           sceneStatus = SceneState.FirstTextBubbleDone;
        }
        else if (sceneCounter == showSecondTextBubbleCounter && sceneStatus == SceneState.FirstTextBubbleDone)
        {
            _gameScreen.WriteText("Oh mortal responsible for freeing the allmighty Kukulkan, enjoy the rest of thyne days as thou has't gained the right to outlive thy fellow humans while I destroy those folk.");
            sceneStatus = SceneState.SecondTextBubbleDone;
        }
        else if (sceneCounter == finishSceneCounter)
        {
            _objectAnimator.SetTrigger("endCutscene");
            EndCutsceneUI.SetActive(true);
            sceneStatus = SceneState.End;
        }

        // GetMouseButton is true while the button is held, so a button already down restarts on
        // the first frame after End.
        if (sceneStatus == SceneState.End && Input.GetMouseButton(0))
        {
            // Restart the game
            BehaviourSingleton<Game>.Instance.RestartGame();
        } 
    }
}
