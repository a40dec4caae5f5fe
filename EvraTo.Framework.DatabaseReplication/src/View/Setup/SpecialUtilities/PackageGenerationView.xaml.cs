/*
 * WPF user control; the constructor only loads the layout and bindings written in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DatabaseReplication.View.Setup.SpecialUtilities
{
    public partial class PackageGenerationView : UserControl
    {
        public PackageGenerationView()
        {
            InitializeComponent();
        }
    }
}
