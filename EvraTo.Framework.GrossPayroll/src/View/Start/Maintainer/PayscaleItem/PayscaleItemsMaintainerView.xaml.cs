/*
 * WPF user control whose constructor does no more than load its XAML definition.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.GrossPayroll.View.Start.Maintainer.PayscaleItem
{
    /// <summary>
    /// Interaction logic for PayscaleItemsMaintainerView.xaml
    /// </summary>
    public partial class PayscaleItemsMaintainerView : UserControl
    {
        public PayscaleItemsMaintainerView()
        {
            // Named elements declared in the XAML are null until this call builds them, so any
            // setup has to come after it.
            InitializeComponent();
        }
    }
}
