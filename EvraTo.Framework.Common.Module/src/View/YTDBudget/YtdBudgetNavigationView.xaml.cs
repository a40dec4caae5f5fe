/*
 * Sets localized headers on the three columns of the year-to-date budget grid after its XAML
 * loads.
 */
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;
using EvraTo.ResourceStrings;

namespace EvraTo.Framework.Common.Module.View.YTDBudget
{
    public partial class YtdBudgetNavigationView : UserControl
    {
        public YtdBudgetNavigationView()
        {
            InitializeComponent();

            this.GridViewDataColumnMonth.Header = LocalStrings.lbl_BUDGET_MONTH;
            this.GridViewDataColumnMonthly.Header = LocalStrings.lbl_BUDGET_MONTHLY_BUDGET_EXCLUDE_R_M;
            // UniqueName gives the column a fixed identifier that does not change when the
            // localized header text changes.
            this.GridViewDataColumnMonthly.UniqueName = "Monthly";
            this.GridViewDataColumnDaily.Header = LocalStrings.lbl_BUDGET_DAILY_BUDGET;
            this.GridViewDataColumnDaily.UniqueName = "Daily";
        }
    }
}
