/*
 * WPF user control code-behind that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MapAuthorities
{
    /// <summary>
    /// Interaction logic for MapCrewWithoutCertificateDialogView.xaml
    /// </summary>
    public partial class MapCrewWithoutCertificateDialogView : UserControl
	{
		public MapCrewWithoutCertificateDialogView()
		{
            // Without this call the XAML content never loads and the control stays empty.
            this.InitializeComponent();
        }
    }
}
