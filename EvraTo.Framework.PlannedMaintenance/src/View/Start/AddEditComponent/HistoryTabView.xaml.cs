/*
 * Code-behind for a XAML tab view with no logic of its own beyond loading its markup through
 * InitializeComponent.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    public partial class HistoryTabView
    {
        #region 'Data'
        #endregion 'Data'

        public HistoryTabView()
        {
            InitializeComponent();
        }
    }
}
