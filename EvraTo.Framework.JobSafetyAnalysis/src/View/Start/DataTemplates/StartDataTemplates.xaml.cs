using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.DataTemplates
{
    /// <summary>
    ///     A class for data templates for JSA start module
    /// </summary>
    public partial class StartDataTemplates : ResourceDictionary
    {
        #region Methods

        /// <summary>
        /// Selects a tree item when it asks to load its children, so the load also moves the
        /// selection to it.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The as cast gives null when the source is not a RadTreeViewItem, and the next line
            // then throws.
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            item.IsSelected = true;
        }

        #endregion
    }
}
