/*
 * Code-behind for a WPF user control; its constructor does nothing beyond loading the layout
 * declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.ChangeResponsibility
{
    public partial class ChangeResponsibilityView : System.Windows.Controls.UserControl
    {
        public ChangeResponsibilityView()
        {
            InitializeComponent();
        }
    }
}
