/*
 * Code-behind for a WPF user control whose content and behaviour all come from its paired XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace EvraTo.Framework.CrewMaintenance.View.Start.AppraisalMaintainer
{
    /// <summary>
    /// Interaction logic for EditAppraisalScaleNavigationView.xaml
    /// </summary>
    public partial class EditAppraisalScaleNavigationView : UserControl
    {
        public EditAppraisalScaleNavigationView()
        {
            // Builds the elements declared in the XAML, so it must run before any of them are
            // used.
            this.InitializeComponent();
        }
    }
}
