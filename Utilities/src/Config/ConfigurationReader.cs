/*
 * Looks up a string in appSettings by key; the private constructor leaves static Get as the only
 * entry point, and Get returns null for an absent key.
 */
using System.Configuration;
using System.Web;

namespace Utilities.Config
{
    public class ConfigurationReader
    {
        private ConfigurationReader()
        {
        }

        public static string Get(string applicationKey)
        {
            string retVal = ConfigurationManager.AppSettings[applicationKey];

            if (retVal == null || retVal == null)
            {
                return null;
            }
            else
            {
                return retVal;
            }
        }
    }
}
