/*
 * Cycles the avatar background through a sprite list plus a live camera view. The previous and
 * next buttons repeat while held, and a color button opens the shared color picker. Index -1
 * stands for the camera feed, and 0 to parts.Length-1 stand for sprites. Selection, color and part
 * count are exposed through the IPart overrides that AvatarController saves and loads.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BackgroundController : IPart
{
    [SerializeField]
    private Sprite[] parts;

    [SerializeField]
    private SpriteRenderer background;

    [SerializeField]
    private MeshRenderer webBackground;

    [SerializeField]
    private Button prevButton, colorButton, nextButton;

    private int currentPart;

    private bool prevDown, nextDown;

    private float prevTime, nextTime;

    private Color currentColor = Color.white;

    private WebCamTexture webcamTexture;

    // Start is called before the first frame update
    private void Start()
    {
        // The arrow buttons need EventTrigger components: pointer down steps once and starts the
        // hold timer, and pointer up stops and resets it.
        EventTrigger etPrev = prevButton.GetComponent<EventTrigger>();
        EventTrigger etNext = nextButton.GetComponent<EventTrigger>();

        EventTrigger.Entry pointerDownPrevEvent = new EventTrigger.Entry();
        pointerDownPrevEvent.eventID = EventTriggerType.PointerDown;
        pointerDownPrevEvent.callback.AddListener((eventData) => { prevDown = true; PreviusItem(); });

        EventTrigger.Entry pointerDownNextEvent = new EventTrigger.Entry();
        pointerDownNextEvent.eventID = EventTriggerType.PointerDown;
        pointerDownNextEvent.callback.AddListener((eventData) => { nextDown = true; NextItem(); });

        EventTrigger.Entry pointerUpPrevEvent = new EventTrigger.Entry();
        pointerUpPrevEvent.eventID = EventTriggerType.PointerUp;
        pointerUpPrevEvent.callback.AddListener((eventData) => { prevDown = false; prevTime = 0; });

        EventTrigger.Entry pointerUpNextEvent = new EventTrigger.Entry();
        pointerUpNextEvent.eventID = EventTriggerType.PointerUp;
        pointerUpNextEvent.callback.AddListener((eventData) => { nextDown = false; nextTime = 0; });

        etPrev.triggers.Add(pointerDownPrevEvent);
        etPrev.triggers.Add(pointerUpPrevEvent);

        etNext.triggers.Add(pointerDownNextEvent);
        etNext.triggers.Add(pointerUpNextEvent);

        colorButton.onClick.AddListener(RequestColor);
    }

    private void Update()
    {
        if (prevDown)
        {
            prevTime += Time.deltaTime;
        }

        if (nextDown)
        {
            nextTime += Time.deltaTime;
        }

        // While a button is held, each time its timer passes DownTime it steps again and subtracts
        // DownTime, keeping the remainder so repeats stay evenly spaced.
        if (nextTime > DownTime)
        {
            NextItem();
            nextTime -= DownTime;
        }

        if (prevTime > DownTime)
        {
            PreviusItem();
            prevTime -= DownTime;
        }
    }

    public void NextItem()
    {
        SelectPart(currentPart + 1);
    }

    public void PreviusItem()
    {
        SelectPart(currentPart - 1);
    }

    public override void SelectPart(int id)
    {
        // Wraps in both directions through -1: with 5 sprites, 5 becomes -1 (the camera) and -2
        // becomes 4.
        currentPart = id;
        if (currentPart >= parts.Length)
        {
            currentPart = -1;
        }

        if (currentPart < -1)
        {
            currentPart = parts.Length - 1;
        }

        if (currentPart == -1)
        {
            // If creating or starting the camera throws, the exception is ignored and the web
            // background is shown anyway.
            try
            {
                webcamTexture = new WebCamTexture();
                webcamTexture.Play();
            }
            catch (System.Exception)
            {
            }

            background.gameObject.SetActive(false);
            webBackground.gameObject.SetActive(true);
            webBackground.material.mainTexture = webcamTexture;
        }
        else
        {
            // Leaving the camera slot stops and releases the feed before a sprite is shown.
            if (webcamTexture != null)
            {
                webcamTexture.Stop();
                webcamTexture = null;
            }

            background.gameObject.SetActive(true);
            webBackground.gameObject.SetActive(false);
            background.sprite = parts[currentPart];
        }

        // The achievement is keyed by the shown background, after wrapping.
        SocialController.Instance.AddEnumerateAchievement("Tourist", currentPart.ToString(), parts.Length);

        // Re-applies the current color so the newly shown sprite gets the same tint.
        UpdateColor(currentColor);
    }

    private void RequestColor()
    {
        ColorPickerController.Show(currentColor);
        // Adds a listener on each request; ColorPickerController.Hide removes all listeners when
        // the picker closes.
        ColorPickerController.ColorPicker.OnChange.AddListener(UpdateColor);
    }

    /// <summary>
    /// Tints both arrow buttons and the sprite; the camera view's material is not changed.
    /// </summary>
    public override void UpdateColor(Color color)
    {
        currentColor = color;

        prevButton.image.color = color;

        nextButton.image.color = color;

        background.color = color;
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
        return parts.Length;
    }
}
