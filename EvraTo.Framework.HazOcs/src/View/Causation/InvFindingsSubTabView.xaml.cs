/*
 * Code-behind holding no behaviour; the WPF user control's layout and bindings live in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Causation
{
    /// <summary>
    /// Interaction logic for InvFindingsSubTabView.xaml
    /// </summary>
    public partial class InvFindingsSubTabView : UserControl
    {
        public InvFindingsSubTabView()
        {
            // Builds the control's elements from the markup, so it must run first in the
            // constructor.
            InitializeComponent();
        }
    }
}
