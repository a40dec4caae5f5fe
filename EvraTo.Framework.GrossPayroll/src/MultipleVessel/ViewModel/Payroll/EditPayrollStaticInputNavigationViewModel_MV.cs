/*
 * Loads client header details, the static payscale list and the user's menu in parallel, then
 * builds a crew collection view model through which the static payroll inputs of each crew member
 * are edited. Save checks the rows and the loaded data, and may first ask for confirmation. It
 * then turns each edited row into one StaticInputDetail per applicable payscale and posts them. On
 * success it starts a crew data sync for the pay, sends the edited PPCIds to the parent navigation
 * context and closes. RefreshAsync must finish before Save, which relies on the fields it fills.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// Handles the editing of the payroll static inputs of the crew
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class EditPayrollStaticInputNavigationViewModel_MV : BaseNavigationViewModel
    {
        #region Private variables

        /// <summary>
        /// Copied from the navigation parameter in RefreshAsync; Save compares each row's ObDays
        /// against it, and a value of zero or less turns the confirmation check off.
        /// </summary>
        private int _payDays;

        /// <summary>
        /// Reset to null at the start of each GetClientDetails call and left null if that request
        /// is cancelled, which keeps Save from doing anything; SaveAsync reads ClientIdentifier
        /// from it.
        /// </summary>
        private ClientSetUpResponse _clientEntity = null;

        /// <summary>
        /// Taken from the client header and handed to the crew collection when RefreshAsync
        /// rebuilds it.
        /// </summary>
        private decimal? _maxTravelDays;

        /// <summary>
        /// Taken from the client header's PensionFundMaxContribution and handed to the crew
        /// collection.
        /// </summary>
        private decimal? _maxPensionFund;

        /// <summary>
        /// Source of the PayScaleId values that SetSaveData looks up by payscale code; Save does
        /// nothing while it is null or empty.
        /// </summary>
        private List<PayScaleItemResponse> _staticPayscales;

        /// <summary>
        /// Loaded at most once per instance: CheckCrewListAccess skips the request while this is
        /// non-null, so later refreshes reuse it until Cleanup clears it.
        /// </summary>
        private List<MenuDetail> _menus;

        /// <summary>
        /// Only ever set to true, when the menu list holds an entry named "Crew List"; it is passed
        /// to the crew collection on each refresh.
        /// </summary>
        private bool _hasCrewListAccess;

        /// <summary>
        /// When null or whitespace, the crew data sync after a successful save is skipped.
        /// </summary>
        private string _payId = null;

        /// <summary>
        /// Comes from the client header, with a null value read as false; it decides whether
        /// SetSaveData adds a pension fund entry per crew row.
        /// </summary>
        private bool _isPensionFundApplicable;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pension fund applicable.
        /// </summary>
        public bool IsPensionFundApplicable
        {
            get
            {
                return _isPensionFundApplicable;
            }

            set
            {
                Set(() => IsPensionFundApplicable, ref _isPensionFundApplicable, value);
            }
        }

        /// <summary>
        /// Gets or sets the crew list.
        /// </summary>
        /// <value>
        /// The crew list.
        /// </value>
        public CrewStaticInputCollectionViewModel_MV CrewList
        {
            get
            {
                return _crewList;
            }

            set
            {
                Set(() => CrewList, ref _crewList, value);
            }
        }

        /// <summary>
        /// Replaced by a new instance on every RefreshAsync that gets a GrossPayrollNavParameter;
        /// Cleanup calls its Cleanup before dropping it.
        /// </summary>
        private CrewStaticInputCollectionViewModel_MV _crewList;

        /// <summary>
        /// Gets or sets the name of the client.
        /// </summary>
        /// <value>
        /// The name of the client.
        /// </value>
        public string ClientName
        {
            get
            {
                return _clientName;
            }

            set
            {
                Set(() => ClientName, ref _clientName, value);
            }
        }

        private string _clientName;

        /// <summary>
        /// Gets or sets from date.
        /// </summary>
        /// <value>
        /// From date.
        /// </value>
        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }

            set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        private DateTime? _fromDate;

        /// <summary>
        /// Gets or sets to date.
        /// </summary>
        /// <value>
        /// To date.
        /// </value>
        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }

            set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        private DateTime? _toDate;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is multi vessel client.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is multi vessel client; otherwise, <c>false</c>.
        /// </value>
        public bool IsMultiVesselClient
        {
            get
            {
                return _isMultiVesselClient;
            }

            set
            {
                Set(() => IsMultiVesselClient, ref _isMultiVesselClient, value);
            }
        }

        /// <summary>
        /// SetSaveData reads this field directly: when true, the travel days entry carries the
        /// row's ObDays instead of its TravelDays.
        /// </summary>
        private bool _isMultiVesselClient;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is direct employment client.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is direct employment client; otherwise, <c>false</c>.
        /// </value>
        public bool IsDirectEmploymentClient
        {
            get
            {
                return _isDirectEmploymentClient;
            }

            set
            {
                Set(() => IsDirectEmploymentClient, ref _isDirectEmploymentClient, value);
            }
        }

        /// <summary>
        /// Set from the PayrollSummaryRequest in RefreshAsync, not from the client header; it
        /// removes travel days entries and selects which sync endpoint is called.
        /// </summary>
        private bool _isDirectEmploymentClient;

        #endregion

        #region Commands

        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>
        /// The save command.
        /// </value>
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access with CanSave as its guard, so later reads return the
                // same instance.
                return _saveCommand
                ??
                (
                _saveCommand = new RelayCommand(Save, CanSave)
                );
            }
        }

        /// <summary>
        /// The save command
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EditPayrollStaticInputNavigationViewModel_MV" /> class.
        /// </summary>
        public EditPayrollStaticInputNavigationViewModel_MV()
            : base("Edit Inputs", "Edit Inputs")
        {
            // In the designer no refresh runs, so a design context is hooked to give bindings
            // something to read.
            if (IsInDesignMode)
            {
                this.HookContext(NavigationContext.DesignContext());
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// The refresh method
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type is ignored and leaves the current state untouched.
            if (parameter is GrossPayrollNavParameter refreshParameter)
            {
                _payDays = refreshParameter.PayDays;
                // If the shared object is not a PayrollSummaryRequest, the dates, pay id and
                // direct employment flag keep their earlier values, and the collection below
                // receives null for the request.
                if(refreshParameter.SharedObject is PayrollSummaryRequest operations)
                {
                    FromDate = operations.FromDate;
                    ToDate = operations.ToDate;
                    _payId = operations.PayId;
                    IsDirectEmploymentClient = operations.IsDirectEmploymentClient;
                }
                // The earlier token is released before a new one is created; that one token is
                // shared by the three loads.
                this.ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                List<Task> _tasks = new List<Task>();
                _tasks.Add(GetClientDetails(refreshParameter, token));
                _tasks.Add(GetStaticPayscales(token));
                _tasks.Add(CheckCrewListAccess(token));

                // The crew collection is built only after all three loads finish, so it receives
                // the loaded travel and pension limits and the access flag; a non-cancellation
                // exception from any load leaves CrewList as it was.
                await Task.WhenAll(_tasks);
                // RaiseCommandChanges is passed as a callback so that edits inside the collection
                // can refresh the enabled state of Save.
                CrewList = new CrewStaticInputCollectionViewModel_MV(NavigationContext, refreshParameter.SharedObject as PayrollSummaryRequest, RaiseCommandChanges, _maxTravelDays, _maxPensionFund, IsPensionFundApplicable, refreshParameter.PpcId, _hasCrewListAccess);
            }
        }
        private async Task CheckCrewListAccess(CancellationToken token)
        {
            if (_menus == null)
            {
                // Assigned an empty list first, so a cancelled request leaves an empty non-null
                // list and the menu is not asked for again.
                _menus = new List<MenuDetail>();
                this.AddIsBusy();
                try
                {
                    _menus = await VMService.DataService.SSSharedAPI.GetUserMenu(token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
                // Exact, case-sensitive match on the menu name.
                if (_menus.Any(x => x.MenuName == "Crew List"))
                {
                    _hasCrewListAccess = true;
                }
            }
        }

        /// <summary>
        /// Raises the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Makes the command re-evaluate CanSave, so the button follows
            // NavigationContext.IsDirty.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the previous client first, so stale client data is not used if this request is
        /// cancelled.
        /// </summary>
        private async Task GetClientDetails(Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter refreshParameter, CancellationToken token)
        {
            _clientEntity = null;
            this.AddIsBusy();
            try
            {
                PayrollClientHeaderRequest request = new PayrollClientHeaderRequest()
                {
                    ClientId = refreshParameter.ClientSetupId
                };
                _clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollClientHeaderDetail(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (_clientEntity != null)
            {
                ClientName = _clientEntity.ClientName;
                // A null flag from the server is read as false.
                IsPensionFundApplicable = _clientEntity.IsPensionFundApplicable.GetValueOrDefault();
                _maxTravelDays = _clientEntity.MaxTravelDays;
                _maxPensionFund = _clientEntity.PensionFundMaxContribution;
                IsMultiVesselClient = _clientEntity.IsMultiVessel;
            }
        }

        /// <summary>
        /// Unlike the client details, the list is not cleared first, so a cancelled request keeps
        /// whatever list was loaded before.
        /// </summary>
        private async Task GetStaticPayscales(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                _staticPayscales = await VMService.DataService.CrewingDataserviceAPI.GetStaticPayscales(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// CanSaves this instance.
        /// </summary>
        /// <returns></returns>
        private bool CanSave()
        {
            // Only gates the button; Save itself applies the stricter row and data checks.
            return NavigationContext != null
                    && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private void Save()
        {
            // Nothing is saved unless at least one crew row is edited, every row passes
            // validation, and the static payscales and client details have loaded. If they are
            // missing, the click does nothing, with no message.
            if (CrewList != null 
                && CrewList.Any(x => x.IsDirty)
                && !CrewList.Any(x => !x.Validate())
                && _staticPayscales != null 
                && _staticPayscales.Any()
                && _clientEntity != null)
            {
                // Stays true unless the confirmation dialog is shown; in that case saving happens
                // only from the dialog's callback.
                bool showConfirmation = true;
                // Flags edited non-leaver rows whose ObDays is above zero but below the pay days
                // and whose start date is before FromDate. With 30 pay days, a row with 20 days
                // qualifies, but rows with 0 or 30 do not. A null start date becomes
                // DateTime.MinValue and so counts as earlier, while a null FromDate, also
                // MinValue, matches no row.
                if (_payDays > 0 && CrewList.Any(x => x.IsDirty && x.IsLeaver != true && x.ObDays > 0 && x.ObDays < _payDays
                    && DateTime.Compare(x.StartDate.GetValueOrDefault(), FromDate.GetValueOrDefault()) < 0))
                {
                    showConfirmation = false;

                    // Numbering starts at 1 and follows the order of CrewList.
                    int index = 1;
                    List<string> crewNames = new List<string>();
                    foreach (var cr in CrewList.Where(x => x.IsDirty && x.IsLeaver != true && x.ObDays > 0 && x.ObDays < _payDays
                    && DateTime.Compare(x.StartDate.GetValueOrDefault(), FromDate.GetValueOrDefault()) < 0))
                    {
                        crewNames.Add(index++ + ". " + cr.CrewFullName);
                    }
                    string nl = "\n\n";
                    // Puts one numbered name per line, such as "1. " followed by the first flagged
                    // crew name.
                    nl = string.Join("\n", crewNames.Select(y => y));

                    DialogParameters dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = $"OB days for the below listed crew(s) is less than full month and not marked as leaver:\n{nl}\n\nAre you sure you want to continue?",
                        Closed = response =>
                        {
                            // A null dialog result counts as No, so nothing is saved.
                            if (response.GetValueOrDefault())
                            {
                                List<StaticInputDetail> crewList = SetSaveData();
                                // Save is synchronous for the RelayCommand, so the save task is
                                // started here and not awaited.
                                var saveTask = SaveAsync(crewList);
                            }
                            else
                            {
                                return;
                            }
                        }
                    };

                    // Because showConfirmation is now false, the direct save below is skipped and
                    // only a Yes in this dialog saves.
                    VMService.DialogService.Confirm(dialogParameters);
                }

                if (showConfirmation)
                {
                    List<StaticInputDetail> crewList = SetSaveData();
                    // Started without awaiting, as in the dialog path.
                    var saveTask = SaveAsync(crewList);
                }
            }
        }

        /// <summary>
        /// Builds one entry per payscale for each edited crew row: onboard days, travel days,
        /// overtime and, if applicable, pension fund. Expects _clientEntity and _staticPayscales to
        /// be set; Save checks both.
        /// </summary>
        private List<StaticInputDetail> SetSaveData()
        {
            List<StaticInputDetail> crewList = new List<StaticInputDetail>();
            foreach (CrewTransactionContracViewModel crew in CrewList.Where(x => x.IsDirty))
            {
                // The OB days entry is skipped only for a timesheet client whose crew member has
                // the deboarded status; in every other case it is added.
                if (_clientEntity.IsTimesheetApplicable != true
                    ||
                    (_clientEntity.IsTimesheetApplicable == true 
                    && crew.StsId != CrewStatus.Deboarded.GetKeyValue())
                    )
                {
                    crewList.Add(new StaticInputDetail()
                    {
                        PPCId = crew.PPCId,
                        PSNId =
                            _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(StaticPayscale.OBDays.GetKeyValue()))
                            ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(StaticPayscale.OBDays.GetKeyValue())).PayScaleId
                            : null,
                        PPIValue = crew.ObDays,
                        IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                        ExcludeCrew = crew.IsExcluded,
                        PPHId = crew.PPHId,
                        CrewId = crew.CrewId
                    });
                }

                // The travel days entry is never added for direct employment clients. For
                // timesheet clients it is added only for deboarded crew, so each such row gets
                // exactly one of the OB days and travel days entries; for other clients it gets
                // both.
                if (IsDirectEmploymentClient == false
                    &&
                    (_clientEntity.IsTimesheetApplicable != true
                    || (_clientEntity.IsTimesheetApplicable == true 
                        && crew.StsId == CrewStatus.Deboarded.GetKeyValue()))
                    )
                {
                    crewList.Add(new StaticInputDetail()
                    {
                        PPCId = crew.PPCId,
                        PSNId = _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(StaticPayscale.TravelDays.GetKeyValue()))
                            ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(StaticPayscale.TravelDays.GetKeyValue())).PayScaleId 
                            : null,
                        PPIValue = _isMultiVesselClient ? crew.ObDays : crew.TravelDays,
                        IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                        ExcludeCrew = crew.IsExcluded,
                        PPHId = crew.PPHId,
                        CrewId = crew.CrewId
                    });
                }

                // The overtime entry is added for every edited row, with no conditions.
                crewList.Add(new StaticInputDetail()
                {
                    PPCId = crew.PPCId,
                    PSNId =
                            _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(StaticPayscale.OTHours.GetKeyValue()))
                            ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(StaticPayscale.OTHours.GetKeyValue())).PayScaleId
                            : null,
                    PPIValue = crew.OTHours,
                    IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                    ExcludeCrew = crew.IsExcluded,
                    PPHId = crew.PPHId,
                    CrewId = crew.CrewId
                });
                // With every condition met, an edited row yields four entries: OB days, travel
                // days, overtime and pension fund.
                if (IsPensionFundApplicable)
                {
                    crewList.Add(new StaticInputDetail()
                    {
                        PPCId = crew.PPCId,
                        PSNId =
                            _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(PensionFundPayscale.PensionFund.GetKeyValue()))
                            ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(PensionFundPayscale.PensionFund.GetKeyValue())).PayScaleId
                            : null,
                        PPIValue = (crew.PensionFundD.GetValueOrDefault() / 100) * -1,
                        IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                        ExcludeCrew = crew.IsExcluded,
                        PPHId = crew.PPHId,
                        CrewId = crew.CrewId
                    });
                }
            }

            return crewList;
        }

        private async Task SaveAsync(List<StaticInputDetail> crewList)
        {
            // The save gets a fresh token in place of the refresh token; the sync call below
            // reuses it.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            UpdateResponse<bool> result = null;
            this.AddIsBusy();
            try
            {
                // Sends all entries in one request for the client's identifier.
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.SavePayrollStaticInputs_MV(crewList, _clientEntity.ClientIdentifier, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled request leaves the result null, which is reported as a failure.
            if (result != null && result.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success,
                "Inputs updated successfully.");
                // The sync is awaited, so its alerts come before the notification and the close.
                await InvokeSyncCrewDataToPayroll();
                if(CrewList != null && CrewList.Any(x => x.IsDirty))
                {
                    // The rows still report IsDirty here, so their PPCIds are collected after the
                    // save and sent with the parent context's ID as the message token.
                    Messenger.Default.Send(CrewList.Where(x => x.IsDirty).Select(x => x.PPCId).ToList(), NavigationContext.ParentNavigationContext.ID);
                }
                // The view closes only after a successful save; after a failure it stays open with
                // the edits in place.
                base.CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error,
                "Inputs update failed.");
            }
        }

        private async Task InvokeSyncCrewDataToPayroll()
        {
            string response = null;
            // Without a pay id, nothing is synced and no message is shown.
            if (string.IsNullOrWhiteSpace(_payId) == false)
            {
                SyncCrewDataRequest syncCrewDataRequest = new SyncCrewDataRequest()
                {
                    PayId = _payId,
                    ProcessEstimatedEarnings = true
                };
                // Uses the token that SaveAsync created, not a new one.
                var token = GetCurrentCancellationToken();
                this.AddIsBusy();
                try
                {
                    // Direct employment clients use the general batch sync with the flag set; all
                    // others use the multi-vessel batch endpoint.
                    if (IsDirectEmploymentClient)
                    {
                        syncCrewDataRequest.IsDirectEmploymentClient = true;
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncPayrollCrewDataBatch(syncCrewDataRequest, token);
                    }
                    else
                    {
                        response = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncCrewDataToPayrollBatch_MV(syncCrewDataRequest, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
                // The returned string is treated as the sync request id and broadcast under the
                // "SetSyncRequestIdToken" token. A null or blank value, which includes a cancelled
                // call, is reported as a failed start.
                if (string.IsNullOrWhiteSpace(response) == false)
                {
                    Messenger.Default.Send(response, "SetSyncRequestIdToken");
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Crew data sync initiated.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Crew data sync initiation failed.");
                }
            }
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the command lets the next access to SaveCommand create a new one.
            _saveCommand = null;
            if (_staticPayscales != null)
            {
                _staticPayscales.Clear();
                _staticPayscales = null;
            }
            if (CrewList != null)
            {
                // The child collection is cleaned up before the reference is dropped, so its own
                // resources are released.
                CrewList.Cleanup();
                CrewList = null;
            }
            if (_menus != null)
            {
                _menus.Clear();
                _menus = null;
            }
            // Base cleanup runs last, once this class has released its own state.
            base.Cleanup();
        }
        #endregion
    }
}
