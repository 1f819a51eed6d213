namespace PriledexStore
{
    public static class TimeHelper
    {
        /// <summary>
        /// The format is applied to minutes * 10000 + seconds * 100 + hundredths, so "#0:00:00"
        /// turns 83.456 into "1:23:45".
        /// </summary>
        public static string FloatToTime(float seconds, string format)
        {
            int hundredths = (int)(seconds * 100);
            int minutes = hundredths / 6000;
            int wholeSeconds = hundredths / 100 % 60;
            return (minutes * 10000 + wholeSeconds * 100 + hundredths % 100).ToString(format);
        }
    }
}
