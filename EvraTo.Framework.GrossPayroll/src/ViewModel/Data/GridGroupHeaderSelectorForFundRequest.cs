/*
 * Chooses the header template for a grouped Telerik grid from the kind of fund-request group in
 * the group's key, pay-center or pay-period. Every other case goes to the base selector. An unset
 * template property makes the selector return null for that group kind.
 */
using System.Windows;

using System.Windows.Controls;

using Telerik.Windows.Controls.GridView;

using EvraTo.Framework.Common.Module.ViewModelBase.GrossPayroll;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class GridGroupHeaderSelectorForFundRequest : DataTemplateSelector
    {
        public DataTemplate FundRequestTemplatePayPeriod
        {
            get; set;
        }
        public DataTemplate FundRequestTemplatePayCenter
        {
            get; set;
        }
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Only a GroupViewModel whose group key is a FundRequestGroupViewModel qualifies. Any
            // other item, a null group or a null key goes to the base.
            if (item != null && item is GroupViewModel && (item as GroupViewModel).Group != null && (item as GroupViewModel).Group.Key != null && (item as GroupViewModel).Group.Key is FundRequestGroupViewModel)
            {
                FundRequestGroupViewModel fundRequestGroup = (item as GroupViewModel).Group.Key as FundRequestGroupViewModel;

                if (fundRequestGroup.GroupType == FundRequestGroupType.PayCenter)
                { 
                    return FundRequestTemplatePayCenter;
                }
                else if (fundRequestGroup.GroupType == FundRequestGroupType.PayPeriod)
                {
                    return FundRequestTemplatePayPeriod;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
