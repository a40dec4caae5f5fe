/*
 * Code-behind for a XAML tab view; its constructor only loads the markup-defined controls by
 * calling InitializeComponent.
 */
namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
     public partial class GeneralTabView
    {
        #region 'Data'
        #endregion 'Data'

        public GeneralTabView()
        {
            InitializeComponent();
        }
    }
}
