/*
 * Code-behind for the package splitter user control; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.GeneralMaintenance.View.VesselVersionMaintainer.DMPackageSplitter
{
    public partial class PackageSplitterView : UserControl
    {
        public PackageSplitterView()
        {
            InitializeComponent();
        }
    }
}
