namespace EvraTo.Framework.DefectManager.View.Start.DataTemplates
{
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Navigation;
    using Telerik.Windows;
    using Telerik.Windows.Controls;
    using EvraTo.Framework.Resource.Helpers;

    /// <summary>
    /// Interaction logic for StartDataTemplates.xaml
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        #region Methods
        /// <summary>
        /// Hyperlinks the on request navigate.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Navigation.RequestNavigateEventArgs"/> instance containing the event data.</param>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // The cast assumes the handler is attached only to Hyperlink elements; any other
            // sender throws InvalidCastException.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        /// <summary>
        /// Handles the LoadOnDemand event of the TreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">
        /// The <see cref="Telerik.Windows.RadRoutedEventArgs"/> instance containing the event data.
        /// </param>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The "as" cast yields null when the event comes from anything other than a
            // RadTreeViewItem, and the next line then throws NullReferenceException.
            var item = eventArgs.OriginalSource as RadTreeViewItem;
            // Selecting the item whose children are being requested lets bindings on the selected
            // item react to that node while its children load.
            item.IsSelected = true;
        } 
        #endregion
    }
}
