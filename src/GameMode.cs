/// <summary>
/// States of the game, compared against Game.Instance.CurrentMode by the menu screens.
/// </summary>
public enum GameMode
{
    Menu,
    Loading,
    Cutscene,
    Game,
}
