using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditJobs
{
    /// <summary>
    /// Dialog that picks a system area from the component category tree.
    /// </summary>
    public partial class HdmSystemAreaTreeDialogView : UserControl
    {
        /// <summary>
        /// Holds only the generated initialisation. The screen's behaviour lives in its view model.
        /// </summary>
        public HdmSystemAreaTreeDialogView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Selects the node being expanded, so the chosen system area matches the node the user
        /// opened.
        /// </summary>
        private void TreeView_LoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs eventArgs)
        {
            var item = eventArgs.OriginalSource as RadTreeViewItem;
            if (item != null)
            {
                item.IsSelected = true;
            }
        }
    }
}
