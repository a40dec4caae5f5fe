/*
 * WPF user control code-behind; constructing it builds the visual tree described by its XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.Common.Module.View.EntityPOReports
{
    /// <summary>
    /// Interaction logic for EntityOutstandingOrderByAccountReportView.xaml
    /// </summary>
    public partial class EntityOutstandingOrderByAccountReportView : UserControl
    {
        public EntityOutstandingOrderByAccountReportView()
        {
            // Loads the XAML and wires its named elements, so it must run before any of them are
            // touched.
            InitializeComponent();
        }

    }

}
