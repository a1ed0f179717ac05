using UnityEngine;

/// <summary>
/// The frog: drives its Animator's dance, jump, speed and score.
/// </summary>
public class RanaController : MonoBehaviour
{
    private Animator animator;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Dance()
    {
        animator.speed = 1;
        animator.SetTrigger("Dance");
    }

    public void Jump()
    {
        animator.SetTrigger("Jump");
    }

    public void ChangeSpeed(float delta)
    {
        animator.speed += delta;
    }

    public void UpdateScore(float score)
    {
        animator.SetFloat("Score", score);
    }
}
