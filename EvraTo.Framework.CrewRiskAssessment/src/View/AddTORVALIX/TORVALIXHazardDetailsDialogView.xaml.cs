/*
 * Code-behind for a WPF user control that adds no logic beyond loading its XAML.
 */
using System.Windows.Controls;


namespace EvraTo.Framework.CrewRiskAssessment.View.AddTORVALIX
{
    /// <summary>
    /// Interaction logic for TORVALIXHazardDetailsDialogView.xaml
    /// </summary>
    public partial class TORVALIXHazardDetailsDialogView : UserControl
    {
        public TORVALIXHazardDetailsDialogView()
        {
            // Named XAML elements stay null until this call has run.
            InitializeComponent();
        }

    }
}
