/*
 * Shows the invalid crew allotments for one pay period in a tab, and lets the user re-sync them or
 * open a crew member's contract. Refresh takes a dictionary holding the pay header and vessel id,
 * keeps the pay id, and starts GetAllotmentErrors, which replaces the list with a fresh view-model
 * collection. SyncAllotments calls the sync service for the same pay id, alerts the outcome and
 * reloads the list. The pay id, header and vessel id set by Refresh are shared state that the sync
 * and navigation commands read, so Refresh must run first.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class AllotmentErrorTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Set on every Refresh that gets a dictionary; NavigateToCrewContract does nothing while
        /// it is null or blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Copied from the header's PayId; both the load and the sync are skipped while it is
        /// blank.
        /// </summary>
        private string _payId;
        /// <summary>
        /// Kept so SyncAllotments can put the pay period into its alert text.
        /// </summary>
        private CrewAllotmentDetailsResponse _header;
        #endregion

        #region Properties

        private string _headerCurrency;
        public string HeaderCurrency
        {
            get => this._headerCurrency;
            set => Set(() => HeaderCurrency, ref this._headerCurrency, value);
        }

        /// <summary>
        /// Stays null at runtime until the first non-empty load assigns it, which is why ClearList
        /// and Cleanup check for null.
        /// </summary>
        private SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel> _allotmentDetailsList;
        public SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel> AllotmentDetailsList
        {
            get => this._allotmentDetailsList;
            set => Set(() => AllotmentDetailsList, ref this._allotmentDetailsList, value);
        }
        #endregion

        #region Commands

        private RelayCommand _syncAllotmentsCommand;
        /// <summary>
        /// Created on first access and cleared in Cleanup, so a later access builds a new command.
        /// </summary>
        public RelayCommand SyncAllotmentsCommand { get => this._syncAllotmentsCommand ?? (this._syncAllotmentsCommand = new RelayCommand(this.SyncAllotments)); }

        private RelayCommand<CrewInvalidAllotmentDetailViewModel> _navigateToCrewContractCommand;
        public RelayCommand<CrewInvalidAllotmentDetailViewModel> NavigateToCrewContractCommand { get => this._navigateToCrewContractCommand ?? (this._navigateToCrewContractCommand = new RelayCommand<CrewInvalidAllotmentDetailViewModel>(this.NavigateToCrewContract)); }

        #endregion

        #region Initases

        public AllotmentErrorTabViewModel(INavigationContext context)
            : base(context, "ALLOTMENTS ERROR", true, false)
        {
        }

        /// <summary>
        /// Parameterless constructor for the designer; outside design mode it leaves the list null.
        /// </summary>
        public AllotmentErrorTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "ALLOTMENTS ERROR", true, false)
        {
            if (this.IsInDesignMode)
            {
                this.AllotmentDetailsList = new SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel>();
                this.AllotmentDetailsList.Add(new CrewInvalidAllotmentDetailViewModel(new CrewInvalidAllotmentDetail()
                {
                    BNFAccountName = "test",
                    CrwSurname = "Z",
                    CrwForeName = "Y",
                    CrwMiddleNames = "X"
                }, this.NavigationContext));
            }
        }
        #endregion

        #region Functions
        public override void Refresh(object parameter)
        {
            // Any parameter that is not a dictionary empties the list and leaves the stored ids as
            // they were.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> keys = parameter as Dictionary<string, object>;
                // Both keys are read by indexer, so the dictionary is expected to contain
                // "CrewDetail" and "VesselId"; a value of another type becomes null through the as
                // casts.
                this._header = keys["CrewDetail"] as CrewAllotmentDetailsResponse;
                this._vesselId = keys["VesselId"] as string;
                if (this._header != null)
                {
                    this.ClearList();
                    this.HeaderCurrency = this._header.ClientCurr;
                    this._payId = this._header.PayId;
                    if (!string.IsNullOrWhiteSpace(this._payId))
                    {
                        // The returned task is kept but not awaited, so Refresh returns while the
                        // list is still loading.
                        var t = GetAllotmentErrors();

                    }
                }
                else
                {
                    this.ClearList();
                }
            }
            else
            {
                this.ClearList();
            }
        }

        private void NavigateToCrewContract(CrewInvalidAllotmentDetailViewModel selectedCrew)
        {
            // Needs both a row and a vessel id; the dictionary keys built here are the ones the
            // earnings-and-contributions dialog receives, with RankId passed as null.
            if (selectedCrew != null && !string.IsNullOrWhiteSpace(this._vesselId))
            {
                Dictionary<string, object> keys = new Dictionary<string, object>();
                keys.Add("VesselId", this._vesselId);
                keys.Add("CrweId", selectedCrew.CrwId);
                keys.Add("SetId", selectedCrew.SetId);
                keys.Add("ContractId", selectedCrew.Contract);
                keys.Add("RankId", null);
                VMService.ModuleNavigationService.GrossPayroll.NavigateToEarningsAndContributionsDialogView(NavigationContext, keys);
            }
        }
        /// <summary>
        /// async void because it is bound to a RelayCommand; every step after the await runs once
        /// the service call completes.
        /// </summary>
        private async void SyncAllotments()
        {
            if (!string.IsNullOrWhiteSpace(this._payId))
            {
                string errorMessage = null;
                AddIsBusy();
                try
                {
                    errorMessage = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncInvalidAllotmentsForPayId(this._payId,
                                                          CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { return; }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or blank message from the service counts as success; any text is reported
                // as a generic error, not shown as is.
                if (string.IsNullOrWhiteSpace(errorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, $"Invalid allotments synced successfully for pay period {this._header.PayPeriod}.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Error occurred in sync process of invalid allotments for pay period {this._header.PayPeriod}.");
                }

                // The list is reloaded after both success and error, so it always reflects the
                // server state after the sync attempt.
                await GetAllotmentErrors();
            }
        }

        private void ClearList()
        {
            if (this.AllotmentDetailsList != null)
            {
                this.AllotmentDetailsList.Clear();
            }
        }

        /// <summary>
        /// Clears the current rows first, so on cancellation or an empty result the tab shows an
        /// empty list rather than stale rows.
        /// </summary>
        private async System.Threading.Tasks.Task GetAllotmentErrors()
        {
            this.ClearList();

            List<CrewInvalidAllotmentDetail> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewInvalidAllotment(this._payId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Assigns a new collection instead of adding to the old one, raising a property
                // change so the view rebinds.
                this.AllotmentDetailsList = new SpecialisedObservableCollection<CrewInvalidAllotmentDetailViewModel>(result.Select(x => new CrewInvalidAllotmentDetailViewModel(x, this.NavigationContext, false)));
            }
        }
        #endregion

        #region Dispose
        public override void Cleanup()
        {
            this._syncAllotmentsCommand = null;
            this._navigateToCrewContractCommand = null;

            // The list's own Cleanup runs before the reference is dropped, and the base cleanup
            // runs last.
            if (this.AllotmentDetailsList != null)
            {
                this.AllotmentDetailsList.Cleanup();
                this.AllotmentDetailsList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
