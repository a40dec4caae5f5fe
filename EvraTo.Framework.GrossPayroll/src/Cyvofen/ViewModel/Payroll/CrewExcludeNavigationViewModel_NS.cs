/*
 * Drives the dialog for permanently excluding crew services from a payroll run. RefreshAsync reads
 * the client, pay period, access flag and pay id from a parameter dictionary and awaits the client
 * header load. It then builds the crew collection and hooks both the command-refresh callback and
 * the row-toggle handler. The Exclude command is enabled only while at least one row is selected.
 * Saving sends the pay id and the PpcId/SetId of each selected row; on success it shows an alert,
 * broadcasts a refresh message and closes. Cleanup unhooks the handler and disposes of the
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    public class CrewExcludeNavigationViewModel_NS : BaseNavigationViewModel
    {
        private bool _hasCrewListAccess;
        public CrewExcludeIncludeCollectionViewModel CrewListExclude
        {
            get { return _crewListExclude; }
            set
            {
                Set(() => CrewListExclude, ref _crewListExclude, value);
            }
        }
        public string PayFrequency
        {
            get { return _payFrequency; }
            set
            {
                Set(() => PayFrequency, ref _payFrequency, value);
            }
        }
        public string ClientName
        {
            get { return _clientName; }
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }
        public string VesselCurrency
        {
            get { return _vesselCurrency; }
            set
            {
                Set(() => VesselCurrency, ref _vesselCurrency, value);
            }
        }
        public bool? IsVesselOnboard
        {
            get { return _isVesselOnboard; }
            set
            {
                Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
            }
        }
        public DateTime PayPeriodStartDate
        {
            get { return _payPeriodStartDate; }
            set
            {
                Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value);
            }
        }
        public DateTime PayPeriodEndDate
        {
            get { return _payPeriodEndDate; }
            set
            {
                Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value);
            }
        }
        public bool IsForDirectEmployment
        {
            get { return _isForDirectEmployment; }
            set
            {
                Set(() => IsForDirectEmployment, ref _isForDirectEmployment, value);
            }
        }
        /// <summary>
        /// Select-all and clear-all only touch rows whose IsPaidUpToDateNull is true, so rows that
        /// already carry a paid-up-to date keep their own selection.
        /// </summary>
        public bool IsAllSelected
        {
            get { return _isAllSelected; }
            set
            {
                if (value)
                {
                    Set(() => IsAllSelected, ref _isAllSelected, value);
                    foreach (var item in CrewListExclude.Where((PayrollCrewIncludeExcludeDetailViewModel x) => x.IsPaidUpToDateNull).ToList())
                    {
                        item.IsSelected = true;
                    }
                    // When any row has a SetPaidUpToDate value, the backing field is reset
                    // directly rather than through Set. The getter then returns false, but no
                    // further change notification is raised after the earlier true.
                    if (CrewListExclude != null && CrewListExclude.Any((PayrollCrewIncludeExcludeDetailViewModel item) => item.SetPaidUpToDate.HasValue))
                    {
                        value = false;
                        _isAllSelected = false;
                    }
                }
                else
                {
                    // Clearing deselects the same subset first and only then stores and notifies
                    // false.
                    foreach (var crewDetail in CrewListExclude.Where((PayrollCrewIncludeExcludeDetailViewModel x) => x.IsPaidUpToDateNull).ToList())
                    {
                        crewDetail.IsSelected = false;
                    }
                    Set(() => IsAllSelected, ref _isAllSelected, value);
                }
            }
        }
        public RelayCommand ExcludeCommand => _excludeCommand ?? (_excludeCommand = new RelayCommand(new Action(Exclude), new Func<bool>(CanExclude)));
        /// <summary>
        /// Taken from the "PayId" entry in RefreshAsync and used both to build the crew collection
        /// and in the save request.
        /// </summary>
        private string _payId { get; set; }
        private CrewExcludeIncludeCollectionViewModel _crewListExclude;
        private string _payFrequency;
        private string _clientName;
        private string _vesselCurrency;
        private bool? _isVesselOnboard;
        private DateTime _payPeriodStartDate;
        private DateTime _payPeriodEndDate;
        private bool _isForDirectEmployment;
        private bool _isAllSelected;
        private RelayCommand _excludeCommand;

        public CrewExcludeNavigationViewModel_NS()
            : base("Exclude Services Permanently From Payroll", "Exclude Services Permanently From Payroll", null)
        {
        }

        /// <summary>
        /// Does nothing unless the parameter is a Dictionary&lt;string, object&gt;. Every key read
        /// with the indexer must be present and hold the cast type, or the read throws.
        /// "IsForDirectEmployment" is optional and defaults to false.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var dictObj = parameter as Dictionary<string, object>;
                if (dictObj != null && dictObj != null)
                {
                    var clientId = dictObj["ClientId"] as string;
                    PayPeriodStartDate = (DateTime)dictObj["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)dictObj["PayRollPeriodEndDate"];
                    var status = (bool)dictObj["Status"];
                    _hasCrewListAccess = (bool)dictObj["HasCrewListAccess"];
                    _payId = dictObj["PayId"] as string;
                    IsForDirectEmployment = dictObj.ContainsKey("IsForDirectEmployment") ? (bool)dictObj["IsForDirectEmployment"] : false;
                    // The header is awaited before the collection is created, so header properties
                    // are filled before the crew list starts refreshing.
                    await GetHeaderDetails(clientId);
                    // RaiseCommandChanges is passed in so the collection can make the Exclude
                    // command re-check CanExclude.
                    CrewListExclude = new CrewExcludeIncludeCollectionViewModel(base.NavigationContext, _payId, PayPeriodStartDate, _hasCrewListAccess, RaiseCommandChanges);
                    var crewListExclude = CrewListExclude;
                    // Delegate.Combine appends OnSelectedItemChanged to any existing handler, the
                    // same as +=; Cleanup removes it again.
                    crewListExclude.OnSelectedItemsChanged = (Action)Delegate.Combine(crewListExclude.OnSelectedItemsChanged, new Action(OnSelectedItemChanged));
                    CrewListExclude.Refresh();
                }
            }
        }
        /// <summary>
        /// The command is created lazily, so before its first access there is nothing to re-query.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_excludeCommand != null)
            {
                _excludeCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        /// <summary>
        /// A blank or whitespace client id skips the call and leaves the header properties
        /// unchanged. A cancelled call is swallowed, leaving clientEntity null, so the method
        /// returns after clearing the busy state. A null IsVesselOnboard from the service becomes
        /// false.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;
                var request = new PayrollClientHeaderRequest() { ClientId = clientId };
                AddIsBusy();
                try
                {
                    clientEntity = await base.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();
                if (clientEntity == null)
                {
                    return;
                }
                PayFrequency = clientEntity.FrequencyDescription;
                ClientName = clientEntity.ClientName;
                VesselCurrency = clientEntity.VesselCurrencyId;
                IsVesselOnboard = new bool?(clientEntity.IsVesselOnboard.GetValueOrDefault());
            }
        }
        /// <summary>
        /// Returns false for a null or empty list; otherwise returns true as soon as any row is
        /// selected.
        /// </summary>
        private bool CanExclude()
        {
            if (CrewListExclude != null && CrewListExclude.Count > 0)
            {
                return CrewListExclude.Any(x => x.IsSelected);
            }
            return false;
        }
        /// <summary>
        /// Starts the save and returns without awaiting it, so the command finishes before the
        /// service call does.
        /// </summary>
        private void Exclude()
        {
            var saveOperationTask = SavePRLPermanentExcludeCrewList();
        }
        /// <summary>
        /// The request takes the rows selected at the moment of the call. If the call is cancelled
        /// or returns a failed result, no alert is shown and the dialog stays open. On success,
        /// true is sent under the "RefreshPayrollCrewListToken" token so listening lists can
        /// reload, and then the dialog closes.
        /// </summary>
        private async Task SavePRLPermanentExcludeCrewList()
        {
            UpdateResponse<bool> response = null;
            var request = new SavePRLPermanentExcludeCrewListRequest()
            {
                PayId = _payId,
                IncludeExcludeCrewList = CrewListExclude.Where(x => x.IsSelected).Select(x => new PayrollCrewIncludeExcludeDetail() { PpcId = x.PpcId, SetId = x.SetId }).ToList()
            };
            AddIsBusy();
            try
            {
                response = await base.VMService.DataService.GrossPayrollServiceCoreAPI.SavePRLPermanentExcludeCrewList(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
            if (response != null && response.OperationSuccess)
            {
                base.VMService.DialogService.AlertOnUI(MessageType.Success, "Service(s) excluded from payroll permanently.");
                Messenger.Default.Send(true, "RefreshPayrollCrewListToken");
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Flips the check state of the row that just became the selected item. For example,
        /// clicking an unchecked row checks it, and clicking a checked one unchecks it. The change
        /// goes through UpdateIsSelectedInternally rather than the IsSelected setter.
        /// </summary>
        private void OnSelectedItemChanged()
        {
            if (CrewListExclude != null && CrewListExclude.SelectedItem != null)
            {
                CrewListExclude.SelectedItem.UpdateIsSelectedInternally(!CrewListExclude.SelectedItem.IsSelected);
            }
        }
        /// <summary>
        /// The handler is removed before the collection is cleaned up and released, so the
        /// collection no longer calls back into this view model.
        /// </summary>
        public override void Cleanup()
        {
            _excludeCommand = null;
            if (CrewListExclude != null)
            {
                CrewListExclude.OnSelectedItemsChanged -= OnSelectedItemChanged;
                CrewListExclude.Cleanup();
                CrewListExclude = null;
            }
            base.Cleanup();
        }
    }
}
