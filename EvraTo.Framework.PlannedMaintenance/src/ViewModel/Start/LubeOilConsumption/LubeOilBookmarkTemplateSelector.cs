/*
 * Picks the data template for a lube oil bookmark item from the item's runtime type. The
 * consumption, supply and adjustment editable collections each map to their own template property,
 * and the save and approve request view models share the remarks template. Any other item goes to
 * the base selector. The template properties are assigned from outside, and one that was never set
 * yields null.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine.LubeOilConsumption;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilBookmarkTemplateSelector : DataTemplateSelector
    {
        public DataTemplate LubeOilGradeConsumptionTemplate { get; set; }
        public DataTemplate LubeOilGradeSupplyTemplate { get; set; }
        public DataTemplate LubeOilGradeAdjustmentTemplate { get; set; }
        public DataTemplate RemarksTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The type checks run in order and the first match wins, so an item matching several
            // checks gets the earliest template.
            if (item is LubeOilGradeConsumptionEditableCollection) return LubeOilGradeConsumptionTemplate;
            else if (item is LubeOilGradeSupplyEditableCollection) return LubeOilGradeSupplyTemplate;
            else if (item is LubeOilGradeAdjustmentEditableCollection) return LubeOilGradeAdjustmentTemplate;
            else if (item is SaveLubeOilRobAndConsumptionRequestViewModel || item is ApproveLubeOilReportRequestViewModel) return RemarksTemplate;
            else return base.SelectTemplate(item, container);
        }
    }
}
