/*
 * Any 2D trigger entering this object calls MarkFX on the assigned button.
 */
using UnityEngine;

public class Deletor : MonoBehaviour
{
    [SerializeField]
    private GameButton button;

    private void OnTriggerEnter2D(Collider2D col)
    {
        button.MarkFX();
    }
}
