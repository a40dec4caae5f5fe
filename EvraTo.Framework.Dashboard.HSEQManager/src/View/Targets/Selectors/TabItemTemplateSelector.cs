/*
 * Picks TabItemTemplate for ContentTabItemViewModel items. Every other item, or a match while
 * TabItemTemplate is null, goes to the base selector, which returns null.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Targets;

namespace EvraTo.Framework.Dashboard.HSEQManager.View.Targets.Selectors
{
    public class TabItemTemplateSelector : DataTemplateSelector
    {
        public DataTemplate TabItemTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate dataTemplate = null;

            // A null item or an item of any other type gives null here and falls through to the
            // base call.
            ContentTabItemViewModel holdingTab = item as ContentTabItemViewModel;

            if (holdingTab!=null)
            {
                dataTemplate = this.TabItemTemplate;
            }

            return dataTemplate ?? base.SelectTemplate(item, container);
        }
    }
}
