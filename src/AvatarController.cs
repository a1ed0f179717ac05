/*
 * Persists the avatar held in layersDictionary. Each layer's selected part and color are written
 * as JSON to the persistent data folder and read back into the layer with the same title. An empty
 * save name means the autosave file, which Start loads and which OnDestroy and UpdateMode write.
 * Photo and share requests ask the game controller to center the view, take a screenshot, then
 * move the view back. Sharing also awards a photographer point the first time a part combination
 * is seen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SimpleJSON;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class AvatarController : MonoBehaviour
{
    [SerializeField]
    private GameController gameController;

    private Screenshoter screenShoter;

    [Serializable]
    public struct Part
    {
        public string Title;

        public IPart Entry;
    }

    /// <summary>
    /// Photographer point total, loaded from SavedPrefs in Start and written back after every
    /// increment.
    /// </summary>
    private SavedValue photographersScore = new SavedValue(0f);
    /// <summary>
    /// Combinations scored during this run, checked alongside the persisted OldModes list.
    /// </summary>
    private HashSet<string> sessionModes;

    /// <summary>
    /// Avatar layers: Title is the key matched when loading, and Entry supplies and accepts the
    /// part index and color.
    /// </summary>
    public Part[] layersDictionary;

    private void Awake()
    {
        screenShoter = GetComponent<Screenshoter>();
    }

    // Start is called before the first frame update
    private void Start()
    {
        // Restores the last autosave; if the file is missing, every layer stays as it is.
        LoadAvatar("autoSave");
        sessionModes = new HashSet<string>();

        photographersScore.Set(SavedPrefs.GetInt("PhotographersScore", 0));
    }

    public void SaveAvatar(string fileToSave)
    {
        bool autoSave = false;
        // An empty name selects the autosave file, which gets neither a preview image nor a toast.
        if (fileToSave == string.Empty)
        {
            autoSave = true;
        }

        if (autoSave)
        {
            fileToSave = "autoSave";
        }

        StringBuilder avatarText = new StringBuilder("{\n");
        avatarText.Append("\"parts\" : [");

        bool first = true;
        foreach (var part in layersDictionary)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                avatarText.Append(",");
            }

            // Each layer becomes one object, e.g. {"title" : "Hair", "part" : 2, "color" : [1,
            // 0.5, 0, 1]}, which is the shape LoadAvatar reads back.
            avatarText.Append("\n{\"title\" : \"" + part.Title + "\", \"part\" : " + part.Entry.CurrentPart() + ", \"color\" : " + ColorToArray(part.Entry.CurrentColor()) + "}");
        }

        avatarText.Append("\n]");

        avatarText.Append("\n}");

        File.WriteAllText(Path.Combine(Application.persistentDataPath, fileToSave + ".avatar"), avatarText.ToString());

        if (!autoSave)
        {
            SaveAvatarImage(Path.Combine(Application.persistentDataPath, fileToSave + ".avatarPreview"));
            NPBinding.UI.ShowToast(Local.getInstance().getText(Keys.avatarsaved), eToastMessageLength.LONG);
        }

        Debug.Log("Avatar Saved");
    }

    /// <summary>
    /// Renders the main camera once into an offscreen texture a tenth of the screen size (1080x1920
    /// gives 108x192) and writes it as PNG.
    /// </summary>
    private void SaveAvatarImage(string path)
    {
        Camera cam = Camera.main;
        int width = Screen.width / 10;
        int height = Screen.height / 10;
        RenderTexture rt = new RenderTexture(width, height, 24);
        cam.targetTexture = rt;
        Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
        cam.Render();
        RenderTexture.active = rt;
        screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        // The camera target and the active render texture are cleared before the texture is
        // destroyed, so the camera goes back to drawing on screen.
        cam.targetTexture = null;
        RenderTexture.active = null;
        Destroy(rt);
        byte[] bytes = screenShot.EncodeToPNG();
        Destroy(screenShot);
        File.WriteAllBytes(path, bytes);
    }

    public void LoadAvatar(string file)
    {
        StringBuilder loadString = new StringBuilder();
        if (File.Exists(Path.Combine(Application.persistentDataPath, file + ".avatar")))
        {
            using (StreamReader sr = new StreamReader(Path.Combine(Application.persistentDataPath, file + ".avatar")))
            {
                string str;
                while ((str = sr.ReadLine()) != null)
                {
                    loadString.AppendLine(str);
                }
            }

            var avatar = JSON.Parse(loadString.ToString());

            foreach (var part in avatar["parts"].Children)
            {
                // Part is a struct, so an unmatched title yields the default value with a null
                // Entry, and that saved layer is skipped.
                Part currentLayer = layersDictionary.FirstOrDefault(lpart => lpart.Title.Equals((string)part["title"]));
                if (currentLayer.Entry == null)
                {
                    continue;
                }

                Debug.Log(part["title"]);

                // The part is selected before the color is set, because
                // BackgroundController.SelectPart re-applies its old color and the saved color
                // must then replace it.
                currentLayer.Entry.SelectPart(part["part"].AsInt);

                Color loadedColor = new Color();

                // Expects r, g, b and a in the order ColorToArray writes them.
                var arr = part["color"].AsArray;
                loadedColor.r = arr[0].AsFloat;
                loadedColor.g = arr[1].AsFloat;
                loadedColor.b = arr[2].AsFloat;
                loadedColor.a = arr[3].AsFloat;

                currentLayer.Entry.UpdateColor(loadedColor);
            }
        }
    }

    private string ColorToArray(Color c)
    {
        // Invariant culture keeps the decimal point a period, so a locale that uses commas cannot
        // break the JSON list.
        return "[" + c.r.ToString(CultureInfo.InvariantCulture) + ", " + c.g.ToString(CultureInfo.InvariantCulture) + ", " + c.b.ToString(CultureInfo.InvariantCulture) + ", " + c.a.ToString(CultureInfo.InvariantCulture) + "]";
    }

    public string PrintArray(int[] array)
    {
        string text = string.Empty;

        bool first = true;

        foreach (var a in array)
        {
            if (first)
            {
                first = false;
            }
            else
            {
                text += ", ";
            }

            text += a;
        }

        return text;
    }

    public void RequestPhoto()
    {
        // The photo is taken only once centering finishes; ScreenshotSaved then moves the view
        // back.
        gameController.MoveToCenter(false, () => SaveAvatarAsImage());
    }

    public void RequestShareAvatar()
    {
        gameController.MoveToCenter(false, () => ShareAvatarAsImage());
    }

    public void SaveAvatarAsImage()
    {
        StartCoroutine(screenShoter.Screenshot(false, () => ScreenshotSaved()));
    }

    public void ShareAvatarAsImage()
    {
        StartCoroutine(screenShoter.Screenshot(true, () => ScreenshotSaved()));
        // The key is the part-index string from ToString, so a combination scores only while it is
        // absent from both lists.
        TryAddNewScoreToPhotographers(this.ToString());
    }

    private void TryAddNewScoreToPhotographers(string newMode)
    {
        // OldModes holds past combinations separated by '|' with a trailing separator, so the
        // empty last piece is dropped below.
        string modes = SavedPrefs.GetString("OldModes");
        LinkedList<string> oldModes = new LinkedList<string>();

        string[] splt = modes.Split(new char[] { '|' });

        foreach (string s in splt)
        {
            if (s != string.Empty)
            {
                oldModes.AddLast(s);
            }
        }

        if (!oldModes.Contains(newMode) && !sessionModes.Contains(newMode))
        {
            sessionModes.Add(newMode);

            string newModesString = string.Empty;
            // Past 100 stored entries, the oldest is dropped and the string is rebuilt; otherwise
            // the new key is appended to the stored string.
            if (oldModes.Count > 100)
            {
                oldModes.RemoveFirst();
                foreach (var s in oldModes)
                {
                    newModesString += s + "|";
                }

                newModesString += newMode + "|";
            }
            else
            {
                newModesString = modes + newMode + "|";
            }

            SavedPrefs.SetString("OldModes", newModesString);

            photographersScore.Change(1);
            SavedPrefs.SetInt("PhotographersScore", (int)photographersScore.Value);

            SocialController.Instance.SendScore("PhotographersScore", (long)photographersScore.Value);
        }
    }

    private void ScreenshotSaved()
    {
        gameController.MoveBack(false, null);
    }

    private void OnDestroy()
    {
        SaveAvatar(string.Empty);
    }

    public void UpdateMode()
    {
        // Passes the current combination and a count of 100 to the Mod achievement, then
        // autosaves.
        SocialController.Instance.AddEnumerateAchievement("Mod", this.ToString(), 100);

        this.SaveAvatar(string.Empty);
    }

    /// <summary>
    /// Joins each layer's part index with a trailing '+'; parts 3, 0 and -1 give "3+0+-1+".
    /// </summary>
    public override string ToString()
    {
        StringBuilder s = new StringBuilder();

        foreach (var l in layersDictionary)
        {
            s.Append(l.Entry.CurrentPart() + "+");
        }

        return s.ToString();
    }
}
