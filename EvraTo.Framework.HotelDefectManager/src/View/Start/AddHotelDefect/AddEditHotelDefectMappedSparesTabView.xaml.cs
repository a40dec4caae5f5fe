namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditHotelDefectMappedSparesTabView.xaml
    /// </summary>
    public partial class AddEditHotelDefectMappedSparesTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditHotelDefectMappedSparesTabView" /> class.
        /// </summary>
        public AddEditHotelDefectMappedSparesTabView()
        {
            // Creates the mapped spares grid with its context menu and delete button; both of
            // these are empty until configured elsewhere.
            InitializeComponent();
        }
    }
}
