namespace EvraTo.Framework.Common.Module.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OilGradeTypeListingNavigationView.xaml
    /// </summary>
    public partial class OilGradeTypeListingNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OilGradeTypeListingNavigationView"/> class.
        /// </summary>
        public OilGradeTypeListingNavigationView()
        {
            // Loads the XAML markup; named elements are null until this call returns, so any setup
            // of them must follow it.
            this.InitializeComponent();
        }
    }
}
