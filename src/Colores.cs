/*
 * Fades every listed image through a palette: each change blends from the current entry to a
 * randomly chosen other entry over timeToLerp seconds, then picks the next target.
 */
using UnityEngine;
using UnityEngine.UI;

public class Colores : MonoBehaviour
{
    [SerializeField]
    private float timeToLerp;

    [SerializeField]
    private Color[] colors;

    [SerializeField]
    private Image[] images;

    private float timer;

    private int currentColor;

    private int nextColor;

    private void Awake()
    {
        currentColor = Random.Range(0, colors.Length);
        NewRandomColor();
    }

    private void Update()
    {
        timer += Time.deltaTime;

        Color newColor = Color.Lerp(colors[currentColor], colors[nextColor], timer / timeToLerp);

        foreach (var im in images)
        {
            im.color = newColor;
        }

        if (timer / timeToLerp >= 1)
        {
            timer = 0;
            currentColor = nextColor;
            NewRandomColor();
        }
    }

    private void NewRandomColor()
    {
        // Makes up to 30 draws to find a different index; with a single color, or after 30
        // repeats, the target stays equal to the current one.
        for (int i = 0; i < 30; i++)
        {
            nextColor = Random.Range(0, colors.Length);

            if (nextColor != currentColor)
            {
                return;
            }
        }
    }
}
