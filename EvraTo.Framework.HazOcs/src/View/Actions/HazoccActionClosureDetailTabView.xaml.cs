/*
 * Code-behind for a WPF user control whose only work is loading its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.Actions
{
    /// <summary>
    /// Interaction logic for HazoccActionClosureDetailTabView.xaml
    /// </summary>
    public partial class HazoccActionClosureDetailTabView : UserControl
    {
        public HazoccActionClosureDetailTabView()
        {
            // Creates the XAML-declared elements, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}
