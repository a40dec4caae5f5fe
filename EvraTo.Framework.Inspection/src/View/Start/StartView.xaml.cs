using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start
{
    /// <summary>
    /// The inspection start screen: the inspection list beside the selected inspection.
    /// </summary>
    public partial class StartView : UserControl
    {
        public StartView()
        {
            InitializeComponent();
        }
    }
}
