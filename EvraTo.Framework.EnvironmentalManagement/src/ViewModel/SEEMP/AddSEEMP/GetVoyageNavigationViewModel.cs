/*
 * Shows a list of SEEMP voyage detail rows for the user to complete, saves them, and then either
 * opens the add/approve view or closes. RefreshAsync fills the rows either directly from a
 * missing-record payload or by loading them for an SphId. Save sets every null numeric field to
 * zero, calls the data service, and its callback picks the next step from the response. The fields
 * _parameter, _sphId and _needToRefreshBrowsingPage are shared between refresh, save and close. On
 * close they decide whether a "RefreshSeempDetailsById" message is sent, and with which id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP
{
    public class GetVoyageNavigationViewModel : BaseNavigationViewModel
    {

        #region Private Field Members

        /// <summary>
        /// Set by RefreshAsync and read later by the save callback and by OnClosed; Cleanup sets it
        /// back to null.
        /// </summary>
        private Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter _parameter;
        /// <summary>
        /// Set to true when the view opens from a missing-record payload or when a save returns
        /// more missing data, and set to false after a complete save navigates away. OnClosed sends
        /// the refresh message only while it is true.
        /// </summary>
        private bool _needToRefreshBrowsingPage;
        /// <summary>
        /// True only while the save service call is running; CanClose reads it to block closing.
        /// </summary>
        private bool _isServiceExecuting;
        /// <summary>
        /// Fallback id for the close message when _parameter has no SphId; it is taken from the
        /// first missing row.
        /// </summary>
        private string _sphId;
        private SeempVoyageDetailCollection _seempVoyageDetails;

        private RelayCommand _saveCommand;
        private RelayCommand<SEEMPVoyageDetailViewModel> _navigateVoyageReportingCommand;

        #endregion Private Field Members

        #region Public Properties

        public SeempVoyageDetailCollection SeempVoyageDetails
        {
            get { return _seempVoyageDetails; }
            set
            {
                this.Set(() => this.SeempVoyageDetails, ref _seempVoyageDetails, value);
            }
        }

        public RelayCommand SaveCommand
        {
            // Created lazily. Its enabled state depends on NavigationContext.IsDirty, so
            // RaiseCommandChanges must run after edits to update it.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand<SEEMPVoyageDetailViewModel> NavigateVoyageReportingCommand
        {
            // Has no can-execute predicate; a null argument is ignored by NavigateVoyageReport.
            get { return _navigateVoyageReportingCommand ?? (_navigateVoyageReportingCommand = new RelayCommand<SEEMPVoyageDetailViewModel>(NavigateVoyageReport)); }
        }

        #endregion Public Properties

        #region Constructors

        public GetVoyageNavigationViewModel() : base("Generate Voyage", "Generate Voyage", new ResourceIcon()) 
        {
            // A collection is only created here in design mode; at runtime RefreshAsync supplies
            // it.
            if (IsInDesignMode)
            {
                this.SeempVoyageDetails = new SeempVoyageDetailCollection(true);
            }

            // OnClosed removes this handler itself, so it runs at most once per subscription.
            this.Closed += OnClosed;
        }

        #endregion Constructors

        #region Public Methods

        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not a SeempNavParameter yields null, and nothing is loaded.
            _parameter = parameter as SeempNavParameter;

            // If there is any missing voyage while generating report
            if (_parameter != null)
            {
                // A missing-record payload takes priority over the SphId branch below.
                var missingRecord = _parameter.SharedObj as SeempVoyageMissingRecord;
                if (missingRecord != null)
                {
                    // Rows are built from the payload's data, so no service fetch happens in this
                    // branch.
                    this.SeempVoyageDetails = new SeempVoyageDetailCollection(missingRecord.ColumnList, missingRecord.MissingVoyageData, this.NavigationContext);
                    // Any item edit re-evaluates SaveCommand through OnItemsPropertyChanged.
                    this.SeempVoyageDetails.ItemsPropertyChanged += OnItemsPropertyChanged;

                    _needToRefreshBrowsingPage = true;

                    if (missingRecord.MissingVoyageData != null && missingRecord.MissingVoyageData.Any())
                    {
                        // If MissingVoyageData is null or empty, _sphId keeps its previous value.
                        _sphId = missingRecord.MissingVoyageData.First().SphId;
                    }
                }

                else if (!String.IsNullOrWhiteSpace(_parameter.SphId))
                {
                    this.SeempVoyageDetails = new SeempVoyageDetailCollection(_parameter.SphId, true, this.NavigationContext);
                    this.SeempVoyageDetails.ItemsPropertyChanged += OnItemsPropertyChanged;

                    // Any earlier token is released before a new one is created for this load.
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    this.AddIsBusy();
                    await this.SeempVoyageDetails.RefreshItems(token);
                    this.RemoveIsBusy();
                }
            }
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                // Skipped until the command has been created, so this call never creates it.
                this._saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is refused while a save is in progress.
            return !_isServiceExecuting;
        }

        #endregion PublicMethods

        #region Private Methods

        private void OnClosed(object sender, System.EventArgs eventArg)
        {
            // The handler is removed first, so a repeated Closed event does not repeat the cleanup
            // or the message.
            this.Closed -= OnClosed;
            if (this.SeempVoyageDetails != null && this.SeempVoyageDetails.Any())
            {
                this.SeempVoyageDetails.CleanupItems();
            }

            // The parameter's SphId wins over _sphId. In the else branch _sphId is sent as it is,
            // even when it was never set.
            if (_needToRefreshBrowsingPage && _parameter != null && !String.IsNullOrWhiteSpace(_parameter.SphId))
            {
                Messenger.Default.Send(_parameter.SphId, "RefreshSeempDetailsById");
            }

            else if (_needToRefreshBrowsingPage)
            {
                Messenger.Default.Send(_sphId, "RefreshSeempDetailsById");
            }
        }

        /// <summary>
        /// A change to any property of any row re-evaluates the commands.
        /// </summary>
        private void OnItemsPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.RaiseCommandChanges();
        }

        private void NavigateVoyageReport(SEEMPVoyageDetailViewModel voyageDetail)
        {
            if (voyageDetail != null)
            {
                // The filter window runs from one month before PosDate1 to one month after
                // PosDate2, or after PosDate1 when PosDate2 is null, with time dropped. Example:
                // PosDate1 on the 15th at 10:00 and no PosDate2 gives the 15th of the previous
                // month to the 15th of the next month, both at midnight. If both dates are null,
                // both bounds are null.
                var voyageNavigation = this.VMService.ModuleNavigationService.VoyageReporting;

                // Navigate to voyage Reporting
                voyageNavigation.NavigateStart(new VoyageListParameter()
                {
                    FilterStartDate = voyageDetail.SvdPosDate1 == null ? null : voyageDetail.SvdPosDate1.Value.Date.AddMonths(-1),
                    FilterEndDate = voyageDetail.SvdPosDate2 == null && voyageDetail.SvdPosDate1 == null ? null : (voyageDetail.SvdPosDate2 == null ? voyageDetail.SvdPosDate1.Value.Date.AddMonths(1) : voyageDetail.SvdPosDate2.Value.Date.AddMonths(1)),
                    VesselDetail = new VesselPreview { Id = voyageDetail.VesId },
                    VesselId = voyageDetail.VesId,
                    PosId = voyageDetail.PosId
                });
            }
        }

        private bool CanSave()
        {
            // Save is enabled only while the navigation context reports unsaved changes.
            return this.NavigationContext != null && this.NavigationContext.IsDirty;
        }

        private void Save()
        {
            // A null or empty collection makes Save do nothing.
            if (this.SeempVoyageDetails != null && this.SeempVoyageDetails.Any())
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                var seempVoyageDetails = this.SeempVoyageDetails.Select(obj => obj.Entity).ToList();
                // Null numeric fields are set to zero before sending; see ResetDefaultValueToZero.
                ResetDefaultValueToZero(seempVoyageDetails);

                // The task is not awaited. The callback runs when the call completes, and a null
                // or unsuccessful response leaves the view open.
                var task = this.SaveSeempVoyageMissingDetailsAsync(seempVoyageDetails, token, response =>
                {
                    // A successful response with no MissingVoyageData means nothing is left to
                    // fill in, so the user moves on to the add/approve view with the SphId from
                    // the response.
                    if (_parameter != null && response != null && response.OperationSuccess && response.Result != null && response.Result.MissingVoyageData == null)
                    {
                        this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddApproveSEEMPNavigationView(new SeempNavParameter
                        {
                            VesselId = _parameter.VesselId,
                            SphId = response.Result.SphId,
                            CanEditView = true,
                            Status = _parameter.Status
                        });

                        // Cleared so that OnClosed does not send the refresh message after this
                        // navigation.
                        _needToRefreshBrowsingPage = false;
                        this.CloseAfterSave();
                    }

                    else if (response != null && response.OperationSuccess && response.Result != null && response.Result.MissingVoyageData != null )
                    {
                        if (this.SeempVoyageDetails != null && this.SeempVoyageDetails.Any())
                        {
                            this.SeempVoyageDetails.CleanupItems();
                        }

                        if (response.Result.MissingVoyageData.Any())
                        {
                            _sphId = response.Result.MissingVoyageData.First().SphId;
                        }

                        _needToRefreshBrowsingPage = true;
                        this.CloseAfterSave();
                    }
                });
            }
        }

        private async Task SaveSeempVoyageMissingDetailsAsync(List<SEEMPVoyageDetail> seempVoyageDetails, CancellationToken token, Action<UpdateResponse<SeempVoyageMissingRecord>> onCompleted)
        {
            // Raising command changes here lets CanClose and SaveCommand see the running call at
            // once.
            _isServiceExecuting = true;
            this.RaiseCommandChanges();

            UpdateResponse<SeempVoyageMissingRecord> response = null;

            this.AddIsBusy();

            try
            {
                response = await VMService.DataService.VesselSEEMPService.SaveSeempVoyageMissingDetails(seempVoyageDetails, true, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                // In finally so that the busy indicator and the executing flag are reset even on
                // cancellation or error.
                this.RemoveIsBusy();
                _isServiceExecuting = false;
                this.RaiseCommandChanges();
            }

            // Runs after the finally block, so _isServiceExecuting is already false when the
            // callback closes the view.
            if (onCompleted != null)
            {
                onCompleted(response);
            }
        }

        /// <summary>
        /// Changes only null values: a null SvdSlip becomes 0, while a value of 3.5 is left as it
        /// is. Each property is listed by hand, so a new nullable field needs its own line here.
        /// </summary>
        private void ResetDefaultValueToZero(List<SEEMPVoyageDetail> seempVoyageDetails)
        {
            seempVoyageDetails.ForEach(seempVoyageDetail =>
            {
                seempVoyageDetail.SvdAeFuelCon = seempVoyageDetail.SvdAeFuelCon ?? 0;
                seempVoyageDetail.SvdAePwrOut = seempVoyageDetail.SvdAePwrOut ?? 0;
                seempVoyageDetail.SvdAerunHrs = seempVoyageDetail.SvdAerunHrs ?? 0;
                seempVoyageDetail.SvdAncHrs = seempVoyageDetail.SvdAncHrs ?? 0;
                seempVoyageDetail.SvdBall = seempVoyageDetail.SvdBall ?? 0;
                seempVoyageDetail.SvdBoilFuelCons = seempVoyageDetail.SvdBoilFuelCons ?? 0;
                seempVoyageDetail.SvdBreakHrs = seempVoyageDetail.SvdBreakHrs ?? 0;
                seempVoyageDetail.SvdCargo = seempVoyageDetail.SvdCargo ?? 0;
                seempVoyageDetail.SvdDisEngine = seempVoyageDetail.SvdDisEngine ?? 0;
                seempVoyageDetail.SvdDistPassage = seempVoyageDetail.SvdDistPassage ?? 0;
                seempVoyageDetail.SvdDoFuelCons = seempVoyageDetail.SvdDoFuelCons ?? 0;
                seempVoyageDetail.SvdDrft = seempVoyageDetail.SvdDrft ?? 0;
                seempVoyageDetail.SvdFoFuelCons = seempVoyageDetail.SvdFoFuelCons ?? 0;
                seempVoyageDetail.SvdGoFuelCons = seempVoyageDetail.SvdGoFuelCons ?? 0;
                seempVoyageDetail.SvdLngFuelCons = seempVoyageDetail.SvdLngFuelCons ?? 0;
                seempVoyageDetail.SvdLsfoFuelCons = seempVoyageDetail.SvdLsfoFuelCons ?? 0;
                seempVoyageDetail.SvdMeFuelCon = seempVoyageDetail.SvdMeFuelCon ?? 0;
                seempVoyageDetail.SvdMePwrOut = seempVoyageDetail.SvdMePwrOut ?? 0;
                seempVoyageDetail.SvdMerunHrs = seempVoyageDetail.SvdMerunHrs ?? 0;
                seempVoyageDetail.SvdNoRecs = seempVoyageDetail.SvdNoRecs ?? 0;
                seempVoyageDetail.SvdPropEng = seempVoyageDetail.SvdPropEng ?? 0;
                seempVoyageDetail.SvdPropPitch = seempVoyageDetail.SvdPropPitch ?? 0;
                seempVoyageDetail.SvdRevPer1000 = seempVoyageDetail.SvdRevPer1000 ?? 0;
                seempVoyageDetail.SvdShftPwrOut = seempVoyageDetail.SvdShftPwrOut ?? 0;
                seempVoyageDetail.SvdShftRunHrs = seempVoyageDetail.SvdShftRunHrs ?? 0;
                seempVoyageDetail.SvdSlip = seempVoyageDetail.SvdSlip ?? 0;
                seempVoyageDetail.SvdSludge = seempVoyageDetail.SvdSludge ?? 0;
                seempVoyageDetail.SvdTrmStrn = seempVoyageDetail.SvdTrmStrn ?? 0;
                seempVoyageDetail.SvdTurbPwrOut = seempVoyageDetail.SvdTurbPwrOut ?? 0;
                seempVoyageDetail.SvdTurbRunHrs = seempVoyageDetail.SvdTurbRunHrs ?? 0;
                seempVoyageDetail.SvdVoyHrs = seempVoyageDetail.SvdVoyHrs ?? 0;
                seempVoyageDetail.SvdWindDir = seempVoyageDetail.SvdWindDir ?? 0;
                seempVoyageDetail.SvdWindForce = seempVoyageDetail.SvdWindForce ?? 0;
            });
        }

        #endregion Private Methods

        #region Cleanup

        /// <summary>
        /// Cleans up and drops the voyage collection and the navigation parameter before the base
        /// cleanup; the collection's CleanupItems call is made in OnClosed, not here.
        /// </summary>
        public override void Cleanup()
        {
            _parameter = null;
            if (this.SeempVoyageDetails != null)
            {
                this.SeempVoyageDetails.Cleanup();
                this.SeempVoyageDetails = null;
            }
       
            base.Cleanup();
        }

        #endregion Cleanup
    }

}
