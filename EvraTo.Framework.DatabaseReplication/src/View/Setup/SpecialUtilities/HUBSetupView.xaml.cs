/*
 * WPF user control that only loads its XAML-declared content when it is created.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities
{
    public partial class HUBSetupView : UserControl
    {
        public HUBSetupView()
        {
            InitializeComponent();
        }
    }
}
