using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows each hint for hintTime seconds, one after another, then hands back.
/// </summary>
public class TutorialController : MonoBehaviour
{
    [SerializeField]
    private GameObject[] hints;

    [SerializeField]
    private float hintTime;

    public void StartDemo(Action onDone)
    {
        StartCoroutine(Demo(onDone));
    }

    private IEnumerator Demo(Action onDone)
    {
        foreach (var hint in hints)
        {
            hint.SetActive(true);
            yield return new WaitForSeconds(hintTime);
            hint.SetActive(false);
        }

        onDone();
    }
}
