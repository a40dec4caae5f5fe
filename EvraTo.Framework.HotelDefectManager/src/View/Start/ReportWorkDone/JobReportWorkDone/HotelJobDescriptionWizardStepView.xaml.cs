/*
 * Code-behind for a WPF user control whose only work is loading its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Framework.Resource.Controls;


namespace EvraTo.Framework.HotelDefectManager.View.Start.ReportWorkDone.JobReportWorkDone
{
    /// <summary>
    /// Interaction logic for HotelJobDescriptionWizardStepView.xaml
    /// </summary>
    public partial class HotelJobDescriptionWizardStepView : UserControl
    {
        public HotelJobDescriptionWizardStepView()
        {
            // Loads the markup, and named elements stay null until this call returns.
            InitializeComponent();
        }
    }
}
