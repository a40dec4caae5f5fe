/*
 * Code-behind for a WPF user control whose visual tree is declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.InspectionComponent
{
    /// <summary>
    /// Interaction logic for ViewSectionDetails.xaml
    /// </summary>
    public partial class ViewSectionDetails : UserControl
    {
        public ViewSectionDetails()
        {
            // Parses that markup and connects it to this instance.
            InitializeComponent();
        }
    }
}
