/*
 * Drives a dialog for adding or editing one vessel's insurance claim. RefreshAsync first loads the
 * claim-type and system-area lists in parallel. It then reads a dictionary parameter and either
 * loads an existing claim by id, switching the title to edit mode, or creates a new claim, and
 * finally loads the vessel header. The two port lookups built in Initialise report selections
 * through callbacks that write port identifiers into the claim. The save command is enabled only
 * while the claim is dirty. Save copies the dialog's state onto the entity, and a successful save
 * event clears dirty flags, closes the dialog and broadcasts the claim id. Cleanup unhooks the
 * handler and releases child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Claims
{
    public class ClaimsDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// _vesselId and _insuranceClaimId are assigned only in RefreshAsync from the parameter
        /// dictionary. A blank claim id selects the add path there.
        /// </summary>
        private string _vesselId = null;
        private string _insuranceClaimId = null;
        private string _accountingCompanyId = null;
        private string _vesselName = null;
        /// <summary>
        /// Handlers are attached and removed both through this field and through the InsuranceClaim
        /// property, which refer to the same object.
        /// </summary>
        private InsuranceClaimViewModel insuranceClaim = null;
        private SpecialisedObservableCollection<InsuranceType> _claimTypesList = null;
        private InsuranceType _selectedClaimType = null;
        private SpecialisedObservableCollection<RiskAssessmentAreaLite> _systemAreaList = null;
        private PortLookupControlViewModel _portLookupControl = null;
        private PortDetail _selectedPort = null;
        private PortLookupControlViewModel _toPortLookupControl = null;
        private PortDetail _selectedToPort = null;
        private bool _isAtSeaChecked = false;
        private string _where = null;
        /// <summary>
        /// Despite its name, this is set to true when the loaded claim's NumberAux has non-blank
        /// text. It keeps its default of false for new claims.
        /// </summary>
        private bool _isNumberAuxNull = false;
        private VesselHeaderDetailViewModel _vesselHeaderDetail = null;

        #endregion Private Variables

        #region Public Properties
        public string AccountingCompanyId
        {
            get
            {
                return _accountingCompanyId;
            }
            set
            {
                Set(() => AccountingCompanyId, ref _accountingCompanyId, value);
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        public InsuranceClaimViewModel InsuranceClaim
        {
            get
            {
                return insuranceClaim;
            }
            set
            {
                Set(() => InsuranceClaim, ref insuranceClaim, value);
            }
        }
        public SpecialisedObservableCollection<InsuranceType> ClaimTypesList
        {
            get
            {
                return _claimTypesList;
            }
            set
            {
                Set(() => ClaimTypesList, ref _claimTypesList, value);
            }
        }
        public InsuranceType SelectedClaimType
        {
            get
            {
                return _selectedClaimType;
            }
            set
            {
                Set(() => SelectedClaimType, ref _selectedClaimType, value);
            }
        }

        public SpecialisedObservableCollection<RiskAssessmentAreaLite> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }
        public PortLookupControlViewModel PortLookupControl
        {
            get
            {
                return _portLookupControl;
            }
            set
            {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }
        public PortDetail SelectedPort
        {
            get
            {
                return _selectedPort;
            }
            set
            {
                Set(() => SelectedPort, ref _selectedPort, value);
            }
        }
        public PortLookupControlViewModel ToPortLookupControl
        {
            get
            {
                return _toPortLookupControl;
            }
            set
            {
                Set(() => ToPortLookupControl, ref _toPortLookupControl, value);
            }
        }
        public PortDetail SelectedToPort
        {
            get
            {
                return _selectedToPort;
            }
            set
            {
                Set(() => SelectedToPort, ref _selectedToPort, value);
            }
        }
        public bool IsAtSeaChecked
        {
            get
            {
                return _isAtSeaChecked;
            }
            set
            {
                // Set returns true only on an actual change, so the claim is touched only then.
                // InsuranceClaim must already exist, which is why the design-time constructor
                // assigns it before IsAtSeaChecked.
                if (Set(() => IsAtSeaChecked, ref _isAtSeaChecked, value))
                {
                    InsuranceClaim.AtSea = value;
                }
            }
        }

        public string Where
        {
            get
            {
                return _where;
            }
            set
            {
                // The value is mirrored into the claim only on a real change, and the claim must
                // be non-null when this runs. GetInsuranceClaimByIdForEditAsync reads this
                // property, not the claim's Where, when it starts a port search.
                if (Set(() => Where, ref _where, value))
                {
                    InsuranceClaim.Where = value;
                }
            }
        }

        public bool IsNumberAuxNull
        {
            get
            {
                return _isNumberAuxNull;
            }
            set
            {
                Set(() => IsNumberAuxNull, ref _isNumberAuxNull, value);
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        #endregion Public Properties

        #region Commands

        private RelayCommand _saveCommand = null;
        /// <summary>
        /// The command is created lazily with CanSave as its guard. It is re-evaluated when
        /// RaiseCommandChanges runs, which happens on every claim property change once the handler
        /// is attached.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                    _saveCommand = new RelayCommand(Save, CanSave);
                return _saveCommand;
            }
        }

        private RelayCommand _navigateInsuranceVesselCommand;
        public RelayCommand NavigateInsuranceVesselCommand
        {
            get
            {
                return _navigateInsuranceVesselCommand ?? (_navigateInsuranceVesselCommand = new RelayCommand(NavigateInsuranceVessel));
            }
        }

        #endregion Commands

        #region Constructor

        /// <summary>
        /// The base title and description start as "Add Claim". RefreshAsync replaces them when a
        /// claim id is supplied.
        /// </summary>
        public ClaimsDialogViewModel() : base("Add Claim", "Add Claim")
        {
            int costs = 125;

            // Only the designer gets sample data. At runtime the constructor leaves every field
            // null until Initialise and RefreshAsync run.
            if (IsInDesignMode)
            {
                INavigationContext navContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                this.AccountingCompanyId = "3696";
                this.VesselName = "SAMPLE VESSEL";
                this.InsuranceClaim = new InsuranceClaimViewModel(new InsuranceClaim { Title = "Insurance Title", Name = "Insurance Name", Number = "Claim1234679", AccNumber = "Account12345679", Date = DateTime.Now.AddDays(-5), OpenDate = DateTime.Now.AddDays(-10), ClosedDate = DateTime.Now, Description = "Test comments", Costs = costs, Where = "Navi Mumbai", NumberAux = "Test1" }, navContext);
                this.IsAtSeaChecked = true;
                this.PortLookupControl = new PortLookupControlViewModel(navContext, new PortLookupWrapper(new PortDetail()), string.Empty) { SelectedItem = new PortLookupWrapper(new PortDetail { CountryCode = "JPN", PortName = "Heekoshi", PortIdentifier = "JPN" }) };
                this.ToPortLookupControl = new PortLookupControlViewModel(navContext, new PortLookupWrapper(new PortDetail()), string.Empty) { SelectedItem = new PortLookupWrapper(new PortDetail { CountryCode = "JPN", PortName = "Heekoshi", PortIdentifier = "JPN" }) };
                this.ClaimTypesList = new SpecialisedObservableCollection<InsuranceType>();
                this.ClaimTypesList.Add(new InsuranceType { Description = "H&M" });
                this.SelectedClaimType = this.ClaimTypesList.FirstOrDefault();
                this.SystemAreaList = new SpecialisedObservableCollection<RiskAssessmentAreaLite>();
                this.SystemAreaList.Add(new RiskAssessmentAreaLite { Name = "System Area" });
            }
        }

        #endregion Constructor

        #region Data Initialisation        

        /// <summary>
        /// Creates the from and to port lookups.
        /// </summary>
        protected override void Initialise()
        {
            // Each lookup gets a selection callback. Both must exist before RefreshAsync's edit
            // path, which calls SearchCommand and UpdateSelectionFromId on them.
            this.PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, OnSelectedPortChanged);
            this.ToPortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, OnSelectedToPortChanged);

            base.Initialise();
        }

        /// <summary>
        /// Refreshes data in view model. Should only be used for refreshing if data is already loaded once
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // The lookups run before the parameters are read. Each loader skips its fetch when its
            // list is already non-null, so later refreshes reuse the first lists.
            await GetDropDownData();

            var param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                // The indexer throws if a key is absent. A null value converts to an empty string,
                // so a null ClaimId falls into the new-claim branch.
                this.AccountingCompanyId = Convert.ToString(param["AccountingCompanyId"]);
                this._vesselId = Convert.ToString(param["VesselId"]);
                this._insuranceClaimId = Convert.ToString(param["ClaimId"]);
                if (!string.IsNullOrWhiteSpace(this._insuranceClaimId))
                {
                    this.Title = "Edit Claim";
                    this.Description = "Edit Claim";
                    await GetInsuranceClaimByIdForEditAsync(this._insuranceClaimId);
                }
                else
                {
                    // The property-changed handler is attached only after GetData completes, so
                    // changes made while loading do not refresh the commands.
                    this.InsuranceClaim = new InsuranceClaimViewModel(base.NavigationContext, false) { VesId = _vesselId, CoyId = AccountingCompanyId };
                    await this.InsuranceClaim.GetData();
                    this.insuranceClaim.PropertyChanged += InsuranceClaim_PropertyChanged;
                }
                // This runs on both paths and needs InsuranceClaim to be non-null. CanSave later
                // depends on the claim's IsDirty flag.
                InsuranceClaim.SetStartMarkDirty();
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                {
                    await GetVesselHeaderDetail(this._vesselId);
                }
            }
        }

        /// <summary>
        /// Adds re-evaluation of the save command to the base command refresh. RemoveIsBusy is not
        /// involved.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override void Close()
        {
            if (this.InsuranceClaim != null && this.InsuranceClaim.Entity != null && this.InsuranceClaim.IsDirty)
            {
                this.InsuranceClaim.ClearIsDirty();
            }
            base.Close();
        }
        #endregion Data Initialisation
        #region Private Methods

        /// <summary>
        /// Gets the vessel header detail.
        /// </summary>
        /// <param name="vesselId">The vessel identifier.</param>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is built once and reused across refreshes, and only its
            // VesselId changes.
            if (this.VesselHeaderDetail == null)
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(base.NavigationContext, this.ID);

            this.VesselHeaderDetail.VesselId = vesselId;
            // The busy counter is raised here and always lowered in finally, even if RefreshDetail
            // throws.
            base.AddIsBusy();
            try
            {
                await this.VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                base.RemoveIsBusy();
            }
        }
        /// <summary>
        /// Invoked when insurance claim propert changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void InsuranceClaim_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Gets the drop down data.
        /// </summary>
        private async Task GetDropDownData()
        {

            base.AddIsBusy();

            // The previous token is released before a new one is created.
            // GetInsuranceClaimByIdForEditAsync later picks up this same token through
            // GetCurrentCancellationToken.
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();

            try
            {

                // Both fetches run concurrently. Cancellation is already swallowed inside each
                // loader, and the catch here covers any that escapes.
                await Task.WhenAll(GetClaimTypeAsync(token), GetSystemAreaAsync(token));

            }
            catch (OperationCanceledException) { }

            finally
            {
                base.RemoveIsBusy();
            }
        }


        /// <summary>
        /// Gets the System Area asynchronous.
        /// </summary>
        private async Task GetSystemAreaAsync(CancellationToken token)
        {

            // The fetch happens once per instance. A cancelled, null or empty result still yields
            // an empty collection built with NavigationContext, so the list becomes non-null and
            // is never fetched again. For example, a fetch returning zero areas leaves an empty
            // list permanently.
            if (SystemAreaList == null)
            {
                List<RiskAssessmentAreaLite> systemAreas = null;
                try
                {
                    systemAreas = await VMService.DataService.VesselServiceCoreAPI.GetRiskAssessmentAreas(_vesselId, token);
                }
                catch (OperationCanceledException) { }

                if (systemAreas != null && systemAreas.Any())
                {
                    SystemAreaList = new SpecialisedObservableCollection<RiskAssessmentAreaLite>(systemAreas);
                }
                else
                {
                    SystemAreaList = new SpecialisedObservableCollection<RiskAssessmentAreaLite>(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Gets the Claim Type asynchronous.
        /// </summary>
        private async Task GetClaimTypeAsync(CancellationToken token)
        {

            // This follows the same once-only rule as the system areas. A cancelled or empty
            // lookup leaves an empty, non-null ClaimTypesList, so later refreshes do not retry.
            if (ClaimTypesList == null)
            {
                List<InsuranceType> claimTypes = null;
                try
                {
                    claimTypes = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceTypeLookup(token);
                }
                catch (OperationCanceledException) { }

                if (claimTypes != null && claimTypes.Any())
                {
                    ClaimTypesList = new SpecialisedObservableCollection<InsuranceType>(claimTypes);
                }
                else
                {
                    ClaimTypesList = new SpecialisedObservableCollection<InsuranceType>(NavigationContext);
                }

            }
        }
        /// <summary>
        /// Called by the from-port lookup. A null wrapper or entity clears SelectedPort but leaves
        /// the claim's PortFrom unchanged; Save later copies SelectedPort, including null, onto the
        /// entity.
        /// </summary>
        private void OnSelectedPortChanged(PortLookupWrapper selectedPort)
        {
            if (selectedPort != null && selectedPort.Entity != null)
            {
                SelectedPort = selectedPort.Entity;

            }
            else
            {
                SelectedPort = null;
            }
            if (InsuranceClaim != null && InsuranceClaim.Entity != null && SelectedPort != null)
            {
                InsuranceClaim.PortFrom = SelectedPort.PortIdentifier;
            }
        }

        private void OnSelectedToPortChanged(PortLookupWrapper selectedToPort)
        {
            if (selectedToPort != null && selectedToPort.Entity != null)
            {
                SelectedToPort = selectedToPort.Entity;

            }
            else
            {
                SelectedToPort = null;
            }
            // Unlike the from-port callback, this does not require the claim's Entity to be
            // non-null before writing PortTo.
            if (InsuranceClaim != null && SelectedToPort != null)
            {
                InsuranceClaim.PortTo = SelectedToPort.PortIdentifier;
            }
        }
        /// <summary>
        /// Gets the insurance claim by identifier for edit asynchronous.
        /// </summary>
        /// <param name="insuranceClaimId"></param>
        /// <returns></returns>
        private async Task GetInsuranceClaimByIdForEditAsync(string insuranceClaimId)
        {
            InsuranceClaim insuranceClaimDetail = null;

            base.AddIsBusy();
            // The token is the one GetDropDownData created earlier in the same RefreshAsync call.
            CancellationToken token = base.GetCurrentCancellationToken();

            // If the call is cancelled, insuranceClaimDetail stays null and the block below is
            // skipped. InsuranceClaim then remains unset.
            try
            {
                insuranceClaimDetail = await VMService.DataService.VesselServiceCoreAPI.GetInsuranceClaimByIdForEdit(insuranceClaimId, token);
            }
            catch (OperationCanceledException) { }

            finally
            {
                base.RemoveIsBusy();
            }

            if (insuranceClaimDetail != null)
            {
                InsuranceClaim = new InsuranceClaimViewModel(insuranceClaimDetail, base.NavigationContext, false);
                await this.InsuranceClaim.GetData();
                this.insuranceClaim.PropertyChanged += InsuranceClaim_PropertyChanged;
                // With no stored from-port, a port search runs on the dialog's Where text.
                // Otherwise the from-port is selected by id, and a stored to-port also ticks
                // IsAtSeaChecked, which writes AtSea back to the claim through its setter.
                if (String.IsNullOrEmpty(insuranceClaimDetail.PortFrom))
                {
                    this.PortLookupControl.SearchCommand.Execute(Where);
                }
                else
                {
                    await this.PortLookupControl.UpdateSelectionFromId(insuranceClaimDetail.PortFrom);
                    if (!String.IsNullOrEmpty(insuranceClaimDetail.PortTo))
                    {
                        IsAtSeaChecked = true;
                        await this.ToPortLookupControl.UpdateSelectionFromId(insuranceClaimDetail.PortTo);
                    }

                }
                this.IsNumberAuxNull = string.IsNullOrWhiteSpace(this.InsuranceClaim.NumberAux) ? false : true;
                this.InsuranceClaim.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        private bool CanSave()
        {
            // Save is possible only when a claim with an entity exists and reports changes. A null
            // claim or entity returns false.
            if (this.InsuranceClaim != null && this.InsuranceClaim.Entity != null && this.InsuranceClaim.IsDirty)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Invoked whenever the SaveCommand is executed
        /// </summary>
        private void Save()
        {
            // Nothing is changed or saved if validation fails.
            if (this.InsuranceClaim.Validate())
            {
                if (!string.IsNullOrWhiteSpace(this.InsuranceClaim.Entity.Name))
                { this.InsuranceClaim.Entity.Name = this.InsuranceClaim.Entity.Name.Trim(); }
                // Name is already trimmed above. For example, a 60-character name gives a Title of
                // its first 50 characters, a 30-character name is copied whole, and a blank name
                // is copied unchanged.
                this.InsuranceClaim.Entity.Title = (string.IsNullOrWhiteSpace(this.InsuranceClaim.Entity.Name) || this.InsuranceClaim.Entity.Name.Trim().Length <= 50) ? this.InsuranceClaim.Entity.Name : this.InsuranceClaim.Entity.Name.Substring(0, 50);
                this.InsuranceClaim.Entity.CoyId = _accountingCompanyId;
                this.InsuranceClaim.Entity.VesId = _vesselId;
                this.InsuranceClaim.Entity.VesName = this.VesselName;
                this.InsuranceClaim.Entity.AtSea = IsAtSeaChecked;
                // The port ids come from the current selections and override whatever the
                // callbacks wrote earlier. A cleared selection stores null.
                this.InsuranceClaim.Entity.PortFrom = SelectedPort != null ? SelectedPort.PortIdentifier : null;
                this.InsuranceClaim.Entity.PortTo = SelectedToPort != null ? SelectedToPort.PortIdentifier : null;
                this.InsuranceClaim.Entity.IsDeleted = false;
                // The task is not awaited. The dialog closes from InsuranceClaim_SaveExecuted
                // rather than here.
                var t = SaveAsync();
            }
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private async Task SaveAsync()
        {
            base.AddIsBusy();
            // Closing and broadcasting are driven by the SaveExecuted event, not by the awaited
            // Save call.
            this.InsuranceClaim.SaveExecuted += InsuranceClaim_SaveExecuted;

            try
            {
                await this.InsuranceClaim.Save();
            }
            catch (OperationCanceledException) { }
            finally { base.RemoveIsBusy(); }
        }

        /// <summary>
        /// Invoked after saving the InsuranceClaim details
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void InsuranceClaim_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            // Only an event whose Data is true counts as success. Null args or false leave the
            // dialog open and dirty.
            if (eventArgs != null && eventArgs.Data == true)
            {
                ClearAllIsDirty();
                base.CloseAfterSave();
                if (this.InsuranceClaim != null)
                {
                    // The claim id is broadcast with the "UpdateSideListItem" token, so only
                    // recipients registered for that token receive it.
                    Messenger.Default.Send<string>(InsuranceClaim.Id, "UpdateSideListItem"); //Update the side list item
                }
            }
        }

        /// <summary>
        /// Navigates the insurance vessel.
        /// </summary>
        private void NavigateInsuranceVessel()
        {
            // Does nothing without a vessel id. Otherwise it opens the vessel detail view with the
            // insurance tab selected.
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                var parameters = new Dictionary<string, object>() { { "VesselId", _vesselId }, { "IsInsuranceTabSelected", true } };
                VMService.ModuleNavigationService.Vessel.NavigateVesselDetailView(parameters);
            }
        }

        /// <summary>
        /// Clears isDirty on the navigation context and its parent.
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Only this context and its immediate parent are cleared. Any higher ancestors keep
            // their dirty state.
            if (base.NavigationContext != null)
            {
                base.NavigationContext.ClearIsDirty();

                if (base.NavigationContext.ParentNavigationContext != null)
                {
                    base.NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
        }
        #endregion Private Methods

        #region Cleanup
        /// <summary>
        /// The claim's handler is removed before its Cleanup so it cannot call back into this
        /// instance. The vessel header is released through its field, which raises no change
        /// notification, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _saveCommand = null;

            if (this.InsuranceClaim != null)
            {
                this.InsuranceClaim.PropertyChanged -= InsuranceClaim_PropertyChanged;
                this.InsuranceClaim.Cleanup();
                this.InsuranceClaim = null;
            }
            if (this.ClaimTypesList != null)
            {
                this.ClaimTypesList.Clear();
                this.ClaimTypesList = null;
            }
            if (this.SelectedClaimType != null)
            {
                this.SelectedClaimType = null;
            }
            if (this.SystemAreaList != null)
            {
                this.SystemAreaList.Clear();
                this.SystemAreaList = null;
            }
            if (this.PortLookupControl != null)
            {
                this.PortLookupControl.Cleanup();
                this.PortLookupControl = null;
            }
            if (this.SelectedPort != null)
            {
                this.SelectedPort = null;
            }
            if (this.ToPortLookupControl != null)
            {
                this.ToPortLookupControl.Cleanup();
                this.ToPortLookupControl = null;
            }
            if (this.SelectedToPort != null)
            {
                this.SelectedToPort = null;
            }
            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }            
            _navigateInsuranceVesselCommand = null;
            base.Cleanup();
        }

        #endregion Cleanup
    }
}
