/*
 * User control shell around its XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CommonVesselMappingDialogView.xaml
    /// </summary>
    public partial class CommonVesselMappingDialogView : UserControl
    {
        public CommonVesselMappingDialogView()
        {
            // Creates the elements declared in XAML and assigns the named-element fields.
            InitializeComponent();
        }
    }
}
