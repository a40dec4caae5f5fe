/*
 * WPF user control for a general tab whose constructor just loads its XAML layout.
 */
using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for DuplicateSpareGeneralTabView.xaml
    /// </summary>
    public partial class DuplicateSpareGeneralTabView : UserControl
    {
        public DuplicateSpareGeneralTabView()
        {
            // Without this call the control has no content and renders empty.
            InitializeComponent();
        }
    }
}
