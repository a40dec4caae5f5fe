namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddJobs
{
    using System.Windows.Controls;

    using Telerik.Windows;
    using Telerik.Windows.Controls;

    /// <summary>
    /// Interaction logic for SystemAreaTreeView.xaml
    /// </summary>
    public partial class SystemAreaTreeView : UserControl
    {
        #region Constructors and Destructor

        /// <summary>
        /// The tree view's LoadOnDemand event is wired to the handler below in the XAML.
        /// </summary>
        public SystemAreaTreeView()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Selects the node whose children are being loaded on demand, so the node the user opened
        /// becomes the current selection.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, RadRoutedEventArgs eventArgs)
        {
            // The OriginalSource is the RadTreeViewItem being loaded on demand; select it.
            RadTreeViewItem item = eventArgs.OriginalSource as RadTreeViewItem;
            item.IsSelected = true;
        }

        #endregion
    }
}
