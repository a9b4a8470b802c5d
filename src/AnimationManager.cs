using UnityEngine;

public class AnimationManager : MonoBehaviour
{
    public void PlayAnimation(Animator animator, string state, int value, float speed)
    {
        animator.SetInteger(state, value);
        // The speed applies to the whole animator, not just this state.
        animator.speed = speed;
    }

    public void SetTrigger(Animator animator, string state)
    {
        animator.SetTrigger(state);
    }

    public void ResetTrigger(Animator animator, string state)
    {
        animator.ResetTrigger(state);
    }

    public void PauseAnimation(Animator animator)
    {
        // Disabling the Animator freezes it on its current pose; its parameters stay set while
        // paused.
        animator.enabled = false;
    }

    public void ResumeAnimation(Animator animator)
    {
        animator.enabled = true;
    }
}
