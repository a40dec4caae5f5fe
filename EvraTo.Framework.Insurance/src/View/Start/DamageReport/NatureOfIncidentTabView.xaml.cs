/*
 * WPF user control; its constructor loads the XAML-declared visual tree.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Insurance.View.Start.DamageReport
{
    /// <summary>
    /// Interaction logic for NatureOfIncidentTabView.xaml
    /// </summary>
    public partial class NatureOfIncidentTabView : UserControl
    {
        public NatureOfIncidentTabView()
        {
            // Until this runs the control has no content.
            InitializeComponent();
        }
    }
}
