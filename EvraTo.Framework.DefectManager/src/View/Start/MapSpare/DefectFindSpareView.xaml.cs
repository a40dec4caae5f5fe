namespace EvraTo.Framework.DefectManager.View.Start.MapSpare
{
    /// <summary>
    /// Interaction logic for DefectFindSpareView.xaml
    /// </summary>
    public partial class DefectFindSpareView
    {
        public DefectFindSpareView()
        {
            // Builds the controls declared in the XAML; the named fields stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
