/*
 * Picks a menu item style per bound item: discharge event view models get the expandable or
 * default style based on their IsExpandable flag.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class RadMenuItemStyleSelector : StyleSelector
    {
        /// <summary>
        /// Set by whoever configures the selector; if a style is left unset, SelectStyle returns
        /// null for matching items.
        /// </summary>
        public Style MenuItemDefaultStyle { get; set; }
        public Style MenuItemExpandableStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is EnvironmentLogbookDischargeEventViewModel && ((EnvironmentLogbookDischargeEventViewModel)item).IsExpandable)
            {
                return MenuItemExpandableStyle;
            }
            else if (item is EnvironmentLogbookDischargeEventViewModel && !((EnvironmentLogbookDischargeEventViewModel)item).IsExpandable)
            {
                return MenuItemDefaultStyle;
            }

            // Items of any other type, including null, go to the base StyleSelector.
            return base.SelectStyle(item, container);
        }
    }
}
