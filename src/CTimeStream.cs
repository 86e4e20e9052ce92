/// <summary>
/// Base of the time-line streams of a song (notes, camera, animation); mLength is the stream's
/// length in seconds.
/// </summary>
[System.Serializable]
public class CTimeStream
{
    public float mLength;
}
