using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;
namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkOrder.CBMJobs
{
    /// <summary>
    /// Interaction logic for ParamaeterAnalysisWorkOrderDetailsVIew.xaml
    /// </summary>
    public partial class ParamaeterAnalysisWorkOrderDetailsVIew : UserControl
    {
        /// Initializes a new instance of the <see cref="ParamaeterAnalysisWorkOrderDetailsVIew"/> class.
    
        public ParamaeterAnalysisWorkOrderDetailsVIew()
        {
            // This builds the XAML tree, including both HTML data providers bound to their rich
            // text boxes. Named elements stay null until it has run.
            InitializeComponent();           
        }
    }
}
