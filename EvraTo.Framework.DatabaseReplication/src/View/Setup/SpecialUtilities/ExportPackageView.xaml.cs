/*
 * Code-behind for a WPF user control that only builds its XAML-declared layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities
{
    public partial class ExportPackageView : UserControl
    {
        public ExportPackageView()
        {
            InitializeComponent();
        }
    }
}
