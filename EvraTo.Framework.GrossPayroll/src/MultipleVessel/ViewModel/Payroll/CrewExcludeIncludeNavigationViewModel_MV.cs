/*
 * Backs a screen that splits one payroll's crew into an included list and an excluded list, lets
 * the user move selected crew between them with commands or drag-and-drop, and saves only what
 * changed. RefreshAsync reads its inputs from a dictionary and then loads the client header and
 * the crew list at the same time. GetCrewData keeps a snapshot of each crew row's PpcId and
 * IsExcluded flag, and Save compares the current excluded list against that snapshot to build the
 * request. The status list and both collections are created in Initialise, and the move and load
 * methods assume they already exist.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Also acts as a drop target, so crew rows dragged between the two lists end up in Drop.
    /// </summary>
    public class CrewExcludeIncludeNavigationViewModel_MV : BaseNavigationViewModel, IDropTarget
    {
        /// <summary>
        /// Status keys that allow a crew row to be moved into the excluded list. It is filled once
        /// in Initialise, and ExcludeCrew matches CrewStatus against it by exact string comparison.
        /// </summary>
        private List<string> _excludedStatus;
        /// <summary>
        /// Baseline for Save. Each entry is a new object holding only PpcId and IsExcluded, so it
        /// stays separate from the detail objects passed into the row view models.
        /// </summary>
        private List<PayrollCrewIncludeExcludeDetail> _previousCrewList;
        /// <summary>
        /// Copied into every row view model that GetCrewData creates. RefreshAsync sets it before
        /// the load starts, so new rows get the current value.
        /// </summary>
        private bool _hasCrewListAccess;
        #region Bindable properties

        /// <summary>
        /// Its selection-changed event is wired to RaiseCommandChanges in Initialise, which keeps
        /// the include command's enabled state in step with the selection.
        /// </summary>
        private SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> _excludedCrewList;
        public SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> ExcludedCrewList
        {
            get => _excludedCrewList;
            set
            {
                Set(() => ExcludedCrewList, ref _excludedCrewList, value);
            }
        }

        private SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> _includedCrewList;
        public SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel> IncludedCrewList
        {
            get => _includedCrewList;
            set
            {
                Set(() => IncludedCrewList, ref _includedCrewList, value);
            }
        }

        private string _activeStatus;
        public string ActiveStatus
        {
            get => _activeStatus;
            set
            {
                Set(() => ActiveStatus, ref _activeStatus, value);
            }
        }

        private string _payFrequency;
        public string PayFrequency
        {
            get => _payFrequency;
            set
            {
                Set(() => PayFrequency, ref _payFrequency, value);
            }
        }

        private string _clientName;
        public string ClientName
        {
            get => _clientName;
            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        private string _accountingCompany;
        public string AccountingCompany
        {
            get => _accountingCompany;
            set
            {
                Set(() => AccountingCompany, ref _accountingCompany, value);
            }
        }

        private string _vesselCurrency;
        public string VesselCurrency
        {
            get => _vesselCurrency;
            set
            {
                Set(() => VesselCurrency, ref _vesselCurrency, value);
            }
        }

        /// <summary>
        /// Stays null until the header loads. After a successful load it is always true or false,
        /// because GetHeaderDetails applies GetValueOrDefault.
        /// </summary>
        private bool? _isVesselOnboard;
        public bool? IsVesselOnboard
        {
            get => _isVesselOnboard;
            set
            {
                Set(() => IsVesselOnboard, ref _isVesselOnboard, value);
            }
        }

        private DateTime _payPeriodStartDate;
        public DateTime PayPeriodStartDate
        {
            get => _payPeriodStartDate;
            set
            {
                Set(() => PayPeriodStartDate, ref _payPeriodStartDate, value);
            }
        }

        private DateTime _payPeriodEndDate;
        public DateTime PayPeriodEndDate
        {
            get => _payPeriodEndDate;
            set
            {
                Set(() => PayPeriodEndDate, ref _payPeriodEndDate, value);
            }
        }

        private bool _isForDirectEmployment;
        public bool IsForDirectEmployment
        {
            get => _isForDirectEmployment;
            set
            {
                Set(() => IsForDirectEmployment, ref _isForDirectEmployment, value);
            }
        }
        #endregion

        #region Commands

        private RelayCommand _saveCommand;
        /// <summary>
        /// Created lazily on first use and enabled only while IsDirty is set. Cleanup clears the
        /// backing field, so the next access builds a new command.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        private RelayCommand _excludeCrewCommand;
        public RelayCommand ExcludeCrewCommand => _excludeCrewCommand ?? (_excludeCrewCommand = new RelayCommand(ExcludeCrew,
            CanExclude));

        private RelayCommand _includeCrewCommand;
        public RelayCommand IncludeCrewCommand => _includeCrewCommand ?? (_includeCrewCommand = new RelayCommand(IncludeCrew, CanInclude));

        #endregion
        /// <summary>
        /// The same text is passed as both titles, and no icon is given.
        /// </summary>
        public CrewExcludeIncludeNavigationViewModel_MV()
                    : base("Exclude/Include Services",
                             "Exclude/Include Services",
                             (BaseIconViewModel)null)
        { }

        /// <summary>
        /// Moves every selected excluded row to the included list without any status check. The
        /// selection is copied to a list first because removing rows from the collection can change
        /// SelectedItems while the loop runs. AddIsDirty marks the screen as changed, which is what
        /// enables Save.
        /// </summary>
        private void IncludeCrew()
        {
            var selectedCrewList = ExcludedCrewList.SelectedItems.ToList();
            if (selectedCrewList != null && selectedCrewList.Any())
            {
                AddIsDirty();

                IncludedCrewList.AddRange(selectedCrewList);
                foreach (var crew in selectedCrewList)
                {
                    ExcludedCrewList.Remove(crew);
                }
            }
        }

        private bool CanInclude()
        {
            return ((ExcludedCrewList != null && ExcludedCrewList.Any() && ExcludedCrewList.SelectedItems != null
                && ExcludedCrewList.SelectedItems.Any()));
        }

        /// <summary>
        /// Splits the selection by status, and both branches can run in a single call. Example: if
        /// A's status is in _excludedStatus and B's is not, A moves to the excluded list and the
        /// alert reads "Cannot exclude crew(s)", then "1. B" on its own line, then "as their
        /// payroll is processed."
        /// </summary>
        private void ExcludeCrew()
        {
            var selectedCrewList = IncludedCrewList.SelectedItems.ToList();
            if (selectedCrewList != null && selectedCrewList.Any(x => _excludedStatus.Contains(x.CrewStatus)))
            {
                AddIsDirty();

                ExcludedCrewList.AddRange(selectedCrewList.Where(x => _excludedStatus.Contains(x.CrewStatus)).ToList());
                foreach (var crew in selectedCrewList.Where(x => _excludedStatus.Contains(x.CrewStatus)).ToList())
                {
                    IncludedCrewList.Remove(crew);
                }
            }

            if (selectedCrewList != null && selectedCrewList.Any(x => !_excludedStatus.Contains(x.CrewStatus)))
            {
                // The leading newline, together with the newline after each name, puts the
                // numbered names on lines of their own between the two halves of the message.
                var alert = "\n";
                var index = 1;

                foreach (var crew in selectedCrewList.Where(x => !_excludedStatus.Contains(x.CrewStatus)).ToList())
                {
                    alert += index++ + ". " + crew.CrewFullName + "\n";
                }

                VMService.DialogService.Alert(string.Format("Cannot exclude crew(s){0}as their payroll is processed.", alert));
            }
        }

        private bool CanExclude()
        {
            return ((IncludedCrewList != null && IncludedCrewList.Any() && IncludedCrewList.SelectedItems != null
                && IncludedCrewList.SelectedItems.Any()));
        }



        /// <summary>
        /// A cancelled call is swallowed and leaves the response null, so nothing is loaded and the
        /// snapshot stays as it was. Rows are appended with AddRange and the lists are not cleared
        /// here.
        /// </summary>
        private async Task GetCrewData(string payId)
        {
            List<PayrollCrewIncludeExcludeDetail> response = null;

            PayrollSummaryRequest request = new PayrollSummaryRequest
            {
                PayId = payId
            };

            var token = GetCurrentCancellationToken();
            try
            {
                response =
                    await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludeCrewList_MV(request, token);
            }
            catch (OperationCanceledException)
            {
            }

            if (response != null && response.Any())
            {
                // The snapshot records which PpcIds started out excluded. Save's diff depends on
                // this.
                _previousCrewList = response
                        .Select(x => new PayrollCrewIncludeExcludeDetail
                        {
                            PpcId = x.PpcId,
                            IsExcluded = x.IsExcluded
                        }).ToList();

                if (response.Any(x => x.IsExcluded))
                {
                    ExcludedCrewList.AddRange(response.Where(x => x.IsExcluded).Select
                        (x => new PayrollCrewIncludeExcludeDetailViewModel(x, NavigationContext)
                        {
                            HasCrewListAccess = _hasCrewListAccess
                        }));
                }

                if (response.Any(x => !x.IsExcluded))
                {
                    IncludedCrewList.AddRange(response.Where(x => !x.IsExcluded).Select
                        (x => new PayrollCrewIncludeExcludeDetailViewModel(x, NavigationContext)
                        {
                            HasCrewListAccess = _hasCrewListAccess
                        }));
                }
            }
        }

        /// <summary>
        /// Save is refused only when the included list is empty and the excluded list is not.
        /// </summary>
        private void Save()
        {
            if (IncludedCrewList != null && !IncludedCrewList.Any()
                && ExcludedCrewList != null && ExcludedCrewList.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Atleast one crew should be Included.");
            }
            else
            {
                // Verify if the already Excluded data is updated.
                var previousExcludedPpcList = _previousCrewList.Where(x => x.IsExcluded == true).
                                              Select(x => x.PpcId).ToList();
                // Diff on PpcId. Example: previously excluded {1,2}, currently excluded {2,3} →
                // include {1}, exclude {3}. The request then carries entity 1 with IsExcluded
                // false and entity 3 with IsExcluded true.
                var currentExcludedPpcList = ExcludedCrewList.Select(x => x.PpcId).ToList();

                var includedCrewPpcIdList = previousExcludedPpcList.Where(x => !currentExcludedPpcList.Contains(x))
                                              .ToList();

                var excludedCrewPpcIdList = currentExcludedPpcList.Where(x => !previousExcludedPpcList.Contains(x))
                                            .ToList();

                List<PayrollCrewIncludeExcludeDetail> request = new List<PayrollCrewIncludeExcludeDetail>();

                if (includedCrewPpcIdList != null && includedCrewPpcIdList.Any())
                {
                    // A PpcId that left the excluded list can only be in the included list now, so
                    // its entity is looked up there and its flag is set on that same entity
                    // object.
                    var includedCrewDetails = IncludedCrewList.Where(x => includedCrewPpcIdList.Contains(x.PpcId)).Select(y => y.Entity).ToList();
                    includedCrewDetails.ForEach(x => x.IsExcluded = false);
                    request.AddRange(includedCrewDetails);
                }
                if (excludedCrewPpcIdList != null && excludedCrewPpcIdList.Any())
                {
                    var excludedCrewDetails = ExcludedCrewList.Where(x => excludedCrewPpcIdList.Contains(x.PpcId)).Select(y => y.Entity).ToList();
                    excludedCrewDetails.ForEach(x => x.IsExcluded = true);
                    request.AddRange(excludedCrewDetails);
                }

                // If every row was moved back to where it started, the request is empty and
                // nothing is sent. The returned task is not awaited, so Save returns while the
                // call is still running.
                var result = SaveIncludeExcludeCrewList(request);
            }

        }

        /// <summary>
        /// The busy indicator wraps the service call, and the finally block clears it even when the
        /// call is cancelled or throws. An empty or null list skips the call entirely, which leaves
        /// the response null.
        /// </summary>
        private async Task SaveIncludeExcludeCrewList(List<PayrollCrewIncludeExcludeDetail> includeExcludeCrewList)
        {
            UpdateResponse<bool> response = null;

            if (includeExcludeCrewList != null && includeExcludeCrewList.Any())
            {
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.SavePRIncludeExcludeCrewList(includeExcludeCrewList,
                        GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Success means at least one record was affected. In that case a success alert is
            // shown, true is broadcast under the "RefreshPayrollCrewListToken" token so listeners
            // can reload the crew list, and the screen closes. In every other case the screen
            // stays open and shows no message.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew(s) included/excluded successfully.");
                Messenger.Default.Send(true, "RefreshPayrollCrewListToken");
                CloseAfterSave();
            }
        }

        private bool CanSave()
        {
            return IsDirty;
        }

        /// <summary>
        /// Does nothing for a blank client id. On cancellation or a null response the header
        /// properties keep their previous values.
        /// </summary>
        private async Task GetHeaderDetails(string clientId)
        {
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                ClientSetUpResponse clientEntity = null;

                try
                {
                    PayrollClientHeaderRequest request = new PayrollClientHeaderRequest { ClientId = clientId };
                    clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }

                if (clientEntity == null)
                {
                    return;
                }

                PayFrequency = clientEntity.FrequencyDescription;
                ClientName = clientEntity.ClientName;
                // Example: id "AC1" and name "X" give "AC1 - X". With an empty id, only the name
                // is shown.
                AccountingCompany = !string.IsNullOrEmpty(clientEntity.AccountingCompanyId) ? clientEntity.AccountingCompanyId + " - " + clientEntity.AccountingCompanyName : clientEntity.AccountingCompanyName;
                VesselCurrency = clientEntity.VesselCurrencyId;
                IsVesselOnboard = clientEntity.IsVesselOnboard.GetValueOrDefault();
            }
        }
        /// <summary>
        /// Accepts any non-empty payload. Filtering by type happens in Drop.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return data != null && data.Any();
        }

        /// <summary>
        /// Only dropped items that are crew row view models count. The first item's IsExcluded flag
        /// decides the direction, and that flag is flipped on every dropped row. The move itself is
        /// still done by IncludeCrew or ExcludeCrew, which act on the current selection of the
        /// source list rather than on the dropped items.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            var response = data.OfType<PayrollCrewIncludeExcludeDetailViewModel>()?.ToList();
            if (response != null && response.Any())
            {
                if (response.FirstOrDefault().IsExcluded)
                {
                    response.ForEach(x => x.IsExcluded = false);
                    IncludeCrew();
                }
                else
                {
                    response.ForEach(x => x.IsExcluded = true);
                    ExcludeCrew();
                }
            }
        }

        /// <summary>
        /// The null guards make repeated calls harmless. Event handlers are attached only when a
        /// collection is newly created, so each one is subscribed once. base.Initialise runs only
        /// after the lists exist.
        /// </summary>
        protected override void Initialise()
        {
            if (_excludedStatus == null)
            {
                _excludedStatus = new List<string>();
                _excludedStatus.Add(EnumsHelper.GetKeyValue(PayrollStatus.NOT_PROCESSED));
                _excludedStatus.Add(EnumsHelper.GetKeyValue(PayrollStatus.VERIFIED));
                _excludedStatus.Add(EnumsHelper.GetKeyValue(PayrollStatus.LOCKED));
            }

            if (IncludedCrewList == null)
            {
                IncludedCrewList = new SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel>();
                IncludedCrewList.OnSelectedItemsChanged += RaiseCommandChanges;
            }

            if (ExcludedCrewList == null)
            {
                ExcludedCrewList = new SpecialisedObservableCollection<PayrollCrewIncludeExcludeDetailViewModel>();
                ExcludedCrewList.OnSelectedItemsChanged += RaiseCommandChanges;
            }
            base.Initialise();
        }

        /// <summary>
        /// A parameter that is not a dictionary is ignored. The keys ClientId,
        /// PayRollPeriodStartDate, PayRollPeriodEndDate, Status, HasCrewListAccess and PayId must
        /// be present; a missing key throws KeyNotFoundException, and a wrong type throws
        /// InvalidCastException on the unboxing casts. IsForDirectEmployment is optional and
        /// defaults to false.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null && inputParameter != null)
                {
                    var clientId = inputParameter["ClientId"] as string;
                    PayPeriodStartDate = (DateTime)inputParameter["PayRollPeriodStartDate"];
                    PayPeriodEndDate = (DateTime)inputParameter["PayRollPeriodEndDate"];
                    bool isActive = (bool)inputParameter["Status"];
                    _hasCrewListAccess = (bool)inputParameter["HasCrewListAccess"];
                    // The boolean is stored as the text "True" or "False".
                    ActiveStatus = isActive ? "True" : "False";
                    string payId = inputParameter["PayId"] as string;
                    IsForDirectEmployment = inputParameter.ContainsKey("IsForDirectEmployment") ? (bool)inputParameter["IsForDirectEmployment"] : false;

                    // Header and crew loads run at the same time under one busy count, which is
                    // cleared once both have finished.
                    AddIsBusy();
                    await Task.WhenAll(new Task[]
                    {
                        GetHeaderDetails(clientId), GetCrewData(payId)
                    });
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Runs on every selection change in either list and re-evaluates all three commands
        /// together.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            SaveCommand?.RaiseCanExecuteChanged();
            ExcludeCrewCommand?.RaiseCanExecuteChanged();
            IncludeCrewCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clearing the command fields makes the properties build new commands on their next
        /// access. Both collections are cleaned up and set to null, so a later Initialise creates
        /// fresh ones and wires their events again.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;
            _excludeCrewCommand = null;
            _includeCrewCommand = null;

            if (ExcludedCrewList != null)
            {
                ExcludedCrewList.Cleanup();
                ExcludedCrewList = null;
            }

            if (IncludedCrewList != null)
            {
                IncludedCrewList.Cleanup();
                IncludedCrewList = null;
            }
            base.Cleanup();
        }
    }
}
