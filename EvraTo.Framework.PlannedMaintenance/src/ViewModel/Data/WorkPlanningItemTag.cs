/*
 * Pairs a tag label with the brush used to colour it, as a plain data holder with no change
 * notification.
 */
using System.Windows.Media;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class WorkPlanningItemTag
    {
        public string TagName { get; set; }
        public SolidColorBrush TagColor { get; set; }

        public WorkPlanningItemTag(string tagName, SolidColorBrush tagColor)
        {
            TagName = tagName;
            TagColor = tagColor;
        }
    }
}
