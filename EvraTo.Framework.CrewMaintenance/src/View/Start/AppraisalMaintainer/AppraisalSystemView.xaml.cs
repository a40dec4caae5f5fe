/*
 * Code-behind for a WPF user control whose only logic is loading its XAML layout when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    /// <summary>
    /// Interaction logic for AppraisalSystemView.xaml
    /// </summary>
    public partial class AppraisalSystemView : UserControl
    {
        public AppraisalSystemView()
        {
            // Without this call the markup is never loaded and the control shows nothing.
            this.InitializeComponent();
        }
    }
}
