/*
 * Defines the "Configure Rate Schedule" start page as a list-detail view with a matching title,
 * tooltip and icon key. The side list shows the accounting companies, and the detail pane is a
 * RateScheduleStartItemViewModel that records the selected company from an
 * AccountingCompanyPreviewWrapperViewModel passed to its Refresh.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Menu;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common;
using CefSharp;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    public class RateScheduleStartViewModel : ListDetailViewModel<AccountingCompanyPreviewWrapperViewModel>
    {
        public RateScheduleStartViewModel() : 
            base("Configure Rate Schedule", "Configure Rate Schedule", new ResourceIcon("ConfigureRateScheduleGeometry")) { }

        /// <summary>
        /// Each call builds a new detail that shares this page's navigation context and subscribes
        /// to export notifications until it is cleaned up.
        /// </summary>
        protected override INavigationChild CreateDetail()
        {
            return new RateScheduleStartItemViewModel(this.NavigationContext);
        }

        protected override INavigationChildCollection CreateSideList()
        {
            // The side list is given the same title text and icon key as the page itself.
            return new EntityAccountingCompanyStartItemsViewModel(this.NavigationContext, "Configure Rate Schedule", "ConfigureRateScheduleGeometry");
        }
    }
}
