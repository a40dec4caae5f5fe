/*
 * Code-behind for the HSEQ activities list view, whose constructor builds the element tree
 * declared in the matching XAML by calling InitializeComponent.
 */
using System;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.Activities
{
    /// <summary>
    /// Interaction logic for HSEQActivitiesListView.xaml
    /// </summary>
    public partial class HSEQActivitiesListView
    {
        public HSEQActivitiesListView()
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
