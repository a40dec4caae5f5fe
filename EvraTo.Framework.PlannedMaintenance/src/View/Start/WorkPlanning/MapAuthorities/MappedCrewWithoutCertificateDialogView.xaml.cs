/*
 * WPF user control code-behind with no logic beyond its constructor.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkPlanning.MapAuthorities
{
    /// <summary>
    /// Interaction logic for MappedCrewWithoutCertificateDialogView.xaml
    /// </summary>
    public partial class MappedCrewWithoutCertificateDialogView : UserControl
	{
		public MappedCrewWithoutCertificateDialogView()
		{
            // Builds the control's element tree from the XAML markup.
            this.InitializeComponent();
        }
    }
}
