/*
 * WPF UserControl code-behind with no logic beyond InitializeComponent loading its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.VesselProfile
{
    public partial class VesselProfileListView : UserControl
    {
        public VesselProfileListView()
        {
            InitializeComponent();
        }
    }
}
