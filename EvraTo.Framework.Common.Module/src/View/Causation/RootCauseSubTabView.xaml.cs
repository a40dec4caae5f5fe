/*
 * Code-behind for a WPF sub-tab user control that holds no logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Common.Module.View.Causation
{
    /// <summary>
    /// Interaction logic for RootCauseSubTabView.xaml
    /// </summary>
    public partial class RootCauseSubTabView : UserControl
    {
        public RootCauseSubTabView()
        {
            // Loads and attaches the XAML element tree to this control instance.
            this.InitializeComponent();
        }
    }
}
