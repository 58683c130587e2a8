/// <summary>
/// Helpers shared by the scripts.
/// </summary>
public class UnityUtil
{
    /// <summary>
    /// Countdown label text: the seconds as HH:mm:ss, two digits each. Example: 1110 gives 00:18:30.
    /// </summary>
    public static string getCountdown(int second)
    {
        return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second / 60 % 60, second % 60);
    }
}
