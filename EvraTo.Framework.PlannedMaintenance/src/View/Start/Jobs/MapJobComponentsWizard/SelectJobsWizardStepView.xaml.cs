/*
 * Backs a wizard step's user control, which adds no behavior beyond loading its XAML.
 */
using System.Windows.Controls;
using Telerik.Windows;


namespace EvraTo.Framework.PlannedMaintenance.View.Start.Jobs.MapJobComponentsWizard
{
    /// <summary>
    /// Interaction logic for SelectJobsWizardStepView.xaml
    /// </summary>
    public partial class SelectJobsWizardStepView : UserControl
    {


        public SelectJobsWizardStepView()
        {
            // Must run first, since named XAML elements are null until it completes.
            InitializeComponent();
						
        }

       
    }

    
}
