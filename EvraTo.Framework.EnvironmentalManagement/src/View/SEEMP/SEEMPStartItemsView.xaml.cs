namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SEEMPStartItemsView.xaml
    /// </summary>
    public partial class SEEMPStartItemsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SEEMPStartItemsView"/> class.
        /// </summary>
        public SEEMPStartItemsView()
        {
            // Loads the side list and its header from XAML; the side list is empty until something
            // fills it.
            this.InitializeComponent();
        }
    }
}
