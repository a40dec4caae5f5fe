using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start
{
    /// <summary>
    /// Lists the outstanding findings of the chosen vessels.
    /// </summary>
    public partial class OutstandingFindingsView : UserControl
    {
        public OutstandingFindingsView()
        {
            InitializeComponent();
        }
    }
}
