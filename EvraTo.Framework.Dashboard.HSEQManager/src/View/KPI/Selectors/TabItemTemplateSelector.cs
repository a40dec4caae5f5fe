namespace EvraTo.Framework.Dashboard.HSEQManager.View.KPI.Selectors
{
    using System.Windows;
    using System.Windows.Controls;

    using EvraTo.Framework.Dashboard.HSEQManager.ViewModel.KPI;

    /// <summary>
    /// The tab item template selector.
    /// </summary>
    public class TabItemTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Gets or sets the tab item template.
        /// </summary>
        public DataTemplate TabItemTemplate { get; set; }

        /// <summary>
        ///     The select.
        /// </summary>
        /// <param name="item">
        ///     The item.
        /// </param>
        /// <param name="container">
        ///     The container.
        /// </param>
        /// <returns>
        ///     The <see cref="DataTemplate">Data template</see>.
        /// </returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DataTemplate template = null;
            // Only ContentTabItemViewModel items get TabItemTemplate. Other items, or an unset
            // TabItemTemplate, fall back to the base selector, which returns null so WPF applies
            // its default template.
            if (item is ContentTabItemViewModel)
            {
                template = this.TabItemTemplate;
            }

            return template ?? base.SelectTemplate(item, container);
        }

        /// <summary>
        /// Gets or sets the calendar tab item template.
        /// </summary>
        /// <value>The calendar tab item template.</value>
        public DataTemplate CalendarTabItemTemplate { get; set; }
    }
}
