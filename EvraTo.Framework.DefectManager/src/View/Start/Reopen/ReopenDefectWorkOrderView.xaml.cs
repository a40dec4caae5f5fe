namespace EvraTo.Framework.DefectManager.View.Start.Reopen
{
    /// <summary>
    /// Interaction logic for ReopenDefectWorkOrderView.xaml
    /// </summary>
    public partial class ReopenDefectWorkOrderView
    {
        public ReopenDefectWorkOrderView()
        {
            // Builds the controls declared in the XAML; the named fields stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
