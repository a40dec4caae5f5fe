/*
 * Code-behind for a WPF user control whose content is declared in paired XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.SubViews
{
    /// <summary>
    /// Interaction logic for FindingsDetailView.xaml
    /// </summary>
    public partial class FindingsDetailView : UserControl
    {
        public FindingsDetailView()
        {
            // Builds the XAML-declared elements before the control is shown or bound.
            this.InitializeComponent();
        }
    }
}
