/*
 * Code-behind for a WPF user control; the constructor does nothing beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for SpecificationTabView.xaml
    /// </summary>
    public partial class SpecificationTabView : UserControl
    {
        public SpecificationTabView()
        {
            InitializeComponent();
        }
    }
}
