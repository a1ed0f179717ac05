using UnityEngine;

/// <summary>
/// The levels: a music clip and its author per part. Selecting a part sets the clip and shows the level.
/// </summary>
public class MusicController : IPart
{
    [SerializeField]
    private AudioClip[] clips;

    [SerializeField]
    private string[] authors;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private GameController gameController;

    private int currentPart;

    private Color currentColor = Color.white;

    private void Start()
    {
        SelectPart(currentPart);
    }

    /// <summary>
    /// Wraps at both ends.
    /// </summary>
    public override void SelectPart(int id)
    {
        currentPart = (id % clips.Length + clips.Length) % clips.Length;
        audioSource.clip = clips[currentPart];
        gameController.SelectLevel(clips[currentPart].name, authors[currentPart]);
    }

    public override void UpdateColor(Color color)
    {
        currentColor = color;
    }

    public override int CurrentPart()
    {
        return currentPart;
    }

    public override Color CurrentColor()
    {
        return currentColor;
    }

    public override int Count()
    {
        return clips.Length;
    }
}
