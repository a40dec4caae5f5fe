namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{    
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for MapClientNavigationView.xaml
    /// </summary>
    public partial class MapClientNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MapClientNavigationView" /> class.
        /// </summary>
        public MapClientNavigationView()
        {
            // The XAML tree is built here; code that reads named controls or the DataContext
            // belongs after this call, never before it.
            this.InitializeComponent();
        }
    }
}
