/*
 * Code-behind for a WPF user control that keeps no fields, handlers or logic of its own.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for OperationalExpenditureView.xaml
    /// </summary>
    public partial class OperationalExpenditureView : UserControl
    {
        public OperationalExpenditureView()
        {
            InitializeComponent();
        }
    }
}
