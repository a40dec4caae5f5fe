/*
 * Code-behind for a Telerik grid of failed records. Each time a row loads, it finds the check box
 * in that row's first cell and sets its visibility from the bound record's IsRequestPending value.
 */
using System.Linq;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.DatabaseReplication.Data;
namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.FailedRecord
{
    /// <summary>
    /// Interaction logic for FailedRecordListView.xaml
    /// </summary>
    public partial class FailedRecordListView : UserControl
    {
        public FailedRecordListView()
        {
            InitializeComponent();
        }

        private void GridViewFailedRecordList_RowLoaded(object sender, RowLoadedEventArgs e)
        {
            GridViewRow row;

            // Rows that are not a GridViewRow make the cast yield null and are skipped.
            row = e.Row as GridViewRow;

            if (row != null)
            {
                EvraTo.Framework.DatabaseReplication.Data.FailedRecordDetailsViewModelWrapper dataRow = row.DataContext as EvraTo.Framework.DatabaseReplication.Data.FailedRecordDetailsViewModelWrapper;
                if (dataRow != null)
                {
                    // The check box is looked for only in the first cell. If none is found, the
                    // row is left unchanged.
                    var gridCell = row.Cells[0];
                    CheckBox checkBox = gridCell.ChildrenOfType<CheckBox>().FirstOrDefault();

                    // The check box is collapsed when IsRequestPending is false and visible
                    // otherwise. Setting Visibility in both branches keeps a state set for an
                    // earlier record from carrying over when the same row is loaded again.
                    if (dataRow.IsRequestPending == false && checkBox != null)
                    {
                        checkBox.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else if (checkBox != null)
                    {
                        checkBox.Visibility = System.Windows.Visibility.Visible;
                    }
                }              
            }
        }
       
    }  
}
