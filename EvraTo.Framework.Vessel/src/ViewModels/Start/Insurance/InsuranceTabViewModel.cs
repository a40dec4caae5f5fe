/*
 * Edits a vessel's insurance details in a tab. Refresh starts two loads at once that share one
 * cancellation token: one fetches the editable insurance entity and one fetches the tab's
 * read-only details, and the tab stays busy until both finish. The loaded entity is wired to
 * SaveExecuted and PropertyChanged handlers, so any change in the entity or its Vessel makes Save
 * and Cancel re-check whether they are enabled. Both commands need the entity or its vessel to be
 * dirty. Save fills in a missing vessel id and delegates to the entity, a successful save clears
 * the dirty state and broadcasts an update, and Cancel clears the dirty state and reloads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModelBase.Insurance;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Insurance
{
    /// <summary>
    /// VesselInsurance Tab View model
    /// </summary>
    public class InsuranceTabViewModel : TabItemViewModel<VesselPreviewViewModel>
    {

        #region Private Variables

        /// <summary>
        /// Replaced after each load with a loaded or empty view model, and a change makes the
        /// commands re-check their state.
        /// </summary>
        private VesselInsuranceTabDetailsResponseViewModel _insuranceDetails;
        private EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselExtraInfoDetailsViewModel _entity;
        /// <summary>
        /// Read once in the runtime constructor, and the design constructor sets it to false.
        /// </summary>
        private bool _hasRights;
        /// <summary>
        /// Created on first use by the property getter and released in Cleanup, so reading the
        /// property after Cleanup builds a new command.
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the vessel insurance detailis
        /// </summary>
        public VesselInsuranceTabDetailsResponseViewModel InsuranceDetails
        {
            get
            {
                return _insuranceDetails;
            }
            set
            {
                // Commands re-check their state only when Set reports that the value actually
                // changed.
                if (Set(() => InsuranceDetails, ref _insuranceDetails, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        /// <summary>
        /// Gets or sets the vessel extra info details
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselExtraInfoDetailsViewModel Entity
        {
            get
            {
                return _entity;
            }
            set
            {
                // Swapping the entity can change the results of CanSave and CanCancel, because
                // both depend on Entity.
                if (Set(() => Entity, ref _entity, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Get or Set whether user has right to edit the insurance details
        /// </summary>
        public bool HasRights
        {
            get
            {
                return _hasRights;
            }
            set
            {
                // Not used by CanSave or CanCancel; it is only exposed as a property.
                Set(() => HasRights, ref _hasRights, value);
            }
        }

        /// <summary>
        /// Gets the EntitySaveCommand to save the entity.
        /// </summary>
        public RelayCommand SaveCommand
        {
            // CanSave is stored as the predicate and is evaluated again whenever
            // RaiseCanExecuteChanged is called on this command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        /// <summary>
        /// Gets the CancelCommand to cancel the entity.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        #endregion

        #region constructor
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="navigationContext"></param>
        public InsuranceTabViewModel(INavigationContext navigationContext)
            : base(navigationContext, "INSURANCE")
        {
            // The permission flag comes from a security key in the "Vessel" module and is read
            // only here, so the value is fixed for the life of this instance.
            HasRights = VMService.ModuleService.GetSecurityKey("Vessel", "D5D529BA-13C2-4F38-A272-B34A8215FEF7").Permission;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public InsuranceTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "")
        {

            // These local sample values are reused across several design fields; for example,
            // HMAmount 10 feeds both VesInsHmAmount and VesInsLhDaily.
            int HMAmount = 10;
            int HMIncrValue = 25;
            int HMTLV = 50;
            int HMDeductible = 15;
            int HMDaysoc = 30;
            int loh = 100;
            // All sample data below is built only when a designer hosts the view.
            if (IsInDesignMode)
			{
                HasRights = false;
                Entity = new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselExtraInfoDetailsViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                Entity.InsurancePlacedByList = new SpecialisedObservableCollection<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy> { EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy.Owner,
                    EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy.Manager};

                Entity.VesInsBy = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy.Manager);
                Entity.VesInsHmAmount = HMAmount;
                Entity.VesInsIncrValue = HMIncrValue;
                Entity.VesInsTlv = HMTLV;
                Entity.VesInsHmDeduct = HMDeductible;
                Entity.VesInsWarRisk = HMDaysoc;
                Entity.VesInsLhAmount = loh;
                Entity.VesInsLhDaily = HMAmount;
                Entity.VesInsLhDays = 5;
                Entity.VesInsLhDeduct = 2;
                Entity.VesInsValid = System.DateTime.Now.AddDays(100);
                // The placed-by list that remains holds Manager, then Owner.
                Entity.InsurancePlacedByList = new SpecialisedObservableCollection<EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy>();
                Entity.InsurancePlacedByList.Add(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy.Manager);
                Entity.InsurancePlacedByList.Add(EvraTo.DataServices.Shared.Enumerations.Vessel.VesselInsurancePlacedBy.Owner);
                // Each lookup is created with a preselected sample company, so the designer shows
                // a filled selection; FDDClubLookup uses the same PiClub type and sample as
                // PIClubLookup.
                Entity.BrokerLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.Broker, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Broker }, ShowCurrency = true }) { SelectedItem = new BaseScrollItem<CompanySearchResponse>( new CompanySearchResponse { CompanyId = "GLAS00000001", CompanyName = "Harbour Broking Co" }) };
                Entity.HullLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.Hull, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Hull }, ShowCurrency = true }) { SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = "GLAS00000002", CompanyName = "Seaway Underwriting Co" }) };
                Entity.PIClubLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.PiClub, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.PiClub }, ShowCurrency = true }) { SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = "GLAS00000003", CompanyName = "Anchor Mutual Club" }) };
                Entity.FDDClubLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters { CompanyType = CompanyTypeEnum.PiClub, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.PiClub }, ShowCurrency = true }) { SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse { CompanyId = "GLAS00000003", CompanyName = "Anchor Mutual Club" }) };
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Started by Save without being awaited.
        /// </summary>
        private async Task SaveVesselInsurance()
        {
            AddIsBusy();
            // When the entity has no vessel id, it takes the id from Parameter, so Parameter must
            // already be set by Refresh.
            if (string.IsNullOrWhiteSpace(Entity.VesId))
			{
                Entity.VesId = Parameter.Id;
            }
            // The busy state is cleared whether or not the save throws.
            try
            {
                // Handling after a successful save happens in Entity_SaveExecuted, which the
                // entity raises, not here.
                await Entity.Save();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Get the vessel insurance details
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetVesseInsuranceDetails(VesselPreviewViewModel parameter, CancellationToken token)
        {
            EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselInsuranceTabDetailsResponse response = null;

            // Without a parameter entity id nothing is fetched, and InsuranceDetails keeps its
            // previous value.
            if (parameter != null && parameter.Entity != null && parameter.Entity.Id != null)
			{
                try
                {
                    response = await VMService.DataService.SSMarineAPI.GetVesselInsuranceTabDetails(parameter.Entity.Id, token);
                }
                catch (OperationCanceledException)
                {
                }
                // Cancellation and a null response both produce an empty details view model, so
                // after a load with an id the property is never null.
                if (response != null)
                {
                    InsuranceDetails = new VesselInsuranceTabDetailsResponseViewModel(response, NavigationContext);
                }
                else
                {
                    InsuranceDetails = new VesselInsuranceTabDetailsResponseViewModel();
                }
            }
        }

        /// <summary>
        /// Refresh  vessel isnsurance Details
        /// </summary>
        /// <param name="parameter"></param>
        /// <param name="token"></param>
        private async Task RefreshVesselInsuranceDetails(VesselPreviewViewModel parameter, CancellationToken token)
        {
            // If the call is cancelled, this empty model remains and is wrapped below as if it had
            // been loaded; only a null service result takes the else branch.
            EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselExtraInfoDetails entity = new EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselExtraInfoDetails();
            if (parameter != null && parameter.Entity != null && parameter.Entity.Id != null)
			{
                try
                {
                    entity = await VMService.DataService.SSMarineAPI.GetVesselInsuranceDetails(parameter.Entity.Id, token);
                }
                catch (OperationCanceledException)
                {
                }
                if (entity != null)
                {
                    // Reset runs Cleanup on the previous entity and sets it to null before the new
                    // one replaces it.
                    Reset();
                    Entity = new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselExtraInfoDetailsViewModel(entity, NavigationContext);
                }
                else
                {
                    Entity = new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselExtraInfoDetailsViewModel(NavigationContext);
                }
                // Handlers are attached to each new entity, and Cleanup detaches them from
                // whichever entity is current at that time.
                Entity.SaveExecuted += Entity_SaveExecuted;
                Entity.InitialiseInsuranceTabDetails();
                Entity.CreateValidationRules();
                // PropertyChanged is subscribed after the setup calls above, so only changes made
                // later make the commands re-check their state.
                Entity.PropertyChanged += Entity_PropertyChanged;
                // Vessel changes must also reach the commands, because CanSave and CanCancel check
                // Vessel.IsDirty.
                if (Entity.Vessel != null)
                {
                    Entity.Vessel.PropertyChanged += Entity_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Entity proertry changes event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Reset the entity
        /// </summary>
		public void Reset()
        {
            // Does nothing when no entity is loaded.
            if (Entity != null)
            {
                Entity.Cleanup();
                Entity = null;
            }
        }

        /// <summary>
        /// Refresh Vessel Insurance Details
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        private async Task RefreshVesselDetails(VesselPreviewViewModel parameter)
        {
            // One token is shared by both loads, and the previous token is released before it is
            // created.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // Both loads start before either is awaited, so they run at the same time, and
                // WhenAll completes only when both have finished.
                var taskResult = Task.WhenAll(RefreshVesselInsuranceDetails(parameter, token), GetVesseInsuranceDetails(parameter, token));
                await taskResult;
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // The busy state is removed once, after both loads have ended or thrown.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Refresh Vessel Details when Vessel is changed
        /// </summary>
        /// <param name="parameter"></param>
		public override void Refresh(VesselPreviewViewModel parameter)
        {
            // A null parameter starts no load, but base.Refresh still runs.
            if (parameter != null)
            {
                var _ = RefreshVesselDetails(parameter);
            }
            // Runs as soon as the loads reach their first await, not after they complete.
            base.Refresh(parameter);
        }

        /// <summary>
        /// To cancel, the clear is dirty message is send to the base view model.
        /// </summary>
        private void Cancel()
        {
            // Dirty state is cleared on the tab and on the navigation context before reloading,
            // and the reload then replaces Entity with fresh data, dropping the edits.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            Refresh(Parameter);
        }

        /// <summary>
        /// Raise Command changes
        /// </summary>
        private void RaiseCommandChanges()
        {
            // Called from the property setters and the entity change handlers, and each call makes
            // bound controls re-query CanSave and CanCancel.
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Event handler after vessel insurance is saved
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventArgs"></param>
        private void Entity_SaveExecuted(object sender, Common.Events.EventArgs<bool> eventArgs)
        {
            // Only a save reported as successful clears the dirty state; otherwise the edits stay
            // dirty, so Save and Cancel remain enabled.
            if (eventArgs != null && eventArgs.Data)
            {
                ClearIsDirty();
                NavigationContext.ClearIsDirty();
                // Announces an Update change for the current vessel preview.
                Parameter.RaiseEntityChangeMessage(Common.Messaging.ChangeTypes.Update);
            }
        }


        #endregion

        /// <summary>
        /// Gets true if this instance can save; otherwise false.
        /// </summary>
        /// <returns></returns>
        public bool CanSave()
        {
            // For example, editing only a Vessel field leaves Entity.IsDirty false but sets
            // Vessel.IsDirty true, so saving is allowed.
            return Entity != null && (Entity.IsDirty || (Entity.Vessel != null && Entity.Vessel.IsDirty));
        }
        /// <summary>
        /// Gets true if this instance can cancel; otherwise false.
        /// </summary>
        /// <returns></returns>
        public bool CanCancel()
        {
            // The same condition as CanSave, so Cancel is enabled exactly when Save is.
            return Entity != null && (Entity.IsDirty || (Entity.Vessel != null && Entity.Vessel.IsDirty));
        }

        /// <summary>
        /// This will save the data for an existing or new vessel insurace detail
        /// </summary>
        public void Save()
        {
            // Discarding the task lets the save run without blocking the command; the busy state
            // marks its progress.
            var _ = SaveVesselInsurance();
        }

        #region IDisposable Support
        /// <summary>
        /// Cleans up the view model.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the handlers attached when the entity was loaded, so the entity no longer
            // holds references to this tab.
            if (Entity != null)
            {
                Entity.SaveExecuted -= Entity_SaveExecuted;
                Entity.PropertyChanged -= Entity_PropertyChanged;
                if (Entity.Vessel != null)
                {
                    Entity.Vessel.PropertyChanged -= Entity_PropertyChanged;
                }
                Entity = null;
            }

            // The commands are released, and their getters would create new ones if read again.
            if (_saveCommand != null)
            {
                _saveCommand = null;
            }
            if (_cancelCommand != null)
            {
                _cancelCommand = null;
            }
            // Called only after this tab's own handlers and commands have been released.
            base.Cleanup();
        }

        #endregion
    }
}
