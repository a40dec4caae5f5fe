namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for FindSpareDetailsView.xaml
    /// </summary>
    public partial class FindSpareDetailsView
    {
        /// <summary>
        /// Read-only summary of one spare: details, stock levels, locations and mapped components.
        /// </summary>
        public FindSpareDetailsView()
        {
            InitializeComponent();
        }
    }
}
