using UnityEngine;

/// <summary>
/// Makes Start also run in the editor.
/// </summary>
[ExecuteInEditMode]
// This script's made to fix notes positions in editor, since for some reason
// changing the x position of the note while they're scrolling messes with the note position on the HighwayManager.
public class EditorPositionFixer : MonoBehaviour {

    RectTransform rectTransform;

    void Awake() {
        rectTransform = GetComponent<RectTransform>();
    }

    void Start()
    {
        // Only x is reset to 0, and only once; y stays and z is dropped.
        rectTransform.anchoredPosition = new Vector3(0, rectTransform.anchoredPosition.y);
    }
}
