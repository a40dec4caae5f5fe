namespace EvraTo.Framework.EnvironmentalManagement.View.SEEMP
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ReopenRejectNavigationView.xaml
    /// </summary>
    public partial class ReopenRejectNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReopenRejectNavigationView" /> class.
        /// </summary>
        public ReopenRejectNavigationView()
        {
            // Builds the remarks box and the Save and Cancel buttons from XAML; the constructor
            // adds no handlers of its own here.
            this.InitializeComponent();
        }
    }
}
