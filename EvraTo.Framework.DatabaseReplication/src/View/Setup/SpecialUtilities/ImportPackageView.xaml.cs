/*
 * WPF user control whose code-behind does no work past building its XAML tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities
{
    public partial class ImportPackageView : UserControl
    {
        public ImportPackageView()
        {
            InitializeComponent();
        }
    }
}
