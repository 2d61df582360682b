/*
 * Base class for clickable objects: it holds the cursor mode shown over them and the usable flag,
 * and by default writes NonUsableText to the game menu when used.
 */
using UnityEngine;

public class InteractiveEntity : MonoBehaviour {
    public MouseMode InteractionMode;
    public string NonUsableText;
    public bool Usable = true;

    private GameMenuScreen _gameScreen;

    void Awake() {
        InteractionMode = Usable ? MouseMode.Use : MouseMode.Look;
    }

    void Start() {
        _gameScreen = BehaviourSingleton<UIManager>.Instance.GameMenu.GetComponent<GameMenuScreen>();
    }

    public virtual void Used() {
        _gameScreen.WriteText(NonUsableText);
    }
}
