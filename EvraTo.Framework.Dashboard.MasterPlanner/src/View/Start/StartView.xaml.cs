namespace EvraTo.Framework.Dashboard.MasterPlanner.View.Start
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView : UserControl
    {
        /// <summary>
        /// Placeholder start screen; the XAML holds only an empty grid.
        /// </summary>
        public StartView()
        {
            InitializeComponent();
        }
    }
}
