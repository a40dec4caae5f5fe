namespace EvraTo.Framework.HotelDefectManager.View.Start.ManageHierarchy
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HdmManageHierarchyStartView.xaml
    /// </summary>
    public partial class HdmManageHierarchyStartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HdmManageHierarchyStartView"/> class.
        /// </summary>
        public HdmManageHierarchyStartView()
        {
            // Builds the ribbon, the header, the hierarchy tree list and its buttons. Named
            // elements stay null until this call completes.
            InitializeComponent();
        }
    }
}
