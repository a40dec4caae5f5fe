namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditHotelDefectHistoryTabView.xaml
    /// </summary>
    public partial class AddEditHotelDefectHistoryTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditHotelDefectHistoryTabView" /> class.
        /// </summary>
        public AddEditHotelDefectHistoryTabView()
        {
            // Builds the controls declared in the XAML; the named grid columns, toolbar and
            // side-details control are only usable after this call returns.
            this.InitializeComponent();
        }
    }
}
