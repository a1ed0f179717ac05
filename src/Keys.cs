public enum Keys
{
    avatarsaved
}
