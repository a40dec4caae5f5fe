/*
 * Code-behind for the activities chart view, whose constructor builds the element tree declared in
 * the matching XAML by calling InitializeComponent.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities
{
    /// <summary>
    /// Interaction logic for ActivitiesChartView.xaml
    /// </summary>
    public partial class ActivitiesChartView
    {
        public ActivitiesChartView()
        {
            try
            {
                this.InitializeComponent();
            }
            catch (Exception ex)
            {
            }
        }
    }
}
