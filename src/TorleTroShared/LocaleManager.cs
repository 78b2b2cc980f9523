using System.Resources;
using System.Threading;

namespace TorleTroShared
{
    /// <summary>
    /// Localized strings (Strings.resx) and culture.
    /// </summary>
    public static class LocaleManager
    {
        /// <summary>
        /// The base name must match the resource's namespace and file name; GetString gives null
        /// for an unknown name.
        /// </summary>
        private static readonly ResourceManager Strings = new ResourceManager("TorleTroShared.Strings", typeof(LocaleManager).Assembly);

        public static string LoadString(string name)
        {
            return Strings.GetString(name);
        }

        /// <summary>Write numbers in the language of the messages.</summary>
        public static void SetCurrentCulture()
        {
            // Affects the calling thread only; other threads keep their culture.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
        }
    }
}
