/*
 * WPF user control that, when constructed, loads the layout declared in its paired XAML file.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for DuplicateSpareView.xaml
    /// </summary>
    public partial class DuplicateSpareView : UserControl
    {
        public DuplicateSpareView()
        {
            // Any code that touches named elements must come after this call.
            InitializeComponent();
        }
    }
}
