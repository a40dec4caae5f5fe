// Stand-in for the DevExpress dashboard's localizer: the display text of a string id.
using System.Text;

namespace DevExpress.DashboardCommon.Localization
{
    public static class DashboardLocalizer
    {
        private static readonly string[] Prefixes = { "ExportSettings", "ExportFormat" };

        /// <summary>
        /// The id's name without its group prefix, split into words: ExportSettingsPageLayout
        /// reads "Page Layout" and ExportFormatPdf reads "Pdf".
        /// </summary>
        public static string GetString(DashboardStringId id)
        {
            string name = id.ToString();
            foreach (string prefix in Prefixes)
            {
                if (name.StartsWith(prefix) && name.Length > prefix.Length)
                {
                    name = name.Substring(prefix.Length);
                    break;
                }
            }
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                if (i > 0 && char.IsUpper(name[i]) && !char.IsUpper(name[i - 1]))
                    text.Append(' ');
                text.Append(name[i]);
            }
            return text.ToString();
        }
    }
}
