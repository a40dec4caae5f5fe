/*
 * Sets up a WPF user control defined by its XAML; this part contains only the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace EvraTo.Framework.CrewMaintenance.View.Start.ExpensesModule.SubViews
{
    /// <summary>
    /// Interaction logic for LineDetailsLogsDialogView.xaml
    /// </summary>
    public partial class LineDetailsLogsDialogView : UserControl
    {
        public LineDetailsLogsDialogView()
        {
            // Loads the XAML markup and constructs its elements so they can render and bind.
            this.InitializeComponent();
        }
    }
}
