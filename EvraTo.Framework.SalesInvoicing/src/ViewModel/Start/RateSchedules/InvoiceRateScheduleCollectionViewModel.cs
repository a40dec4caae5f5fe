/*
 * Loads one company's rate schedules into a side list, wraps each returned record in a row view
 * model and decides which row is selected. The constructor fixes the company, the attribute value
 * and the all-schedules flag used in every request, and no request is made while the attribute
 * value is zero. GetItems picks the selection in order: a schedule name queued by RefreshList,
 * then the current selection, then the first row. Every selection change runs the owner's callback
 * before the base handling, and Cleanup drops that callback and the attribute list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.RateSchedules
{
    public class InvoiceRateScheduleCollectionViewModel : SideListViewModel<InvoiceRateScheduleMainWrapperViewModel>
    {
        private readonly string _companyId;
        private int _attributeManager;
        private System.Action _selectedRate;
        private bool _getAllRateSchedules;
        /// <summary>
        /// Holds a schedule name queued by RefreshList; GetItems uses it on the next load that
        /// returns rows and then resets it to empty.
        /// </summary>
        private string _scheduleNameForSelection;

        /// <summary>
        /// Attribute value sent with every rate-schedule request; while it is zero, GetItems
        /// returns an empty result without calling the service.
        /// </summary>
        public int SetAttributeManager
        {
            get => _attributeManager;
            set => Set(() => SetAttributeManager, ref _attributeManager, value);
        }

        /// <summary>
        /// The setter stores the flag without raising a change notification; the value only matters
        /// when the next request is built.
        /// </summary>
        public bool GetAllRateSchedules
        {
            get => _getAllRateSchedules;
            set => _getAllRateSchedules = value;
        }

        private List<TableAttribute> _listOfAttribute = null;

        public InvoiceRateScheduleCollectionViewModel(): base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), string.Empty)
        {
            
        }

        public InvoiceRateScheduleCollectionViewModel(INavigationContext context, string companyId, AttributeManager<InvScheduleOfRateAttribute> attributeManager, List<TableAttribute> listOfAttribute, System.Action selectedItem, bool getAllRateSchedules) : base(context, string.Empty)

        {
            _selectedRate = selectedItem;
            _listOfAttribute = listOfAttribute;
            // Only the manager's current attribute value is kept, cast to int; the manager itself
            // is not stored.
            _attributeManager = (int)attributeManager.CurrentAttributeValue;
            _companyId = companyId;
            _getAllRateSchedules = getAllRateSchedules;
        }

        protected override async Task<ScrollResult<List<InvoiceRateScheduleMainWrapperViewModel>>> GetItems(PagedRequest request, object parameter, System.Threading.CancellationToken token)
        {
            List<Contracts.DtoClasses.InvoiceRateScheduleMain> result = null;
            if (SetAttributeManager != 0)
            {
                AddIsBusy();

                try
                {
                    // A cancelled request leaves result null, which falls through to the empty
                    // result at the end.
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetRateSchedules(new GetRateSchedulesRequest() { CompanyId =_companyId, Attribute = SetAttributeManager, GetAllRateSchedules = _getAllRateSchedules }, token);
                }
                catch (System.OperationCanceledException)
                {
                }

                RemoveIsBusy();

                if (result != null && result.Any())
                {
                    var rateScheduleList = result.Select(x => new InvoiceRateScheduleMainWrapperViewModel(x, NavigationContext, _listOfAttribute)).ToList();

                    // The queued name is cleared whether or not it matched; if nothing matched,
                    // SelectedItem becomes null and the first row is chosen below.
                    if (!string.IsNullOrWhiteSpace(_scheduleNameForSelection))
                    {
                        SelectedItem = rateScheduleList.Where(x => x.ScheduleName == _scheduleNameForSelection).FirstOrDefault();
                        _scheduleNameForSelection = string.Empty;
                        _previousSelectedItem = null;
                    }

                    if (SelectedItem == null)
                    {
                        SelectedItem = rateScheduleList.FirstOrDefault();
                    }

                    // The full list is returned as a single page: for 12 schedules the row list
                    // and both counts are 12, with 1 in the first and last positions.
                    return new ScrollResult<List<InvoiceRateScheduleMainWrapperViewModel>>(rateScheduleList, 1, result.Count, result.Count, 1);
                }
            }

            return ScrollResult<List<InvoiceRateScheduleMainWrapperViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (_selectedRate != null)
            {
                _selectedRate();
            }
            base.OnSelectedItemChanged();
        }

        protected override InvoiceRateScheduleMainWrapperViewModel GetMatchingRecordForPreviousSelection()
        {
            // Rows are matched by IsrId because a reload creates new wrapper objects, so the
            // earlier selected object is never in the new list.
            return Items.Where(x => x.IsrId == PreviousSelectedItem.IsrId).FirstOrDefault();
        }
        protected override void EntityCreated(InvoiceRateScheduleMainWrapperViewModel item)
        {
            // The new schedule's name is queued before the reload, so GetItems selects the created
            // entry in the refreshed list.
            RefreshList(item.ScheduleName);
            base.EntityCreated(item);
        }
        public void RefreshList(string searchText)
        {
            _scheduleNameForSelection = searchText;
            Refresh();
        }

        public override void Cleanup()
        {
            // With the callback cleared, later calls to OnSelectedItemChanged no longer reach the
            // owner.
            _selectedRate = null;
            if (_listOfAttribute != null) { _listOfAttribute.Clear(); _listOfAttribute = null; }
            base.Cleanup();
        }
    }
}
