namespace EvraTo.Framework.DefectManager.View.Start.ReportWorkDone
{
    /// <summary>
    /// Interaction logic for DefectPartDetailsView.xaml
    /// </summary>
    public partial class DefectPartDetailsView
    {
        public DefectPartDetailsView()
        {
            // Loads the XAML markup, so named elements and bindings exist only after this call.
            InitializeComponent();
        }
    }
}
