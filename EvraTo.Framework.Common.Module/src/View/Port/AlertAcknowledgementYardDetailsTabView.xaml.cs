/*
 * WPF user control with no behaviour in code; the constructor only builds the element tree
 * declared in its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Port
{
    /// <summary>
    /// Interaction logic for AlertAcknowledgementYardDetailsTabView.xaml
    /// </summary>
    public partial class AlertAcknowledgementYardDetailsTabView : UserControl
    {
        public AlertAcknowledgementYardDetailsTabView()
        {
            InitializeComponent();
        }
    }
}
