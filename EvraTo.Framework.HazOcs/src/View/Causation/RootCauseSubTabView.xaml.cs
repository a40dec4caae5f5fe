/*
 * Code-behind for a WPF user control that relies on its XAML for every element.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Causation
{
    /// <summary>
    /// Interaction logic for RootCauseSubTabView.xaml
    /// </summary>
    public partial class RootCauseSubTabView : UserControl
    {
        public RootCauseSubTabView()
        {
            // Generated from the XAML, this call instantiates the control's content before
            // anything else touches it.
            InitializeComponent();
        }
    }
}
