/*
 * Reads the UploadFolder app setting once into a static upload root path.
 */
using System.Configuration;

namespace BLWelbefen.classes
{
    public class CommonConfig
    {
        public CommonConfig()
        {
        }

        public static string RootPath = ConfigurationManager.AppSettings["UploadFolder"];

    }
}
