/// <summary>
/// A float kept in memory; its owner writes it to SavedPrefs itself.
/// </summary>
public class SavedValue
{
    private float value;

    public SavedValue(float value)
    {
        this.value = value;
    }

    public float Value
    {
        get { return value; }
    }

    public void Set(float newValue)
    {
        value = newValue;
    }

    public void Change(float delta)
    {
        value += delta;
    }
}
