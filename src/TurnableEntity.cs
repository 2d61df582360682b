/*
 * A tile that flips when used. While Usable, a click toggles IsFacingForward and raises OnUse with
 * the object's name; otherwise the base Used runs. Each frame the interaction mode follows Usable,
 * and the animator's enabled bool is synced to IsFacingForward, with a turn sound, whenever the
 * two differ. A pending IsFacingForwardReset turns a forward-facing tile back.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurnableEntity : InteractiveEntity
{
    //Property to know if a block is facing sideways
    public bool IsFacingForward;
    /// <summary>
    /// A puzzle sets this to request a flip back; it is acted on only while the tile faces forward
    /// and is cleared in the same step.
    /// </summary>
    public bool IsFacingForwardReset;

    private Animator _objectAnimator;
    public delegate void OnUseEventHandler(TurnableEntity pe, string objectName);

    public event OnUseEventHandler OnUse;

    private void Awake()
    {
        ChangeInteractionMode();
        _objectAnimator = GetComponent<Animator>();
    }
    void Update()
    {
        ChangeInteractionMode();


        if (_objectAnimator != null)
        {
            if (!_objectAnimator.GetBool("enabled") && IsFacingForward)
            {
                SoundFXManager.PlayTileTurn();
                _objectAnimator.SetBool("enabled", IsFacingForward);
            }

            else if ( _objectAnimator.GetBool("enabled") && !IsFacingForward)
            {
                SoundFXManager.PlayTileTurn();
                _objectAnimator.SetBool("enabled", IsFacingForward);
            }
        }

        // Because the animator sync runs first, a reset tile shows its forward state on one frame
        // and turns back on the next.
        if (IsFacingForward && IsFacingForwardReset)
        {
            IsFacingForwardReset = false;
            IsFacingForward = false;
        }
    }

    private void ChangeInteractionMode()
    {
        if (!Usable)
        {
            InteractionMode = MouseMode.Look;
        }
        else
        {
            InteractionMode = MouseMode.Use;
        }
    }

    // Interaction with the player's input
    public override void Used()
    {
        if (!Usable)
        {
            base.Used();
        }
        else
        {
            // The flip happens before OnUse is raised, so handlers already see the new facing.
            IsFacingForward = !IsFacingForward;

            if (OnUse != null)
            {
                OnUse(this, gameObject.name);
            }
        }
    }   
}
