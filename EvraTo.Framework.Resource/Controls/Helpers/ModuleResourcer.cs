using System;
using System.Linq;
using System.Windows;

namespace EvraTo.Framework.Resource.Controls.Helpers
{
    /// <summary>
    /// Gives the views the library's common resources (styles, brushes, icon shapes).
    /// </summary>
    public static class ModuleResourcer
    {
        private static readonly Uri CommonResourceUri = new Uri("/EvraTo.Framework.Resource;component/Themes/Common.xaml", UriKind.Relative);

        /// <summary>
        /// Loads the common resource dictionary.
        /// </summary>
        public static ResourceDictionary GetCommonResource()
        {
            return new ResourceDictionary { Source = CommonResourceUri };
        }

        /// <summary>
        /// Merges the common resources into the application's resources, once.
        /// </summary>
        public static void AddCommonResource()
        {
            Application application = Application.Current;
            if (application == null)
            {
                return;
            }

            bool merged = application.Resources.MergedDictionaries.Any(dictionary => dictionary.Source != null
                && dictionary.Source.OriginalString.EndsWith("Themes/Common.xaml", StringComparison.OrdinalIgnoreCase)
                && dictionary.Source.OriginalString.IndexOf("EvraTo.Framework.Resource", StringComparison.OrdinalIgnoreCase) >= 0);
            if (!merged)
            {
                application.Resources.MergedDictionaries.Add(GetCommonResource());
            }
        }
    }
}
