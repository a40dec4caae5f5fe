using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.AddJob
{
    #region <MapComponentView> CLASS

    /// <summary>
    /// MapComponentView class
    /// </summary>
    public partial class JSAMapComponentView : UserControl
    {
        #region FIELDS

        /// <summary>
        /// Indicates whether the first prepared tree view item still has to be expanded.
        /// </summary>
        private bool _isInitialized = true;

        #endregion FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// Initializes a new instance of the <see cref="JSAMapComponentView"/> class.
        /// </summary>
        public JSAMapComponentView()
        {
            InitializeComponent();
        }

        #endregion CONSTRUCTORS

        #region EVENTS

        /// <summary>
        /// Handles the LoadOnDemand event of the TreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The <see cref="Telerik.Windows.RadRoutedEventArgs" /> instance containing the event data.</param>
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            // The cast yields null if the original source is not a RadTreeViewItem, and the next
            // line would then throw; the handler relies on load-on-demand being raised by tree
            // items.
            var treeViewItem = eventArgs.OriginalSource as Telerik.Windows.Controls.RadTreeViewItem;
            // Selecting the item being loaded lets the selection follow the node the user opened.
            treeViewItem.IsSelected = true;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// TreeView Item Prepared
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="eventArgs">The event data containing the prepared item.</param>
        private void TreeView_ItemPrepared(object sender, Telerik.Windows.Controls.RadTreeViewItemPreparedEventArgs eventArgs)
        {
            // Only the first item prepared after construction is expanded; later items, including
            // those prepared again after scrolling or reloading, keep their own state.
            if (_isInitialized)
            {
                eventArgs.PreparedItem.IsExpanded = true;
                // Cleared at once so the expansion happens a single time per view instance.
                _isInitialized = false;
            }
        }
        #endregion
    }

    #endregion <MapComponentView> CLASS
}
