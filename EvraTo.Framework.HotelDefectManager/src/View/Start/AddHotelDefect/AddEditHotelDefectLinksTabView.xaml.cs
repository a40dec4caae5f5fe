namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddEditHotelDefectLinksTabView.xaml
    /// </summary>
    public partial class AddEditHotelDefectLinksTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddEditHotelDefectLinksTabView" /> class.
        /// </summary>
        public AddEditHotelDefectLinksTabView()
        {
            // Loads the XAML, creating the crew lineup expander and its list; the list stays empty
            // until something fills it from outside.
            this.InitializeComponent();
        }
    }
}
