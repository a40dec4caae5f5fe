namespace EvraTo.Framework.HotelDefectManager.View.Start.ManageLocation
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HdmAddInventoryLocationView.xaml
    /// </summary>
    public partial class HdmAddInventoryLocationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HdmAddInventoryLocationView"/> class.
        /// </summary>
        public HdmAddInventoryLocationView()
        {
            // Creates the location tree, the mapped-locations grid, the description box and the
            // Save and Cancel buttons. Code that reaches these named elements must run after this
            // call.
            InitializeComponent();
        }
    }
}
