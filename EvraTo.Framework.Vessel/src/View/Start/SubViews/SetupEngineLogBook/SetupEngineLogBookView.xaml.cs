using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.SetupEngineLogBook
{
    /// <summary>
    /// Hosts the engine logbook setup wizard.
    /// </summary>
    public partial class SetupEngineLogBookView : UserControl
    {
        public SetupEngineLogBookView()
        {
            InitializeComponent();
        }
    }
}
