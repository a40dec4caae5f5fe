/*
 * Drives a screen for editing per-crew static payroll inputs for one vessel and pay period, then
 * saving them. RefreshAsync reads the navigation parameter, loads client settings and the static
 * pay scale list in parallel, and then builds the crew collection from those results. SaveCommand
 * checks the edited rows and may ask the user to confirm crew with short OB days. It then flattens
 * each dirty row into StaticInputDetail records and saves them for the loaded client. After a
 * successful save it starts a crew data sync for the pay id, closes the screen and broadcasts
 * messages to other view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Represents navigation view model to edit payroll static inputs.
    /// </summary>
    public class EditPayrollStaticInputNavigationViewModel : BaseNavigationViewModel
    {
        #region variables
        /// <summary>
        /// Represent pay-days
        /// </summary>
        private int _payDays;
        /// <summary>
        /// Client header loaded by GetClientDetails; SaveAsync needs its ClientIdentifier and skips
        /// the save call while this is null.
        /// </summary>
        private ClientSetUpResponse _clientEntity;
        /// <summary>
        /// Limits read from the client header and handed to the crew collection when it is built; a
        /// failed client load leaves earlier values in place.
        /// </summary>
        private decimal? _maxTravelDays;
        private decimal? _maxPensionFund;
        /// <summary>
        /// Static pay scales whose codes are matched in SetSaveData to find the PSNId for each
        /// input kind; Save does nothing while this is null or empty.
        /// </summary>
        private List<PayScaleItemResponse> _staticPayscales;
        /// <summary>
        /// Pay id from the summary request; a blank value makes InvokeSyncCrewDataToPayroll skip
        /// the sync.
        /// </summary>
        private string _payId;
        private bool _isPensionFundApplicable;
        private CrewStaticInputCollectionViewModel _crewList;
        private string _vesselName;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private RelayCommand _saveCommand;
        #endregion variables

        #region properties
        public bool IsPensionFundApplicable
        {
            get { return _isPensionFundApplicable; }
            set { Set(() => IsPensionFundApplicable, ref _isPensionFundApplicable, value); }
        }
        public CrewStaticInputCollectionViewModel CrewList
        {
            get { return _crewList; }
            set { Set(() => CrewList, ref _crewList, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public DateTime? FromDate
        {
            get { return _fromDate; }
            set { Set(() => FromDate, ref _fromDate, value); }
        }

        public DateTime? ToDate
        {
            get { return _toDate; }
            set { Set(() => ToDate, ref _toDate, value); }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first read and cached, so RaiseCommandChanges and the view
                // share one command until Cleanup clears it.
                return _saveCommand ?? (_saveCommand =
                    new RelayCommand(Save, CanSave));
            }
        }
        #endregion properties

        #region constructor
        /// <summary>
        /// Initializes a new instance of the EditPayrollStaticInputNavigationViewModel class.
        /// </summary>
        public EditPayrollStaticInputNavigationViewModel()
            : base("Edit Inputs", "Edit Inputs", null)
        {
            // In the designer no real navigation happens, so a design-time context is hooked to
            // give the view something to bind against.
            if (IsInDesignMode)
            {
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }
        #endregion constructor

        #region methods
        /// <summary>
        /// Execute refresh instructions in inherited View Model class.
        /// </summary>
        /// <param name="parameter">Refresh parameters.</param>
        /// <returns>Async Task that perform refresh against inherited View Model class.</returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves the view model untouched and returns without loading
            // anything.
            if (parameter is GrossPayrollNavParameter)
            {
                GrossPayrollNavParameter navEntity = parameter as GrossPayrollNavParameter;

                //Set parameter values to individual property
                VesselName = navEntity.VesselName;
                _payDays = navEntity.PayDays;


                // When SharedObject is not a PayrollSummaryRequest, the dates and pay id keep
                // earlier values and the crew collection receives a null request.
                if (navEntity.SharedObject is PayrollSummaryRequest)
                {
                    PayrollSummaryRequest reqEntity = navEntity.SharedObject as PayrollSummaryRequest;
                    FromDate = reqEntity.FromDate;
                    ToDate = reqEntity.ToDate;
                    _payId = reqEntity.PayId;
                }

                //Get CancelationToken
                ReleaseCurrentCancelationToken();
                // The same token is shared by both loads below, so one cancellation stops both.
                CancellationToken token = CreateCurrentCancelationToken();

                //Invoke Get client to get max days
                await Task.WhenAll(GetClientDetails(navEntity, token), GetStaticPayscales(token));

                //create collection view model
                CrewList = new CrewStaticInputCollectionViewModel(NavigationContext,
                                                                  navEntity.SharedObject as PayrollSummaryRequest,
                                                                  RaiseCommandChanges,
                                                                  _maxTravelDays,
                                                                  _maxPensionFund,
                                                                  IsPensionFundApplicable);
            }
        }


        /// <summary>
        /// Raises the CanExecuteChanged event for all Commands on this ViewModel.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // Synchronize commands
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            // update the view model as well
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the old client first, so a failed or cancelled load cannot leave a previous
        /// client's identifier for SaveAsync. It copies the pension fund flag and limits only when
        /// a header comes back. Only cancellation is swallowed; other exceptions propagate after
        /// RemoveIsBusy runs in finally.
        /// </summary>
        private async Task GetClientDetails(GrossPayrollNavParameter refreshParameter, CancellationToken token)
        {
            _clientEntity = null;

            AddIsBusy();
            try
            {
                var request = new PayrollClientHeaderRequest
                {
                    ClientId = refreshParameter.ClientSetupId
                };
                _clientEntity = await VMService.DataService.GrossPayrollServiceCoreAPI
                    .GetPayrollClientHeaderDetail(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            if (_clientEntity != null)
            {
                // A null flag counts as false, which leaves the pension fund record out of
                // SetSaveData.
                IsPensionFundApplicable = _clientEntity.IsPensionFundApplicable.GetValueOrDefault();
                _maxTravelDays = _clientEntity.MaxTravelDays == null ? null : (decimal)_clientEntity.MaxTravelDays;
                _maxPensionFund = _clientEntity.PensionFundMaxContribution;
            }
        }
        /// <summary>
        /// Leaves _staticPayscales as null if cancelled, which later blocks Save.
        /// </summary>
        private async Task GetStaticPayscales(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _staticPayscales = await VMService.DataService.CrewingDataserviceAPI.GetStaticPayscales(token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// The button is enabled from the navigation context's dirty flag alone; Save then applies
        /// the stricter per-row checks.
        /// </summary>
        private bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void Save()
        {
            // Saving goes ahead only when at least one row is dirty, every row passes Validate,
            // and pay scales are loaded. Otherwise the command returns without saving and without
            // telling the user.
            if (CrewList != null && CrewList.Any(x => x.IsDirty) && !CrewList.Any(x => !x.Validate())
                && _staticPayscales != null && _staticPayscales.Any())
            {
                bool groupBySave = true;

                if (groupBySave)
                {
                    // This picks out dirty non-leaver crew whose OB days are above zero but below
                    // the pay days, and whose start date is before FromDate. Example: with
                    // _payDays 30, a crew with ObDays 20 who started before FromDate is listed;
                    // ObDays 30 or 0 is not. A null StartDate becomes DateTime.MinValue, so it
                    // counts as earlier whenever FromDate has a value.
                    if (_payDays > 0
                       && CrewList.Any(x =>
                           x.IsDirty && !x.IsLeaver.GetValueOrDefault() && x.ObDays.GetValueOrDefault() > 0 &&
                           x.ObDays.GetValueOrDefault() < _payDays && DateTime.Compare(x.StartDate.GetValueOrDefault(), FromDate.GetValueOrDefault()) < 0))
                    {
                        // Clearing the flag stops the direct save below, so the data is saved only
                        // from the dialog callback when the user answers Yes.
                        groupBySave = false;
                        int index = 1;
                        List<string> names = new List<string>();
                        foreach (var crew in CrewList.Where(x => x.IsDirty && !x.IsLeaver.GetValueOrDefault() && x.ObDays.GetValueOrDefault() > 0 &&
                           x.ObDays.GetValueOrDefault() < _payDays && DateTime.Compare(x.StartDate.GetValueOrDefault(), FromDate.GetValueOrDefault()) < 0))
                        {
                            // Builds numbered lines such as "1. name" for the dialog text.
                            names.Add(index++ + ". " + crew.CrewFullName);
                        }

                        //Display confirmation box to save all inputs
                        DialogParameters parameter = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "OB days for the below listed crew(s) is less than full month and not marked as leaver:" + "\n" + string.Join("\n", names.Select(y => y)) + "\n\nAre you sure you want to continue?",
                            Closed = new Action<bool?>(response =>
                            {
                                // A No answer, or a dialog closed without an answer, saves nothing
                                // and leaves the edits in place.
                                if (response == true)
                                {
                                    var crewList = SetSaveData();

                                    // The save runs fire-and-forget; its result and errors are
                                    // handled inside SaveAsync.
                                    _ = SaveAsync(crewList);
                                }
                            })
                        };
                        VMService.DialogService.Confirm(parameter);
                    }
                }

                //Save data to server
                if (groupBySave)
                {
                    var crewList = SetSaveData();

                    _ = SaveAsync(crewList);
                }
            }
        }

        /// <summary>
        /// Each dirty crew row becomes three records, for OB days, travel days and overtime, plus a
        /// fourth for the pension fund when it applies. Example: two dirty rows with the pension
        /// fund applicable give eight records. When no pay scale carries a matching non-blank code,
        /// PSNId is null and the value is still sent.
        /// </summary>
        private List<StaticInputDetail> SetSaveData()
        {
            List<StaticInputDetail> crewList = new List<StaticInputDetail>();
            foreach (var crew in CrewList.Where(x => x.IsDirty))
            {
                crewList.Add(new StaticInputDetail
                {
                    PPCId = crew.PPCId,
                    PSNId = _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(EnumsHelper.GetKeyValue(StaticPayscale.OBDays))) ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(EnumsHelper.GetKeyValue(StaticPayscale.OBDays))).PayScaleId : null,
                    PPIValue = crew.ObDays,
                    IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                    ExcludeCrew = crew.IsExcluded
                });
                crewList.Add(new StaticInputDetail
                {
                    PPCId = crew.PPCId,
                    PSNId = _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(EnumsHelper.GetKeyValue(StaticPayscale.TravelDays))) ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(EnumsHelper.GetKeyValue(StaticPayscale.TravelDays))).PayScaleId : null,
                    PPIValue = crew.TravelDays,
                    IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                    ExcludeCrew = crew.IsExcluded
                });
                crewList.Add(new StaticInputDetail
                {
                    PPCId = crew.PPCId,
                    PSNId = _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(EnumsHelper.GetKeyValue(StaticPayscale.Overtime))) ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(EnumsHelper.GetKeyValue(StaticPayscale.Overtime))).PayScaleId : null,
                    PPIValue = crew.OTHours,
                    IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                    ExcludeCrew = crew.IsExcluded
                });
                // Whether the pension fund record is added follows the flag from the client
                // header, not any per-crew value.
                if (IsPensionFundApplicable)
                {
                    crewList.Add(new StaticInputDetail
                    {
                        PPCId = crew.PPCId,
                        PSNId = _staticPayscales.Any(z => !string.IsNullOrWhiteSpace(z.Code) && z.Code.Equals(EnumsHelper.GetKeyValue(PensionFundPayscale.PensionFund))) ? _staticPayscales.FirstOrDefault(z => z.Code.Equals(EnumsHelper.GetKeyValue(PensionFundPayscale.PensionFund))).PayScaleId : null,
                        PPIValue = crew.PensionFundD.GetValueOrDefault() / 100 * -1,
                        IsLeaver = crew.IsLeaver.GetValueOrDefault(),
                        ExcludeCrew = crew.IsExcluded
                    });
                }
            }

            return crewList;
        }

        /// <summary>
        /// Makes a new cancellation token before the server call, which InvokeSyncCrewDataToPayroll
        /// then reuses through GetCurrentCancellationToken.
        /// </summary>
        private async Task SaveAsync(List<StaticInputDetail> crewList)
        {
            //Get CancelationToken
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            AddIsBusy();
            try
            {
                if (_clientEntity != null)
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI
                          .SavePayrollStaticInputs(crewList, _clientEntity.ClientIdentifier, token);
                }
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            // A cancelled save, or one for a client whose details did not load, leaves result
            // null and is reported as a failure.
            if (result != null && result.OperationSuccess)
            {
                // Success is reported before the sync, so the user sees it even if the sync later
                // fails.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Inputs updated successfully.");

                //Invoke Sync Crew List
                await InvokeSyncCrewDataToPayroll();

                // Runs only after a successful save; on failure the screen stays open with the
                // edits kept, so the user can try again.
                CloseAfterSave();
                // Notifies receivers registered for this token that the inputs changed.
                Messenger.Default.Send<bool>(true, "EditInputsToken");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Inputs update failed.");
            }
        }

        /// <summary>
        /// The sync is requested only when a pay id came in with the summary request; otherwise it
        /// is skipped without any message.
        /// </summary>
        private async Task InvokeSyncCrewDataToPayroll()
        {
			if (!string.IsNullOrWhiteSpace(_payId))
			{
				// Stays empty on cancellation, so a cancelled sync shows the failure message.
				string response = string.Empty;
				//Get CancelationToken
				CancellationToken token = GetCurrentCancellationToken();
				AddIsBusy();
				try
				{
					response = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncPayrollCrewDataBatch(new SyncCrewDataRequest { PayId = _payId, ProcessEstimatedEarnings = true, IsSingleVesselClient = true }, token);
				}
				catch (OperationCanceledException)
				{ }
				finally { RemoveIsBusy(); }

				if (!string.IsNullOrWhiteSpace(response))
				{
					VMService.DialogService.AlertOnUI(MessageType.Success, "Crew data sync initiated.");
					// Passes the returned request id to receivers registered for this token.
					Messenger.Default.Send(response, "SetSyncRequestIdToken");
				}
				else
				{
					VMService.DialogService.AlertOnUI(MessageType.Error, "Crew data sync failed.");
				}
			}
        }
        /// <summary>
        /// Performs clean up prior to garbage collection of the inherited class.
        /// </summary>
        public override void Cleanup()
        {
            // Dropping the cached command means a later read of SaveCommand builds a new one.
            _saveCommand = null;

            if (_staticPayscales != null)
            {
                _staticPayscales.Clear();
                _staticPayscales = null;
            }

            if (CrewList != null)
            {
                // Cleans the child collection before releasing it, then lets the base class finish
                // its own cleanup.
                CrewList.Cleanup();
                CrewList = null;
            }
            base.Cleanup();
        }
        #endregion methods
    }
}
