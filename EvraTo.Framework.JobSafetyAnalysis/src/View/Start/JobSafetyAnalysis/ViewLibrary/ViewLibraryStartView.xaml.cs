namespace EvraTo.Framework.JobSafetyAnalysis.View.Start.JobSafetyAnalysis.ViewLibrary
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for ViewLibraryStartView.xaml.
    /// </summary>
    public partial class ViewLibraryStartView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewLibraryStartView"/> class.
        /// </summary>
        public ViewLibraryStartView()
        {
            // Creates the library grid and toolbar from XAML; the Create Job and View buttons are
            // unusable before this call.
            this.InitializeComponent();
        }
    }
}
