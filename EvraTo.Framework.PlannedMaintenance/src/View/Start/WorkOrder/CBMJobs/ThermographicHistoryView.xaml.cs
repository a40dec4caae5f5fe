using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Interaction logic for ThermographicHistoryView.xaml
    /// </summary>
    public partial class ThermographicHistoryView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ThermographicHistoryView"/> class.
        /// </summary>
        public ThermographicHistoryView()
        {
            // This loads the XAML tree. Named elements such as the grids and list boxes are
            // assigned only after this call.
            InitializeComponent();
        }
    }
}
