using UnityEngine;

public class DogStatue : MonoBehaviour
{
    public SpriteRenderer LeftEye;
    public SpriteRenderer RightEye;

    public SerpentLever SerpentLever;

    private bool _rightEye;


    void Start()
    {
        SerpentLever.OnLeverReachedEnd += LeverReachedEnd;
    }

    void LeverReachedEnd()
    {
        _rightEye = true;
        BehaviourSingleton<WorldManager>.Instance.AddMilestone("dog_statue_completed");
    }

    void Update()
    {
        // first reference will be to post it being visible on tbe dog
        LeftEye.enabled = BehaviourSingleton<WorldManager>.Instance.CheckMilestone("puzzle_7");
        //second one is for the end of the puzzle priocess
        RightEye.enabled = _rightEye;
    }
}
