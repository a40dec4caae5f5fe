namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditHotelDefectMapSparesNavigationView.xaml
    /// </summary>
    public partial class AddEditHotelDefectMapSparesNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditHotelDefectMapSparesNavigationView" /> class.
        /// </summary>
        public AddEditHotelDefectMapSparesNavigationView()
        {
            // Creates the part search fields, the results grid and the Select and Cancel buttons;
            // none of them has a handler wired in this file.
            InitializeComponent();
        }
    }
}
