// Stand-in for the DevExpress dashboard model's appearance style.
using System.Drawing;

namespace DevExpress.DashboardCommon
{
    public class AppearanceSettings : StyleSettingsBase
    {
        public FormatConditionAppearanceType AppearanceType { get; set; }

        public Color ForeColor { get; set; }

        public string FontFamily { get; set; }
    }
}
