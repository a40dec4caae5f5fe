/*
 * A user control whose only code step is loading its XAML layout at construction.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View
{
    /// <summary>
    /// Interaction logic for CommonAddLocationView.xaml
    /// </summary>
    public partial class CommonAddLocationView : UserControl
    {
        public CommonAddLocationView()
        {
            InitializeComponent();
        }
    }
}
