/*
 * Reads localized strings from the embedded resources of a given assembly through a
 * ResourceManager built once in the constructor. It does not pass a culture. Instead, an optional
 * language identifier is appended to each key, so one resource set holds every language and each
 * translation is a separate entry. The resource set itself is still chosen by the thread's current
 * UI culture.
 */
using System.Text;
using System.Resources;
using System.Reflection;
using System.Xml.Serialization;

namespace Utilities.Config
{
    public class ResourceReader
    {
        private Assembly mResourceAssembly;
        private string mResourceNamespace;
        /// <summary>
        /// Suffix joined to every key in Get; null makes Get use keys as given.
        /// </summary>
        private string mLanguageIdentifier;
        private ResourceManager mManager;

        #region Properties
        public Assembly ResourceAssembly
        {
            get
            {
                return mResourceAssembly;
            }
            set
            {
                mResourceAssembly = value;
            }
        }

        private string ResourceNamespace
        {
            get
            {
                return mResourceNamespace;
            }
            set
            {
                mResourceNamespace = value;
            }
        }

        private string LanguageIdentifier
        {
            get
            {
                return mLanguageIdentifier;
            }
            set
            {
                mLanguageIdentifier = value;
            }
        }

        private ResourceManager Manager
        {
            get
            {
                return mManager;
            }
            set
            {
                mManager = value;
            }
        }
        #endregion

        public ResourceReader(Assembly assembly, string resourceNamespace)
        {
            //Constructor
            ResourceAssembly = assembly;
            ResourceNamespace = resourceNamespace;
            LanguageIdentifier = null;
            // The null third argument selects the default ResourceSet type; resourceNamespace must
            // be the resource's base name.
            Manager = new ResourceManager(ResourceNamespace, ResourceAssembly, null);
        }

        public ResourceReader(Assembly assembly, string resourceNamespace, string languageIdentifier)
        {
            //Constructor
            ResourceAssembly = assembly;
            ResourceNamespace = resourceNamespace;
            LanguageIdentifier = languageIdentifier;
            Manager = new ResourceManager(ResourceNamespace, ResourceAssembly, null);
        }

        public string Get(string resourceKey)
        {
            if (LanguageIdentifier != null)
            {
                // With key "Title" and identifier "de" this reads the entry "Title.de"; GetString
                // returns null when no entry has that name.
                return Manager.GetString(resourceKey + "." + LanguageIdentifier);
            }
            else
            {
                return Manager.GetString(resourceKey);
            }
        }






    }
}
