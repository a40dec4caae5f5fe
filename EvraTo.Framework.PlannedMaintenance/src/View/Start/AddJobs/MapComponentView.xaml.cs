/*
 * Code-behind for a Telerik tree view control: it selects each node as that node loads its
 * children on demand, and uses a one-shot flag to expand only the first node the tree prepares.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    using System.Windows.Controls;

    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for MapComponentView.xaml
    /// </summary>
    public partial class MapComponentView : UserControl
    {
        #region Fields

        /// <summary>
        /// Starts true and is cleared after the first prepared item is expanded; nothing sets it
        /// back, so auto-expansion happens once per control instance.
        /// </summary>
        private bool _isInitialized = true;
        #endregion

        #region Constructors and Destructor

        public MapComponentView()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Methods

        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The OriginalSource is the RadTreeViewItem being loaded on demand; select it.
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            item.IsSelected = true;
        }

        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs eventArgs)
        {
            if (this._isInitialized)
            {
                eventArgs.PreparedItem.IsExpanded = true;

                this._isInitialized = false;
            }
        }

        #endregion
    }
}
