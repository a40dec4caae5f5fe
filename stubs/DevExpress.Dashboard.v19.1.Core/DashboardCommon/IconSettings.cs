// Stand-in for the DevExpress dashboard model's icon style.
namespace DevExpress.DashboardCommon
{
    public class IconSettings : StyleSettingsBase
    {
        public FormatConditionIconType IconType { get; set; }
    }
}
