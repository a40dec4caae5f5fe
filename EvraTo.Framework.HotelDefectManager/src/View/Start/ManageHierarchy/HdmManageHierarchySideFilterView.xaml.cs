namespace EvraTo.Framework.HotelDefectManager.View.Start.ManageHierarchy
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HdmManageHierarchySideFilterView.xaml
    /// </summary>
    public partial class HdmManageHierarchySideFilterView : UserControl
    {
        #region Constructor -----------------------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the HdmManageHierarchySideFilterView class.
        /// </summary>
        public HdmManageHierarchySideFilterView()
        {
            // Builds the vessel lookup and the filter tree from XAML. The named columns and the
            // tree exist only after this call, so any setup that touches them belongs after it.
            this.InitializeComponent();
        }
        #endregion
    }
}
