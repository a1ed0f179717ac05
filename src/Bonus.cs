/*
 * A pooled pickup that reports how it ended through OnEnd. Falling below y = -5 counts as missed,
 * and touching a collider tagged Respawn counts as caught. A caught pickup first glides toward (0,
 * 4) and only then returns to its pool.
 */
using System;
using System.Collections;
using UnityEngine;

public class Bonus : MonoBehaviour
{
    public event Action<bool> OnEnd;

    private BonusesSpawner.BonusCache cache;

    public void Init(BonusesSpawner.BonusCache owner)
    {
        cache = owner;
    }

    private void Awake()
    {
    }

    private void FixedUpdate()
    {
        if (transform.position.y < -5)
        {
            End(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Respawn")
        {
            End(true);
        }
    }

    private void End(bool byPlayer)
    {
        if (byPlayer)
        {
            StartCoroutine(MoveToScore());
        }
        else
        {
            cache.PutBack(this);
            OnEnd?.Invoke(false);
        }
    }

    private IEnumerator MoveToScore()
    {
        Vector3 startPosition = transform.position;
        Vector3 targetPosition = new Vector3(0, 4, transform.position.z);

        // About 20 steps of 0.05 with 10 ms waits; the loop stops before i reaches 1, so the
        // pickup ends near the target rather than exactly on it.
        for (float i = 0; i < 1f; i += .05f)
        {
            transform.position = Vector3.Lerp(startPosition, targetPosition, i);
            yield return new WaitForSeconds(0.01f);
        }

        OnEnd?.Invoke(true);
        cache.PutBack(this);
    }
}
