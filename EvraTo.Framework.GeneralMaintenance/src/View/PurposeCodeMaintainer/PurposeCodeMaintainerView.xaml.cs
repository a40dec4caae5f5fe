/*
 * Code-behind for a WPF UserControl holding no logic; InitializeComponent in the constructor loads
 * the element tree from its XAML.
 */
namespace EvraTo.Framework.GeneralMaintenance.View.PurposeCodeMaintainer
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PurposeCodeMaintainerView.xaml
    /// </summary>
    public partial class PurposeCodeMaintainerView : UserControl
    {
        public PurposeCodeMaintainerView()
        {
            this.InitializeComponent();
        }
    }
}
