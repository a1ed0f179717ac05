/*
 * Abstract component for a set of numbered parts with a current part and colour; Count gives the
 * total.
 */
using UnityEngine;

public abstract class IPart : MonoBehaviour
{
    public static float DownTime = 1f;
    public abstract int CurrentPart();

    public abstract Color CurrentColor();

    public abstract void SelectPart(int id);

    public abstract void UpdateColor(Color color);

    public abstract int Count();
}
