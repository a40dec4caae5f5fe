/*
 * Code-behind for a list user control whose constructor loads its XAML content, catching and
 * discarding any exception thrown while doing so.
 */
using System;
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.View.DrillsAndCampaign
{
    public partial class HSEQDrillsAndCampaingActivitiesListView : UserControl
    {
        public HSEQDrillsAndCampaingActivitiesListView()
        {
            try
            {
                 InitializeComponent(); 
            }
            catch (Exception)
            {

            }
           
        }       
    }
}
