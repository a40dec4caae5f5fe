/*
 * WPF user control code-behind; all visible content is declared in the XAML, which the constructor
 * loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AuditTabView.xaml
    /// </summary>
    public partial class AuditTabView : UserControl
    {
        public AuditTabView()
        {
            InitializeComponent();
        }
    }
}
