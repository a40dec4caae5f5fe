namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for OverdueClosureAlertNavigationView.xaml.
    /// </summary>
    public partial class OverdueClosureAlertNavigationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OverdueClosureAlertNavigationView"/> class.
        /// </summary>
        public OverdueClosureAlertNavigationView()
        {
            // Loads the XAML so the five grouped grids and both approval toolbars exist before
            // anything reads their named fields.
            this.InitializeComponent();
        }
    }
}
