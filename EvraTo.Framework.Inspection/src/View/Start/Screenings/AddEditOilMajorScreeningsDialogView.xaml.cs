/*
 * Code-behind for a WPF user control whose layout is defined in its paired XAML markup.
 */
using System.Windows.Controls;
using System.Windows;

namespace EvraTo.Framework.Inspection.View.Start.Screenings
{
    /// <summary>
    /// Interaction logic for AddEditOilMajorScreeningsDialogView.xaml
    /// </summary>
    public partial class AddEditOilMajorScreeningsDialogView : UserControl
    {
        public AddEditOilMajorScreeningsDialogView()
        {
            // InitializeComponent loads the compiled XAML, and without it the control would render
            // empty.
            InitializeComponent();
        }
    }
}
