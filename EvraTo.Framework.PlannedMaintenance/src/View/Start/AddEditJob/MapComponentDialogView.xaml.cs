/*
 * Code-behind for a WPF user control that handles two Telerik tree view events. A node that loads
 * its children on demand becomes selected, and a one-shot flag makes sure only the first prepared
 * item is expanded.
 */
using System.Windows.Controls;
using System.Windows;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditJob
{
    /// <summary>
    /// MapComponentDialogView.xaml の相互作用ロジック
    /// </summary>
    public partial class MapComponentDialogView : UserControl
    {
        /// <summary>
        /// Starts true and is cleared by the first ItemPrepared call, so it stays false for the
        /// life of this control.
        /// </summary>
        private bool _isInitialized = true;
        #region Constructors
        /// <summary>
        /// Primary constructor
        /// </summary>
        public MapComponentDialogView()
        {
            InitializeComponent();
        }

        
        #endregion Constructors

        /// <summary>
        /// Raised when a tree node asks for its children; the node is taken from the event's
        /// original source.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            var item = eventArgs.OriginalSource as RadTreeViewItem;
            // Makes the node whose children are being loaded the current selection.
            item.IsSelected = true;
        }

        private void TreeView_ItemPrepared(object sender, RadTreeViewItemPreparedEventArgs eventArgs)
        {
            // Only the first prepared item is expanded; items prepared later keep their default
            // state.
            if (this._isInitialized)
            {
                eventArgs.PreparedItem.IsExpanded = true;
                this._isInitialized = false;
            }
        }
    }
}
