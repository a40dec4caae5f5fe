namespace EvraTo.Framework.HotelDefectManager.View.Start.AddHotelDefect
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for HotelDefectLogTabView.xaml
    /// </summary>
    public partial class HotelDefectLogTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HotelDefectLogTabView" /> class.
        /// </summary>
        public HotelDefectLogTabView()
        {
            // Builds the audit log grid from XAML; its columns are named but declare no bindings,
            // so their values come from elsewhere.
            this.InitializeComponent();
        }
    }
}
