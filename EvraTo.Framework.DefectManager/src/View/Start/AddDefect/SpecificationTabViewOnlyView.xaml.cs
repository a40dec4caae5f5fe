/*
 * Code-behind for a read-only WPF user control whose constructor just loads the content its XAML
 * declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.DefectManager.View.Start.AddDefect
{
    /// <summary>
    /// Interaction logic for SpecificationTabViewOnlyView.xaml
    /// </summary>
    public partial class SpecificationTabViewOnlyView : UserControl
    {
        public SpecificationTabViewOnlyView()
        {
            InitializeComponent();
        }
    }
}
