/*
 * Builds the tab's user control, loading its XAML layout and named controls on construction.
 */
namespace EvraTo.Framework.EngineLogBook.View.Start.EngineLogBook {
    
    /// <summary>
    /// TanksTabView
    /// </summary>
    public partial class TanksTabView {
        
        public TanksTabView() {
            // Must run before any named control field is used; later calls return early.
            InitializeComponent();
        }
    }
}
