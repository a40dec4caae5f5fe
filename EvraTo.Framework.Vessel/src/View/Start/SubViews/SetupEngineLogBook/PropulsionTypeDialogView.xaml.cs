/*
 * WPF user control code-behind; the constructor's sole work is loading the markup defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.SetupEngineLogBook
{
    /// <summary>
    /// Interaction logic for PropulsionTypeDialogView.xaml
    /// </summary>
    public partial class PropulsionTypeDialogView : UserControl
    {
        public PropulsionTypeDialogView()
        {
            // Builds the element tree from the paired XAML before the control is shown.
            InitializeComponent();
        }
    }
}
