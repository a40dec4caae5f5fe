/*
 * Picks the data template for each tab in the activities tab control. Items that are
 * ContentTabItemViewModel get CalendarTabItemTemplate when their ContentType is Calendar and
 * TabItemTemplate otherwise. Both templates are set from markup through the two properties. Any
 * other item, or a case where the chosen template is unset, falls back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities;
using EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Activities.Enumerations;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities.Selectors
{
    public class TabItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TabItemTemplate { get; set; }
        public DataTemplate CalendarTabItemTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;
            ContentTabItemViewModel contentTabItem = item as ContentTabItemViewModel;
            if (contentTabItem != null)
            {
                // Only the Calendar category gets the calendar template; every other category
                // value shares the standard tab template.
                template = contentTabItem.ContentType== ActivityCategoryType.Calendar? CalendarTabItemTemplate : TabItemTemplate;
            }
            // A null template, from a non-tab item or an unassigned property, falls through to the
            // default DataTemplateSelector result.
            return template ?? base.SelectTemplate(item, container);

        }
    }
}
