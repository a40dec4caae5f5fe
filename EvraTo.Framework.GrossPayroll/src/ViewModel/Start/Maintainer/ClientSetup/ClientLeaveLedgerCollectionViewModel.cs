/*
 * Loads and pages a crew member's personal leave ledger for display, with a radio-style filter
 * over leave types. The constructor starts OnInitialised, which fetches employment details, the
 * leave balance and leave counts in parallel and then selects the All filter. That selection
 * writes the leave type list into the shared request object and refreshes the list, and the base
 * collection then calls GetItems page by page with that request. Every service call brackets
 * itself with AddIsBusy and RemoveIsBusy so the busy state is released even on failure, and treats
 * cancellation as a call that produced nothing.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public class ClientLeaveLedgerCollectionViewModel : BaseScrollCollection<CrewPersonalLeavesDetailsViewModel>
    {
        /// <summary>
        /// Compared with the employment detail's LeaveType to decide whether LeaveStartDate is
        /// exposed.
        /// </summary>
        private const int ServiceLeaveType = 2;
        private string _crewId;
        CrewEmploymentTypeDetail _crewEmploymentType = null;
        /// <summary>
        /// Request reused by every paged fetch; the filter setters change its LeaveTypeList before
        /// refreshing, and GetItems returns an empty result while it is null.
        /// </summary>
        public CrewPersonalLeavesDetailRequest _crewPersonalLeaveDetailRequest = null;
        private CrewPersonalLeaveDetailsCount _leaveDetailsCount;
        private decimal _currentBalanceLeaves;
        private bool _isAllSelected = false;
        private bool _isServiceSelected;
        private bool _isManualSelected;

        public CrewPersonalLeaveDetailsCount LeaveDetailsCount
        {
            get => _leaveDetailsCount;
            set => Set(() => LeaveDetailsCount, ref _leaveDetailsCount, value);
        }
        #region Tabbed
        public decimal CurrentBalanceLeaves
        {
            get => _currentBalanceLeaves;
            set => Set(() => CurrentBalanceLeaves, ref _currentBalanceLeaves, value);
        }
        /// <summary>
        /// Null unless employment details have loaded and their LeaveType equals ServiceLeaveType;
        /// CrewEmploymentDetails raises the change once they load.
        /// </summary>
        public DateTime? LeaveStartDate => _crewEmploymentType?.LeaveType == ServiceLeaveType ? _crewEmploymentType?.LeaveStartDate : null;
        /// <summary>
        /// True only when counts have loaded and TotalLeaveUsed is below zero.
        /// </summary>
        public bool IsAnyLeaveUsed => LeaveDetailsCount != null && LeaveDetailsCount.TotalLeaveUsed < 0;
        #region Leave type filter 

        /// <summary>
        /// IsAllSelected, IsServiceSelected and IsManualSelected act as one radio group: turning
        /// one on clears the other two and reloads with that option's leave type list.
        /// </summary>
        public bool IsAllSelected
        {
            get
            {
                return _isAllSelected;
            }
            set
            {
                bool raisedChanged = Set(() => IsAllSelected, ref _isAllSelected, value);
                // Only a real change to true reloads. Clearing the siblings sets them to false, so
                // their setters never trigger a second reload. While the navigation context is
                // dirty the flag still changes, but neither the siblings nor the list are touched.
                if (raisedChanged && value && !NavigationContext.IsDirty)
                {
                    IsManualSelected = false;
                    IsServiceSelected = false;
                    // A null list puts no leave type restriction on the request.
                    UpdateListBasedOnRadioButtonSelection(null);
                }
            }
        }
        public bool IsServiceSelected
        {
            get { return _isServiceSelected; }
            set
            {
                bool raisedChanged = Set(() => IsServiceSelected, ref _isServiceSelected, value);
                if (raisedChanged && value && !NavigationContext.IsDirty)
                {
                    IsAllSelected = false;
                    IsManualSelected = false;
                    // The Service filter sends a single leave type key.
                    UpdateListBasedOnRadioButtonSelection(new List<string> { EnumsHelper.GetKeyValue(PRLLeaveTypeMaster.Service) });
                }
            }
        }
        public bool IsManualSelected
        {
            get { return _isManualSelected; }
            set
            {
                bool raisedChanged = Set(() => IsManualSelected, ref _isManualSelected, value);
                if (raisedChanged && value && !NavigationContext.IsDirty)
                {
                    IsAllSelected = false;
                    IsServiceSelected = false;

                    // The Manual filter sends these four leave type keys together.
                    UpdateListBasedOnRadioButtonSelection(new List<string> { EnumsHelper.GetKeyValue(PRLLeaveTypeMaster.Mobilization),
                    EnumsHelper.GetKeyValue(PRLLeaveTypeMaster.Deduction),
                    EnumsHelper.GetKeyValue(PRLLeaveTypeMaster.Adjustment),
                    EnumsHelper.GetKeyValue(PRLLeaveTypeMaster.LeaveEncashment)
                    });
                }
            }
        }
        #endregion
        #endregion
        public ClientLeaveLedgerCollectionViewModel(INavigationContext context, string crewId)
        : base(context, false)
        {
            AutoPage = true;
            _crewId = crewId;
            // OnInitialised is not awaited; its final IsAllSelected = true reloads the list using
            // the request created below.
            OnInitialised();
         
            _crewPersonalLeaveDetailRequest = new CrewPersonalLeavesDetailRequest();
            _crewPersonalLeaveDetailRequest.CrewId = _crewId;
        }

        /// <summary>
        /// Fetches one page for the current request and wraps each returned record in a view model.
        /// </summary>
        protected override async Task<ScrollResult<List<CrewPersonalLeavesDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_crewPersonalLeaveDetailRequest != null)
            {
                PagedResponse<List<CrewPersonalLeavesDetails>> response = new PagedResponse<List<CrewPersonalLeavesDetails>>();
                AddIsBusy();
                try
                {
                    // On cancellation, response stays the freshly created instance and falls
                    // through to the result check below.
                    response = await VMService.DataService.CrewingDataserviceAPI.GetCrewPersonalLeavesDetailsPaged(new CorePagedRequest<CrewPersonalLeavesDetailRequest>(request, _crewPersonalLeaveDetailRequest), token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response is not null && response.Result != null && response.Result.Any())
                {

                    var searchResult = response.Result.Select(x => new CrewPersonalLeavesDetailsViewModel(x, NavigationContext,false)).ToList();

                    // An Onboard record with no EndDate is still open, so its days are computed up
                    // to today and it is moved to the front of the page it arrived on.
                    if ((searchResult != null && searchResult.Any(x => x.LeaveTypeId == EnumsHelper.GetKeyValue(PRLLeaveTypeMaster.Onboard) && !x.EndDate.HasValue)))
                    {
                        var onboardRecord = searchResult.FirstOrDefault(x => x.LeaveTypeId == EnumsHelper.GetKeyValue(PRLLeaveTypeMaster.Onboard) && !x.EndDate.HasValue);
                        // The count is inclusive: an effective date ten days before today gives 10
                        // + 1 = 11 days. With a LeaveRatio of 0.5, Days becomes 5.5 and
                        // ServiceDays 11; the cast to int drops any fraction.
                        var days = (decimal)((DateTime.Now.Date - onboardRecord.EffectiveDate.Value.Date).TotalDays) + 1;
                        onboardRecord.Days = days * onboardRecord.LeaveRatio;
                        onboardRecord.ServiceDays = (int)days;
                        // The open record shows the figure loaded by GetCrewBalanceLeaveAsync,
                        // which is zero if that call has not completed.
                        onboardRecord.BalanceDays = CurrentBalanceLeaves;
                        searchResult.Remove(onboardRecord);
                        searchResult.Insert(0, onboardRecord);
                    }
                    return new ScrollResult<List<CrewPersonalLeavesDetailsViewModel>>(searchResult, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }

            // Returned when the request is null, the call was cancelled or no rows came back.
            return ScrollResult<List<CrewPersonalLeavesDetailsViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Being async void, the caller does not wait for the reload, and exceptions from
        /// RefreshAsync do not reach the property setter.
        /// </summary>
        private async void UpdateListBasedOnRadioButtonSelection(List<string> leaveTypeList)
        {
            _crewPersonalLeaveDetailRequest.LeaveTypeList = leaveTypeList;
            await RefreshAsync();
        }

        public async void OnInitialised()
        {
            // One token is shared by the three loads so they are cancelled together.
            var _currentToken = GetCurrentCancellationToken();
            // The three loads run concurrently and each writes different state. The filter is
            // selected only after all of them finish, so the first page fetched already sees the
            // loaded balance.
            await Task.WhenAll(
                CrewEmploymentDetails(_currentToken),                
                    GetCrewBalanceLeaveAsync(_currentToken),
                GetCrewPersonalLeavesDetailCount(_currentToken)
                );

            IsAllSelected = true;
        }

        /// <summary>
        /// Loads employment details for this crew id; only the first entry returned is kept, and an
        /// empty or cancelled result leaves the previous value.
        /// </summary>
        private async Task CrewEmploymentDetails(CancellationToken token)
        {
            List<CrewEmploymentTypeDetail> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.GetCrewEmploymentTypeDetail(new CrewEmploymentTypeDetailRequest() { CrewIds = new List<string> { _crewId } }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.Any())
            {
                _crewEmploymentType = response.FirstOrDefault();
                RaisePropertyChanged(() => LeaveStartDate);
            }

        }

        /// <summary>
        /// Skipped for a blank crew id, which leaves LeaveDetailsCount null and IsAnyLeaveUsed
        /// false.
        /// </summary>
        private async Task GetCrewPersonalLeavesDetailCount(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_crewId))
            {
                AddIsBusy();
                try
                {
                    LeaveDetailsCount = await VMService.DataService.CrewingDataserviceAPI.GetCrewPersonalLeavesDetailCount(_crewId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // Raised by hand because IsAnyLeaveUsed is computed from LeaveDetailsCount and has
                // no setter of its own.
                RaisePropertyChanged(() => IsAnyLeaveUsed);
            }
        }
        /// <summary>
        /// get balance leave
        /// </summary>
        private async Task GetCrewBalanceLeaveAsync(CancellationToken token)
        {
            // A blank crew id leaves CurrentBalanceLeaves at zero.
            if (!string.IsNullOrWhiteSpace(_crewId))
            {
                AddIsBusy();
                try
                {
                    CurrentBalanceLeaves = await VMService.DataService.CrewingDataserviceAPI.GetCrewBalanceLeave(_crewId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
            }            
        }
        /// <summary>
        /// Drops the loaded employment detail and counts before base cleanup; writing the backing
        /// fields directly raises no property change.
        /// </summary>
        public override void Cleanup()
        {
            if (_crewEmploymentType != null)
            {
                _crewEmploymentType = null;
            }
            if (_leaveDetailsCount != null)
            {
                _leaveDetailsCount = null;
            }
            base.Cleanup();
        }
    }
}
