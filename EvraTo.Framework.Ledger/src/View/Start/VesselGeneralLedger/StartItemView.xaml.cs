/*
 * Code-behind whose constructor only loads the view's declared markup.
 */
namespace EvraTo.Framework.Ledger.View.Start.VesselGeneralLedger
{
    /// <summary>
    /// Interaction logic for StartItemView.xaml
    /// </summary>
    public partial class StartItemView
    {
        #region Constructors and Destructors

        public StartItemView()
        {
            // Without this call the view renders empty.
            this.InitializeComponent();
        }

        #endregion
    }
}
