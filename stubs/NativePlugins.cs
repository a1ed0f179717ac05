// Stand-in for VoxelBusters' native plugins: the phone's toast and share sheet, which print what they show.
namespace VoxelBusters.NativePlugins
{
    public enum eToastMessageLength
    {
        LONG
    }

    public static class NPBinding
    {
        public static UI UI { get; } = new UI();

        public static Sharing Sharing { get; } = new Sharing();
    }

    public class UI
    {
        public void ShowToast(string message, eToastMessageLength length) => System.Console.WriteLine("Toast: " + message);
    }

    public class Sharing
    {
        public void ShareImageAtPath(string path) => System.Console.WriteLine("Share sheet: " + path);
    }
}
