/*
 * Exposes the scene's single color picker through static fields so other components can open it.
 * Awake caches the picker and hides it, and Hide clears every OnChange listener, so each opener
 * must add its own again.
 */
using UnityEngine;
using uCPf;

public class ColorPickerController : MonoBehaviour
{
    [SerializeField]
    private Texture alphaTexture;
    public static Texture AlphaTexture;

    public static ColorPicker ColorPicker;

    private void Awake()
    {
        ColorPicker = this.GetComponent<ColorPicker>();

        AlphaTexture = alphaTexture;

        this.gameObject.SetActive(false);
    }

    public static void Show(Color color)
    {
        ColorPicker.Show(color);
        ColorPicker.gameObject.SetActive(true);
    }

    public void Hide()
    {
        ColorPicker.gameObject.SetActive(false);

        ColorPicker.OnChange.RemoveAllListeners();
    }
}
