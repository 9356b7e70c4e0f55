namespace WP8Utility
{
    public class WP8Utility
    {
        /// <summary>
        /// Every call returns the same constant text, read from no device.
        /// </summary>
        public static string GetDeviceUniqueId()
        {
            return "Not Windows Phone";
        }
	}
}
