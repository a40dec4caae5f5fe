namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditHotelDefectNavigationView.xaml
    /// </summary>
    public partial class AddEditHotelDefectNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditHotelDefectNavigationView" /> class.
        /// </summary>
        public AddEditHotelDefectNavigationView()
        {
            // Builds the tab control, header details and the Save, Cancel and Close buttons; the
            // tabs are added only after construction.
            this.InitializeComponent();
        }
    }
}
