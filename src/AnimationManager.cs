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
        // A speed of 0 freezes the Animator on its current pose; unlike disabling it, this keeps
        // its state and parameters for the resume.
        animator.speed = 0;
    }

    public void ResumeAnimation(Animator animator)
    {
        animator.speed = 1;
    }
}
