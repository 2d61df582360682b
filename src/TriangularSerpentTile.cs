/*
 * Caches the Animator once in Awake, then every Update writes the milestone check into its
 * "enabled" bool.
 */
using UnityEngine;

public class TriangularSerpentTile : MonoBehaviour
{
  public string Milestone;

  private Animator _animator;
  private bool _enable;

  private void Awake()
  {
    _animator = GetComponent<Animator>();
  }

  private void Update()
  {
    // Polled every frame, so the animation follows the milestone whenever it changes.
    _animator.SetBool("enabled", BehaviourSingleton<WorldManager>.Instance.CheckMilestone(Milestone));
  }
}
