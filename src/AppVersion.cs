/*
 * Holds the application's version string as a fixed literal returned on every read.
 */
namespace Station.Common
{
    public class AppVersion
    {
        public static string CurrentVersion{
            get { return "2010-02-21"; }
        }
    }
}
