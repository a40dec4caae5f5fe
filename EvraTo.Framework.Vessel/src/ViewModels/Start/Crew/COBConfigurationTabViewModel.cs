/*
 * Edits a vessel's crew configuration, which is held as a list of VesselSpecificAttribute records
 * keyed by VlkIdLookupCode. Refresh first builds the site and contract-unit option lists. It then
 * copies the loaded attributes into bindable properties through SetConfigurationDetails, fetches
 * responsibility types from the vessel service and ticks the ones whose identifiers are stored.
 * Most property setters invoke the change callback passed to the constructor, so loading fires
 * that callback many times too. Validate checks the day-count fields.
 * SetConfigurationDetailsForSave writes the property values back onto the loaded attribute
 * objects, or onto new ones, and appends them to the caller's list.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.Properties;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using EvraTo.Framework.Common.Extensions;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Common;
using VesselSpecificAttribute = EvraTo.Contracts.Custom.Common.VesselSpecificAttribute;
using VesselSpecificAttributeDetail = EvraTo.Contracts.Custom.Common.VesselSpecificAttributeDetail;
using VesselSpecificAttributeType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselSpecificAttributeType;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Crew
{
    /// <summary>
    /// The generic argument is the attribute list that Refresh receives, and it is the same shape
    /// that SetConfigurationDetailsForSave produces for saving.
    /// </summary>
    public class COBConfigurationTabViewModel : TabItemViewModel<List<VesselSpecificAttribute>>
    {
        #region member
        /// <summary>
        /// Owner-supplied callback, invoked through AddConditionalDirty from most setters and from
        /// the select command. Cleanup sets it to null, so any setter that reaches it after Cleanup
        /// throws NullReferenceException.
        /// </summary>
        private Action _addConditionalDirty;
        private bool _isInitialLoad;
        /// <summary>
        /// Stamped as VesId on every attribute that SetConfigurationDetailsForSave prepares,
        /// whether the attribute is reused from the load or newly created.
        /// </summary>
        string _vesselId;
        /// <summary>
        /// Attributes from the last Refresh, or null. SetConfigurationDetailsForSave changes these
        /// same objects in place and replaces null with an empty list. Attributes it creates are
        /// never added back here, so a later save creates them again.
        /// </summary>
        List<VesselSpecificAttribute> _configDetails;
        #endregion
        #region Commands
        #endregion
        #region properties

        /// <summary>
        /// Replaced with a new collection only when the service returns a non-empty list.
        /// CanResponsibilityTypesSelect keeps its SelectedItemCount in step with the ticked items.
        /// </summary>
        SpecialisedObservableCollection<LookUpWrapper> _responsibilityTypesList;
        /// <summary>
        /// Gets or sets the available responsibility.
        /// </summary>
        /// <value>The available responsibility.</value>
        public SpecialisedObservableCollection<LookUpWrapper> ResponsibilityTypesList
        {
            get { return _responsibilityTypesList; }
            set
            {
                Set(() => ResponsibilityTypesList, ref _responsibilityTypesList, value);
            }
        }

        bool _isAccessShipsure;
        public bool IsAccessShipsure
        {
            get
            {
                return _isAccessShipsure;
            }
            set
            {
                Set(() => IsAccessShipsure, ref _isAccessShipsure, value);
                // MvvmLight's Set returns false when the value is unchanged, but the callback
                // still runs here. Assigning the same value therefore still reports a change.
                // Every setter written in this form behaves the same way.
                AddConditionalDirty();
            }
        }

        bool _isCrewTeamsStructure;
        public bool IsCrewTeamsStructure
        {
            get
            {
                return _isCrewTeamsStructure;
            }
            set
            {
                Set(() => IsCrewTeamsStructure, ref _isCrewTeamsStructure, value);
                AddConditionalDirty();
            }
        }

        bool _isWRCommentApplicableForAll;
        public bool IsWRCommentApplicableForAll
        {
            get
            {
                return _isWRCommentApplicableForAll;
            }
            set
            {
                Set(() => IsWRCommentApplicableForAll, ref _isWRCommentApplicableForAll, value);
                AddConditionalDirty();
            }
        }

        bool _isEnforceSigonMeetingAndMidTermFeedback;
        public bool IsEnforceSigonMeetingAndMidTermFeedback
        {
            get
            {
                return _isEnforceSigonMeetingAndMidTermFeedback;
            }
            set
            {
                Set(() => IsEnforceSigonMeetingAndMidTermFeedback, ref _isEnforceSigonMeetingAndMidTermFeedback, value);
                AddConditionalDirty();
            }
        }
        bool _isOnboardingExpensesTabVisible;
        public bool IsOnboardingExpensesTabVisible
        {
            get
            {
                return _isOnboardingExpensesTabVisible;
            }
            set
            {
                Set(() => IsOnboardingExpensesTabVisible, ref _isOnboardingExpensesTabVisible, value);
                AddConditionalDirty();
            }
        }
        
        /// <summary>
        /// Filled by GetContractUnitList with Days, then SERVICE. The unit picked from it is saved
        /// as the Identifier of the next-review attribute.
        /// </summary>
        List<ContractLengthUnit> _contractLengthUnitList;
        public List<ContractLengthUnit> ContractLengthUnitList
        {
            get
            {
                return _contractLengthUnitList;
            }
            set
            {
                Set(() => ContractLengthUnitList, ref _contractLengthUnitList, value);
            }
        }

        /// <summary>
        /// Reset to Days on each Refresh before the stored unit is read back, so Days is the value
        /// whenever no unit is stored.
        /// </summary>
        ContractLengthUnit _reviewContractunit;
        public ContractLengthUnit ReviewContractUnit
        {
            get
            {
                return _reviewContractunit;
            }
            set
            {
                Set(() => ReviewContractUnit, ref _reviewContractunit, value);
                AddConditionalDirty();
            }
        }

        /// <summary>
        /// Optional: when blank and never stored, nothing is saved for it; when blank but
        /// previously stored, the stored attribute is sent marked IsDeleted.
        /// </summary>
        Nullable<int> _joiningBriefingValue;
        public Nullable<int> JoiningBriefingValue
        {
            get
            {
                return _joiningBriefingValue;
            }
            set
            {
                Set(() => JoiningBriefingValue, ref _joiningBriefingValue, value);
                AddConditionalDirty();
            }
        }

        /// <summary>
        /// Saved in the ValueInt of the activate-auto-user attribute. When CreateAutoUser is on,
        /// Validate requires it and requires it to be no larger than CreateUserDays.
        /// </summary>
        Nullable<int> _activateUserDays;
        public Nullable<int> ActivateUserDays
        {
            get
            {
                return _activateUserDays;
            }
            set
            {
                Set(() => ActivateUserDays, ref _activateUserDays, value);
                AddConditionalDirty();
            }
        }
        /// <summary>
        /// Saved in the ValueInt of the create-auto-user attribute, the same attribute that carries
        /// the CreateAutoUser flag. A change of that flag blanks this value.
        /// </summary>
        Nullable<int> _createUserDays;
        public Nullable<int> CreateUserDays
        {
            get
            {
                return _createUserDays;
            }
            set
            {
                Set(() => CreateUserDays, ref _createUserDays, value);
                AddConditionalDirty();
            }
        }

        Nullable<int> _historicNANDays;
        public Nullable<int> HistoricNANDays
        {
            get
            {
                return _historicNANDays;
            }
            set
            {
                Set(() => HistoricNANDays, ref _historicNANDays, value);
                AddConditionalDirty();
            }
        }

        Nullable<int> _nextReviewValue;
        public Nullable<int> NextReviewValue
        {
            get
            {
                return _nextReviewValue;
            }
            set
            {
                Set(() => NextReviewValue, ref _nextReviewValue, value);
                AddConditionalDirty();
            }
        }

        /// <summary>
        /// Built as OFFICE followed by VESSEL, so FirstOrDefault on it yields OFFICE when no site
        /// attribute is stored.
        /// </summary>
        List<SitePrefix> _siteList;
        public List<SitePrefix> SiteList
        {
            get
            {
                return _siteList;
            }
            set
            {
                Set(() => SiteList, ref _siteList, value);
            }
        }
        /// <summary>
        /// Saved through GetKeyValue as the AttributeValue of the site attribute.
        /// SetConfigurationDetails sometimes writes the backing field directly so that this
        /// setter's callback is skipped.
        /// </summary>
        SitePrefix _selectedSite;
        public SitePrefix SelectedSite
        {
            get
            {
                return _selectedSite;
            }
            set
            {
                Set(() => SelectedSite, ref _selectedSite, value);
                AddConditionalDirty();
            }
        }

        bool _isPerformanceAccessible;
        public bool IsPerformanceAccessible
        {
            get
            {
                return _isPerformanceAccessible;
            }
            set
            {
                Set(() => IsPerformanceAccessible, ref _isPerformanceAccessible, value);
                AddConditionalDirty();
            }
        }

        bool _isAvailabilityAccessible;
        public bool IsAvailabilityAccessible
        {
            get
            {
                return _isAvailabilityAccessible;
            }
            set
            {
                Set(() => IsAvailabilityAccessible, ref _isAvailabilityAccessible, value);
                AddConditionalDirty();
            }
        }

        bool _isAllotmentsAccessible;
        public bool IsAllotmentsAccessible
        {
            get
            {
                return _isAllotmentsAccessible;
            }
            set
            {
                Set(() => IsAllotmentsAccessible, ref _isAllotmentsAccessible, value);
                AddConditionalDirty();
            }
        }

        bool _isNANAccessible;
        public bool IsNANAccessible
        {
            get
            {
                return _isNANAccessible;
            }
            set
            {
                Set(() => IsNANAccessible, ref _isNANAccessible, value);
                AddConditionalDirty();
            }
        }

        bool _isAccountingAccessible;
        public bool IsAccountingAccessible
        {
            get
            {
                return _isAccountingAccessible;
            }
            set
            {
                Set(() => IsAccountingAccessible, ref _isAccountingAccessible, value);
                AddConditionalDirty();
            }
        }

        bool _isCrewCertificateAccessible;
        public bool IsCrewCertificateAccessible
        {
            get
            {
                return _isCrewCertificateAccessible;
            }
            set
            {
                Set(() => IsCrewCertificateAccessible, ref _isCrewCertificateAccessible, value);
                AddConditionalDirty();
            }
        }

        bool _isCrewChangeByVessel;
        public bool IsCrewChangeByVessel
        {
            get
            {
                return _isCrewChangeByVessel;
            }
            set
            {
                Set(() => IsCrewChangeByVessel, ref _isCrewChangeByVessel, value);
                // This setter invokes no callback itself. It maps the flag onto SelectedSite (true
                // gives VESSEL, false gives OFFICE), and that setter fires the callback. The
                // mapping runs on every assignment, even an unchanged one, so assigning false
                // always forces SelectedSite back to OFFICE.
                if (IsCrewChangeByVessel)
                {
                    SelectedSite = SitePrefix.VESSEL;
                }
                else
                {
                    SelectedSite = SitePrefix.OFFICE;
                }
            }
        }

        /// <summary>
        /// Stored in its own attribute's ValueBit and not linked to IsCrewChangeByVessel or
        /// SelectedSite, so the two can disagree.
        /// </summary>
        bool _isCrewChangeByOffice;
        public bool IsCrewChangeByOffice
        {
            get
            {
                return _isCrewChangeByOffice;
            }
            set
            {
                Set(() => IsCrewChangeByOffice, ref _isCrewChangeByOffice, value);
                AddConditionalDirty();
            }
        }

        /// <summary>
        /// Blank means nothing is saved, or the stored attribute is marked deleted. When set,
        /// Validate limits it to 1 to 30 inclusive.
        /// </summary>
        Nullable<int> _dayToActivateCrew;
        public Nullable<int> DayToActivateCrew
        {
            get
            {
                return _dayToActivateCrew;
            }
            set
            {
                Set(() => DayToActivateCrew, ref _dayToActivateCrew, value);
                AddConditionalDirty();
            }
        }

        bool _isEnableNextOfKinDetails;
        public bool IsEnableNextOfKinDetails
        {
            get
            {
                return _isEnableNextOfKinDetails;
            }
            set
            {
                Set(() => IsEnableNextOfKinDetails, ref _isEnableNextOfKinDetails, value);
                AddConditionalDirty();
            }
        }
        /// <summary>
        /// Saved as the AttributeValue of the mid-term feedback attribute's detail. Any actual
        /// change of IsEnableMidTermFeedbackColumn blanks it.
        /// </summary>
        string _midTermColumnName;
        public string MidTermColumnName
        {
            get
            {
                return _midTermColumnName;
            }
            set
            {
                Set(() => MidTermColumnName, ref _midTermColumnName, value);
                AddConditionalDirty();
            }
        }

        bool _isEnableMidTermFeedbackColumn;
        public bool IsEnableMidTermFeedbackColumn
        {
            get
            {
                return _isEnableMidTermFeedbackColumn;
            }
            set
            {
                // Only a real change clears the column name and the discussion days.
                // SetConfigurationDetails therefore has to assign this flag before those two
                // values, or the loaded values would be wiped. Example: loading true over false
                // clears both, and the stored name and days are assigned right after.
                if (Set(() => IsEnableMidTermFeedbackColumn, ref _isEnableMidTermFeedbackColumn, value))
                {
                    MidTermColumnName = null;
                    MidTermDiscussionDays = null;
                    AddConditionalDirty();
                }
            }
        }

        Nullable<int> _midTermDiscussionDays;
        public Nullable<int> MidTermDiscussionDays
        {
            get
            {
                return _midTermDiscussionDays;
            }
            set
            {
                // Unlike most setters here, the callback runs only when the value actually
                // changes.
                if (Set(() => MidTermDiscussionDays, ref _midTermDiscussionDays, value))
                {
                    AddConditionalDirty();
                }
            }
        }

        bool _isEnableSignOnMeetingColumn;
        public bool IsEnableSignOnMeetingColumn
        {
            get
            {
                return _isEnableSignOnMeetingColumn;
            }
            set
            {
                Set(() => IsEnableSignOnMeetingColumn, ref _isEnableSignOnMeetingColumn, value);
                AddConditionalDirty();
            }
        }

        bool _isEnableActiveOBJ;
        public bool IsEnableActiveOBJ
        {
            get
            {
                return _isEnableActiveOBJ;
            }
            set
            {
                Set(() => IsEnableActiveOBJ, ref _isEnableActiveOBJ, value);
                AddConditionalDirty();
            }
        }

        bool _isEnableNextAppraisal;
        public bool IsEnableNextAppraisal
        {
            get
            {
                return _isEnableNextAppraisal;
            }
            set
            {
                Set(() => IsEnableNextAppraisal, ref _isEnableNextAppraisal, value);
                AddConditionalDirty();
            }
        }

        bool _createAutoUser;
        public bool CreateAutoUser
        {
            get
            {
                return _createAutoUser;
            }
            set
            {
                // A real change blanks both day counts, so loaded day values must be assigned
                // after this flag, and SetConfigurationDetails reads the flag first. A user toggle
                // always leaves both days blank, and Validate then demands them when the flag is
                // on.
                if (Set(() => CreateAutoUser, ref _createAutoUser, value))
                {
                    AddConditionalDirty();
                    ActivateUserDays = null;
                    CreateUserDays = null;
                }
            }
        }

        bool _restrictPlannedCrewPDView;
        public bool RestrictPlannedCrewPDView
        {
            get
            {
                return _restrictPlannedCrewPDView;
            }
            set
            {
                Set(() => RestrictPlannedCrewPDView, ref _restrictPlannedCrewPDView, value);
                AddConditionalDirty();
            }
        }

        bool _isOnboardingPaymentCardTabVisible;
        public bool IsOnboardingPaymentCardTabVisible
        {
            get
            {
                return _isOnboardingPaymentCardTabVisible;
            }
            set
            {
                Set(() => IsOnboardingPaymentCardTabVisible, ref _isOnboardingPaymentCardTabVisible, value);
                AddConditionalDirty();
            }
        }

        bool _isOnboardingCommunicationsTabVisible;
        public bool IsOnboardingCommunicationsTabVisible
        {
            get
            {
                return _isOnboardingCommunicationsTabVisible;
            }
            set
            {
                Set(() => IsOnboardingCommunicationsTabVisible, ref _isOnboardingCommunicationsTabVisible, value);
                AddConditionalDirty();
            }
        }

        private RelayCommand _responsibilityTypesSelectCommand;

        public RelayCommand ResponsibilityTypesSelectCommand
        {
            get
            {
                // Created on first access. Executing it runs the parameterless overload, which
                // marks the tab changed and recounts the ticked responsibility types.
                return _responsibilityTypesSelectCommand
                    ?? (_responsibilityTypesSelectCommand = new RelayCommand(CanResponsibilityTypesSelect));
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Only stores vesselId and the callback; nothing loads until Refresh is called.
        /// </summary>
        public COBConfigurationTabViewModel(INavigationContext navigation
            , string vesselId
            , Action addConditionalDirty)
            : base(navigation, "CONFIGURATIONS", true, false)
        {
            _vesselId = vesselId;
            _addConditionalDirty = addConditionalDirty;
        }
        #endregion
        #region Methods
        #region Public Methods
        
        /// <summary>
        /// Order matters here. SetConfigurationDetails reads SiteList and ContractLengthUnitList,
        /// so both must exist first, and the responsibilities must be loaded before
        /// InitSelectedAvailableResponsibilites ticks them. The method is async void, so callers
        /// cannot await it, and base.Refresh runs only after the service call completes.
        /// </summary>
        public async override void Refresh(List<VesselSpecificAttribute> parameter)
        {
            GetSiteList();

            // This also sets ReviewContractUnit to Days. The stored unit, when present, overrides
            // it later in SetConfigurationDetails.
            GetContractUnitList();

            // A null parameter clears the earlier attributes, so each flag falls back to false.
            // Int values that SetConfigurationDetails assigns only when present keep whatever they
            // held before.
            if (parameter != null)
            {
                _configDetails = parameter;
            }
            else
            {
                _configDetails = null;
            }

            SetConfigurationDetails();
            // Cancellation is caught inside the call. In that case the earlier responsibility
            // collection and its ticks stay as they were.
            await GetAvailableResponsibilities(GetCurrentCancellationToken());
            InitSelectedAvailableResponsibilites();

            base.Refresh(parameter);

        }


        /// <summary>
        /// Runs every check without stopping at the first failure, so one call can raise several
        /// warnings. It returns false if any check failed.
        /// </summary>
        public override bool Validate()
        {
            bool validate = true;
            // A blank day count passes. The range is inclusive: 1 and 30 pass, while 0 and 31
            // raise the warning.
            if (DayToActivateCrew.HasValue && DayToActivateCrew.HasValue)
            {
                if (DayToActivateCrew.Value < 1 || DayToActivateCrew.Value > 30)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Number of days to activate Crew user name on vessel should be between 1 to 30");
                    validate = false;
                }
            }

            // The two day counts are checked only when automatic user creation is on. When it is
            // off they are not validated at all.
            if (CreateAutoUser)
            {
                if (!CreateUserDays.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Create User (Days Before Sign-On) cannot be blank.");
                    validate = false;
                }

                if (!ActivateUserDays.HasValue)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Activate User (Days Before Sign-On) cannot be blank.");
                    validate = false;
                }

                // Creation must come at least as many days before sign-on as activation. Example:
                // create 10 and activate 5 passes; create 3 and activate 5 fails; equal values
                // pass.
                if (CreateUserDays.HasValue && ActivateUserDays.HasValue && CreateUserDays.Value < ActivateUserDays.Value)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Activate user (before sign on days) cannot be greater than Create user (before sign on days).");
                    validate = false;
                }
            }

            return validate;
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Ticks each loaded responsibility type whose Identifier appears in the stored
        /// AttributeIDs of the management-approval attribute. It does nothing when the list was not
        /// loaded, when no such attribute exists, or when its detail is null. It never clears
        /// ticks, so items that are already ticked stay ticked.
        /// </summary>
        private void InitSelectedAvailableResponsibilites()
        {
            if (ResponsibilityTypesList != null && _configDetails != null
                && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_MgmtRequireAppr.GetKeyValue())
                && _configDetails.First(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_MgmtRequireAppr.GetKeyValue()).AttributeDetail != null)
            {
                var selectedResponsibilityTypes = _configDetails.First(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_MgmtRequireAppr.GetKeyValue())
                    .AttributeDetail.AttributeIDs;
                // A null AttributeIDs list ticks nothing, and items without a LookUp are skipped.
                ResponsibilityTypesList.Where(item => item.LookUp != null && selectedResponsibilityTypes != null && selectedResponsibilityTypes.Contains(item.LookUp.Identifier))
                    .ToList()
                    .ForEach(item => item.IsSelected = true);
                // Passing false recounts the ticks without calling the dirty callback, because
                // these ticks come from stored data rather than from a user action.
                CanResponsibilityTypesSelect(false);
            }
        }

        /// <summary>
        /// Command target: a user toggle counts as a change, so it passes true to mark the tab
        /// dirty before recounting.
        /// </summary>
        private void CanResponsibilityTypesSelect()
        {
            CanResponsibilityTypesSelect(true);
        }

        /// <summary>
        /// ResponsibilityTypesList must be non-null here, or the count update throws. Example:
        /// three items with two ticked end with SelectedItemCount set to 0 and then 2.
        /// </summary>
        private void CanResponsibilityTypesSelect(bool markDirty)
        {
            if (markDirty) AddConditionalDirty();
            // This is required to trigger selected item count
            ResponsibilityTypesList.SelectedItemCount = 0;
            ResponsibilityTypesList.SelectedItemCount = ResponsibilityTypesList.Where(x => x.IsSelected).Count();
        }

        /// <summary>
        /// Gets the available responsibility.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        private async Task GetAvailableResponsibilities(System.Threading.CancellationToken token)
        {
            // Stays null when the call is cancelled, which skips the rebuild below.
            List<VesselManagementResponsibilityService> responsibilityList = null;
            // Busy state is paired with RemoveIsBusy in finally, so it is released on success, on
            // cancellation and on any other exception. Exceptions other than cancellation still
            // propagate to Refresh.
            AddIsBusy();
            try
            {
                responsibilityList = await VMService.DataService.VesselServiceCoreAPI.GetManagementResponsibilityType(token);
            }
            catch (OperationCanceledException)
            {

            }
            finally{
                RemoveIsBusy();
            }


            // A null or empty response keeps the previous collection, including its ticks.
            if (responsibilityList != null
                && responsibilityList.Any())
            {
                ResponsibilityTypesList = new SpecialisedObservableCollection<LookUpWrapper>();
                // Only types with IsIncludeAsCrewAppraiser set are kept, ordered by Sequence.
                // Example: A (Sequence 2, included), B (Sequence 1, excluded) and C (Sequence 0,
                // included) become C then A, each wrapped with its ResponsibilityTypeId as
                // Identifier.
                ResponsibilityTypesList.AddRange(responsibilityList
                    .Where(x => x.IsIncludeAsCrewAppraiser).OrderBy(x => x.Sequence)
                    .Select(x => new LookUpWrapper { LookUp = new Lookup { Identifier = x.ResponsibilityTypeId, Description = x.ResponsibilityType } }));
            }
        }

        /// <summary>
        /// Shared by the setters and the select command. It throws once Cleanup has set the
        /// callback to null.
        /// </summary>
        void AddConditionalDirty()
        {
            _addConditionalDirty();
        }

        /// <summary>
        /// The order of entries matters: OFFICE first makes it the site that
        /// SetConfigurationDetails picks when no site attribute is stored.
        /// </summary>
        void GetSiteList()
        {
            SiteList = new List<SitePrefix>();
            SiteList.Add(SitePrefix.OFFICE);
            SiteList.Add(SitePrefix.VESSEL);
        }
        /// <summary>
        /// Runs on every Refresh. It replaces the list and resets the unit to Days through the
        /// setter, so a stored unit has to be read after this.
        /// </summary>
        void GetContractUnitList()
        {
            ContractLengthUnitList = new List<ContractLengthUnit>();
            ContractLengthUnitList.Add(ContractLengthUnit.Days);
            ContractLengthUnitList.Add(ContractLengthUnit.SERVICE);

            //Default as Days
            ReviewContractUnit = ContractLengthUnit.Days;
        }

        /// <summary>
        /// Copies each stored attribute into its property by matching VlkIdLookupCode, and takes
        /// the first match when a code repeats. Some settings live in AttributeDetail
        /// (AttributeBoolValue, AttributeIntValue, AttributeValue, Identifier) and others in
        /// ValueBit or ValueInt on the attribute itself. Each block reads the field that
        /// SetConfigurationDetailsForSave writes for the same code. Flags fall back to false when
        /// absent, but several int values are assigned only when present.
        /// </summary>
        private void SetConfigurationDetails()
        {
            // Resets nine flags up front. Each assignment goes through a setter, so each one also
            // fires the callback.
            IsCrewTeamsStructure = IsAccessShipsure = IsPerformanceAccessible = IsAccountingAccessible = IsAllotmentsAccessible = IsAvailabilityAccessible = IsNANAccessible = IsCrewCertificateAccessible = IsWRCommentApplicableForAll = false;

            // Detail-based flag: an attribute whose AttributeDetail is null counts as false, the
            // same as a missing attribute.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Performance.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Performance.GetKeyValue()).AttributeDetail != null)
                IsPerformanceAccessible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Performance.GetKeyValue()).AttributeDetail.AttributeBoolValue;
            else
                IsPerformanceAccessible = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Allotments.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Allotments.GetKeyValue()).AttributeDetail != null)
                IsAllotmentsAccessible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Allotments.GetKeyValue()).AttributeDetail.AttributeBoolValue;
            else
                IsAllotmentsAccessible = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accounting.GetKeyValue())
               && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accounting.GetKeyValue()).AttributeDetail != null)
                IsAccountingAccessible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accounting.GetKeyValue()).AttributeDetail.AttributeBoolValue;
            else
                IsAccountingAccessible = false;

            // ValueBit-based flag: a stored attribute whose ValueBit is null counts as false.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ShipSure.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ShipSure.GetKeyValue()).ValueBit.HasValue)
                IsAccessShipsure = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ShipSure.GetKeyValue()).ValueBit.Value;
            else
                IsAccessShipsure = false;


            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewTeams.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewTeams.GetKeyValue()).ValueBit.HasValue)
                IsCrewTeamsStructure = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewTeams.GetKeyValue()).ValueBit.Value;
            else
                IsCrewTeamsStructure = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_IsWRCommentApplicableForAll.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_IsWRCommentApplicableForAll.GetKeyValue()).ValueBit.HasValue)
                IsWRCommentApplicableForAll = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_IsWRCommentApplicableForAll.GetKeyValue()).ValueBit.Value;
            else
                IsWRCommentApplicableForAll = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK.GetKeyValue()).ValueBit.HasValue)
                IsEnforceSigonMeetingAndMidTermFeedback = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK.GetKeyValue()).ValueBit.Value;
            else
                IsEnforceSigonMeetingAndMidTermFeedback = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_EXPENSES.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_EXPENSES.GetKeyValue()).ValueBit.HasValue)
                IsOnboardingExpensesTabVisible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_EXPENSES.GetKeyValue()).ValueBit.Value;
            else
                IsOnboardingExpensesTabVisible = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_PAYMENTCARD.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_PAYMENTCARD.GetKeyValue()).ValueBit.HasValue)
                IsOnboardingPaymentCardTabVisible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_PAYMENTCARD.GetKeyValue()).ValueBit.Value;
            else
                IsOnboardingPaymentCardTabVisible = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_COMMUNICATIONS.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_COMMUNICATIONS.GetKeyValue()).ValueBit.HasValue)
                IsOnboardingCommunicationsTabVisible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_COMMUNICATIONS.GetKeyValue()).ValueBit.Value;
            else
                IsOnboardingCommunicationsTabVisible = false;

            // There is no else branch. When the attribute is missing, JoiningBriefingValue keeps
            // the value it held before this call, and the same holds for HistoricNANDays and
            // NextReviewValue below.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_JoiningBriefing.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_JoiningBriefing.GetKeyValue()).AttributeDetail != null)
            {
                JoiningBriefingValue = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_JoiningBriefing.GetKeyValue()).AttributeDetail.AttributeIntValue;
            }

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_HistoricNAN.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_HistoricNAN.GetKeyValue()).AttributeDetail != null)
            {
                HistoricNANDays = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_HistoricNAN.GetKeyValue()).AttributeDetail.AttributeIntValue;
            }

            // Kept so that the review unit can be restored further down, after
            // ContractLengthUnitList has been checked.
            VesselSpecificAttribute nextReview = null;
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NextReview.GetKeyValue())
                && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NextReview.GetKeyValue()).AttributeDetail != null)
            {
                nextReview = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NextReview.GetKeyValue());
                NextReviewValue = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NextReview.GetKeyValue()).AttributeDetail.AttributeIntValue;
            }

            VesselSpecificAttribute midTermFeedback = null;
            // This one attribute holds three settings: ValueBit is the column flag, ValueInt is
            // the discussion days, and AttributeDetail.AttributeValue is the column name. The flag
            // is assigned first because its setter clears the other two when it changes.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_MID_TERM_FEEDBACK.GetKeyValue()))
            {
                midTermFeedback = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_MID_TERM_FEEDBACK.GetKeyValue());
                // A null ValueBit counts as false.
                IsEnableMidTermFeedbackColumn = midTermFeedback != null && midTermFeedback.ValueBit.GetValueOrDefault();
                MidTermDiscussionDays = midTermFeedback?.ValueInt;
                if (midTermFeedback != null && midTermFeedback.AttributeDetail != null)
                {
                    MidTermColumnName = midTermFeedback.AttributeDetail.AttributeValue;
                }
            }



            // Restores the unit from the key stored in Identifier. If no unit matches,
            // FirstOrDefault gives the default SitePrefix value rather than Days.
            if (ContractLengthUnitList != null && ContractLengthUnitList.Any() && nextReview != null)
            {
                // Without a non-blank Identifier, the unit stays Days as set by
                // GetContractUnitList.
                if (nextReview.AttributeDetail != null && !string.IsNullOrWhiteSpace(nextReview.AttributeDetail.Identifier))
                {
                    ReviewContractUnit = ContractLengthUnitList.Where(x => x.GetKeyValue() == nextReview.AttributeDetail.Identifier).FirstOrDefault();
                }
            }

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accessibility.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accessibility.GetKeyValue()).AttributeDetail != null)
                IsAvailabilityAccessible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accessibility.GetKeyValue()).AttributeDetail.AttributeBoolValue;
            else
                IsAvailabilityAccessible = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewCertificates.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewCertificates.GetKeyValue()).AttributeDetail != null)
                IsCrewCertificateAccessible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewCertificates.GetKeyValue()).AttributeDetail.AttributeBoolValue;
            else
                IsCrewCertificateAccessible = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NAN.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NAN.GetKeyValue()).AttributeDetail != null)
                IsNANAccessible = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NAN.GetKeyValue()).AttributeDetail.AttributeBoolValue;
            else
                IsNANAccessible = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ChangeByOffice.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ChangeByOffice.GetKeyValue()).ValueBit.HasValue)
                IsCrewChangeByOffice = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ChangeByOffice.GetKeyValue()).ValueBit.Value;
            else
                IsCrewChangeByOffice = false;

            // The IsCrewChangeByVessel setter always maps the flag onto SelectedSite, so this line
            // sets SelectedSite to OFFICE before the stored site is read. If the stored value
            // turns out blank, OFFICE stays.
            IsCrewChangeByVessel = false;
            if (SiteList != null && SiteList.Any())
            {
                if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_SITE.GetKeyValue())
                   && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_SITE.GetKeyValue()).AttributeDetail != null)
                {
                    var crewChange = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_SITE.GetKeyValue()).AttributeDetail;
                    if (!string.IsNullOrWhiteSpace(crewChange.AttributeValue))
                    {
                        // Writes the backing field so the setter and its dirty callback are
                        // skipped, then raises the change notice by hand. A stored value that
                        // matches neither site yields default(SitePrefix) here.
                        _selectedSite = SiteList.Where(x => x.GetKeyValue() == crewChange.AttributeValue).FirstOrDefault();
                        RaisePropertyChanged(() => SelectedSite);
                    }

                }
                else
                {
                    // No usable site attribute, so OFFICE, the first entry, is assigned through
                    // the setter.
                    SelectedSite = SiteList.FirstOrDefault();
                }

                // Re-derives the flag, and its setter then rewrites SelectedSite. Example: stored
                // VESSEL gives true and keeps VESSEL; stored OFFICE gives false and keeps OFFICE.
                // Any result other than VESSEL ends as OFFICE, because the false branch of the
                // setter assigns OFFICE.
                IsCrewChangeByVessel = (SelectedSite == SitePrefix.VESSEL);
            }

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_NEXT_OF_KIN_DETAILS.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_NEXT_OF_KIN_DETAILS.GetKeyValue()).ValueBit.HasValue)
                IsEnableNextOfKinDetails = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_NEXT_OF_KIN_DETAILS.GetKeyValue()).ValueBit.Value;
            else
                IsEnableNextOfKinDetails = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ONBOARDING.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ONBOARDING.GetKeyValue()).ValueBit.HasValue)
                IsEnableSignOnMeetingColumn = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ONBOARDING.GetKeyValue()).ValueBit.Value;
            else
                IsEnableSignOnMeetingColumn = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ACTIVE_OBJ.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ACTIVE_OBJ.GetKeyValue()).ValueBit.HasValue)
                IsEnableActiveOBJ = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ACTIVE_OBJ.GetKeyValue()).ValueBit.Value;
            else
                IsEnableActiveOBJ = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_NEXT_APPRAISAL.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_NEXT_APPRAISAL.GetKeyValue()).ValueBit.HasValue)
                IsEnableNextAppraisal = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_NEXT_APPRAISAL.GetKeyValue()).ValueBit.Value;
            else
                IsEnableNextAppraisal = false;

            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD.GetKeyValue()).ValueBit.HasValue)
                RestrictPlannedCrewPDView = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD.GetKeyValue()).ValueBit.Value;
            else
                RestrictPlannedCrewPDView = false;

            // Read before the two day counts below, because any change of this flag blanks both of
            // them.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue()).ValueBit.HasValue)
                CreateAutoUser = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue()).ValueBit.Value;
            else
                CreateAutoUser = false;

            // The create day count shares the auto-user attribute with the flag and is stored in
            // its ValueInt. A null ValueInt leaves the field blank.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue()).ValueInt.HasValue)
                CreateUserDays = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue()).ValueInt.Value;
            else
                CreateUserDays = null;

            // The activation day count comes from the ValueInt of its own attribute.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER.GetKeyValue())
                  && _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER.GetKeyValue()).ValueInt.HasValue)
                ActivateUserDays = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER.GetKeyValue()).ValueInt.Value;
            else
                ActivateUserDays = null;

            // No null check on ValueInt: a present attribute with a null ValueInt blanks the
            // field, while a missing attribute leaves the earlier value.
            if (_configDetails != null && _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_DaysToActivate.GetKeyValue()))
            {
                DayToActivateCrew = _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_DaysToActivate.GetKeyValue()).ValueInt;
            }
        }

        /// <summary>
        /// Sets the configuration details for save.
        /// </summary>
        /// <param name="saveRequest">The list the attributes are added to.</param>
        public List<VesselSpecificAttribute> SetConfigurationDetailsForSave(List<VesselSpecificAttribute> saveRequest)
        {
            // Builds the save set by reusing the loaded attribute for each code, so its identity
            // and other fields go with the save, or by creating a new one when none was loaded.
            // saveRequest must be non-null: the attributes are appended to it and the same list is
            // returned. A null _configDetails becomes an empty list so that the Any lookups below
            // work.
            if (_configDetails == null)
            {
                _configDetails = new List<VesselSpecificAttribute>();
            }

            // For the site attribute and for each detail-based flag below, the detail is replaced
            // by a new one holding only the current value. Other detail fields loaded with the
            // attribute are therefore not sent.
            var siteAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_SITE.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_SITE.GetKeyValue()) : new VesselSpecificAttribute();

            if (siteAttribute != null && siteAttribute.AttributeDetail == null)
            {
                siteAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }

            siteAttribute.VesId = _vesselId;
            siteAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_SITE.GetKeyValue(); ;
            siteAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            siteAttribute.AttributeDetail.AttributeValue = SelectedSite.GetKeyValue();

            var performanceAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Performance.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Performance.GetKeyValue()) : new VesselSpecificAttribute();

            if (performanceAttribute != null && performanceAttribute.AttributeDetail == null)
            {
                performanceAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            performanceAttribute.VesId = _vesselId;
            performanceAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_Performance.GetKeyValue();
            performanceAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            performanceAttribute.AttributeDetail.AttributeBoolValue = IsPerformanceAccessible;

            // ValueBit-based settings keep whatever AttributeDetail was loaded and only set
            // ValueBit, VesId and the code.
            var shipSureAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ShipSure.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ShipSure.GetKeyValue()) : new VesselSpecificAttribute();
            shipSureAttribute.VesId = _vesselId;
            shipSureAttribute.ValueBit = IsAccessShipsure;
            shipSureAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_ShipSure.GetKeyValue();

            var crewTeamAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewTeams.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewTeams.GetKeyValue()) : new VesselSpecificAttribute();
            if (crewTeamAttribute != null && crewTeamAttribute.AttributeDetail == null)
            {
                crewTeamAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            crewTeamAttribute.VesId = _vesselId;
            crewTeamAttribute.ValueBit = IsCrewTeamsStructure;
            crewTeamAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_CrewTeams.GetKeyValue();

            var allotmentAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Allotments.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Allotments.GetKeyValue()) : new VesselSpecificAttribute();
            if (allotmentAttribute != null && allotmentAttribute.AttributeDetail == null)
            {
                allotmentAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            allotmentAttribute.VesId = _vesselId;
            allotmentAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_Allotments.GetKeyValue();
            allotmentAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            allotmentAttribute.AttributeDetail.AttributeBoolValue = IsAllotmentsAccessible;

            var availabilityAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accessibility.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accessibility.GetKeyValue()) : new VesselSpecificAttribute();
            if (availabilityAttribute != null && availabilityAttribute.AttributeDetail == null)
            {
                availabilityAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            availabilityAttribute.VesId = _vesselId;
            availabilityAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_Accessibility.GetKeyValue();
            availabilityAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            availabilityAttribute.AttributeDetail.AttributeBoolValue = IsAvailabilityAccessible;

            var NANAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NAN.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NAN.GetKeyValue()) : new VesselSpecificAttribute();
            if (NANAttribute != null && NANAttribute.AttributeDetail == null)
            {
                NANAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            NANAttribute.VesId = _vesselId;
            NANAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_NAN.GetKeyValue();
            NANAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            NANAttribute.AttributeDetail.AttributeBoolValue = IsNANAccessible;

            var crewchangeAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ChangeByOffice.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_ChangeByOffice.GetKeyValue()) : new VesselSpecificAttribute();
            crewchangeAttribute.VesId = _vesselId;
            crewchangeAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_ChangeByOffice.GetKeyValue();
            crewchangeAttribute.ValueBit = IsCrewChangeByOffice;

            var certificatesAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewCertificates.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_CrewCertificates.GetKeyValue()) : new VesselSpecificAttribute();
            if (certificatesAttribute != null && certificatesAttribute.AttributeDetail == null)
            {
                certificatesAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            certificatesAttribute.VesId = _vesselId;
            certificatesAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_CrewCertificates.GetKeyValue();
            certificatesAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            certificatesAttribute.AttributeDetail.AttributeBoolValue = IsCrewCertificateAccessible;

            var accountingAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accounting.GetKeyValue()) ?
                   _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_Accounting.GetKeyValue()) : new VesselSpecificAttribute();
            if (accountingAttribute != null && accountingAttribute.AttributeDetail == null)
            {
                accountingAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            accountingAttribute.VesId = _vesselId;
            accountingAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_Accounting.GetKeyValue();
            accountingAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            accountingAttribute.AttributeDetail.AttributeBoolValue = IsAccountingAccessible;

            // Optional int settings follow one rule. A loaded attribute is always sent, marked
            // IsDeleted when the field is now blank. With no loaded attribute, one is created only
            // when the field has a value. Example: loaded 5 and then cleared sends IsDeleted;
            // never stored and left blank sends nothing.
            var joiningBradingAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_JoiningBriefing.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_JoiningBriefing.GetKeyValue()) :
                (JoiningBriefingValue.HasValue ? new VesselSpecificAttribute() : null);

            if (joiningBradingAttribute != null && joiningBradingAttribute.AttributeDetail == null)
            {
                joiningBradingAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }

            if (joiningBradingAttribute != null && JoiningBriefingValue.HasValue)
            {
                joiningBradingAttribute.VesId = _vesselId;
                joiningBradingAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_JoiningBriefing.GetKeyValue();
                joiningBradingAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
                joiningBradingAttribute.AttributeDetail.AttributeIntValue = JoiningBriefingValue.Value;
            }
            else if (joiningBradingAttribute != null)
            {
                joiningBradingAttribute.IsDeleted = true;
            }

            var historicNANAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_HistoricNAN.GetKeyValue()) ?
                    _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_HistoricNAN.GetKeyValue()) : (HistoricNANDays.HasValue ? new VesselSpecificAttribute() : null);
            if (historicNANAttribute != null && historicNANAttribute.AttributeDetail == null)
            {
                historicNANAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            if (historicNANAttribute != null && HistoricNANDays.HasValue)
            {
                historicNANAttribute.VesId = _vesselId;
                historicNANAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_HistoricNAN.GetKeyValue();
                historicNANAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
                historicNANAttribute.AttributeDetail.AttributeIntValue = HistoricNANDays.Value;
            }
            else if (historicNANAttribute != null)
            {
                historicNANAttribute.IsDeleted = true;
            }

            var nextReviewAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NextReview.GetKeyValue()) ?
                  _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_NextReview.GetKeyValue()) : (NextReviewValue.HasValue ? new VesselSpecificAttribute() : null);
            if (nextReviewAttribute != null && nextReviewAttribute.AttributeDetail == null)
            {
                nextReviewAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            if (nextReviewAttribute != null && NextReviewValue.HasValue)
            {
                nextReviewAttribute.VesId = _vesselId;
                nextReviewAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_NextReview.GetKeyValue();
                nextReviewAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
                nextReviewAttribute.AttributeDetail.AttributeIntValue = NextReviewValue.Value;
                // This unit key is what SetConfigurationDetails matches against
                // ContractLengthUnitList when it reads the value back.
                nextReviewAttribute.AttributeDetail.Identifier = ReviewContractUnit.GetKeyValue();
            }
            else if (nextReviewAttribute != null)
            {
                nextReviewAttribute.IsDeleted = true;
            }

            var wrcommentAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_IsWRCommentApplicableForAll.GetKeyValue()) ?
                _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_IsWRCommentApplicableForAll.GetKeyValue()) :
                new VesselSpecificAttribute();
            if (wrcommentAttribute != null && wrcommentAttribute.AttributeDetail == null)
            {
                wrcommentAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            wrcommentAttribute.VesId = _vesselId;
            wrcommentAttribute.ValueBit = IsWRCommentApplicableForAll;
            wrcommentAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_IsWRCommentApplicableForAll.GetKeyValue();

            var enforceSigOnMeetingandmidtermFeedback = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK.GetKeyValue()) ?
             _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK.GetKeyValue()) :
             new VesselSpecificAttribute();
            if (enforceSigOnMeetingandmidtermFeedback != null && enforceSigOnMeetingandmidtermFeedback.AttributeDetail == null)
            {
                enforceSigOnMeetingandmidtermFeedback.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            enforceSigOnMeetingandmidtermFeedback.VesId = _vesselId;
            enforceSigOnMeetingandmidtermFeedback.ValueBit = IsEnforceSigonMeetingAndMidTermFeedback;
            enforceSigOnMeetingandmidtermFeedback.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_IS_ENFORCE_SIGN_ON_MEETING_MIDTERM_FEEDBACK.GetKeyValue();


            var onboardingExpensesAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_EXPENSES.GetKeyValue()) ?
             _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_EXPENSES.GetKeyValue()) :
             new VesselSpecificAttribute();

            if (onboardingExpensesAttribute != null && onboardingExpensesAttribute.AttributeDetail == null)
            {
                onboardingExpensesAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            onboardingExpensesAttribute.VesId = _vesselId;
            onboardingExpensesAttribute.ValueBit = IsOnboardingExpensesTabVisible;
            onboardingExpensesAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_EXPENSES.GetKeyValue();

            // Follows the same optional rule as the int settings above, but the value goes in
            // ValueInt instead of in a detail.
            var daystoactivateOnboardingcrew = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_DaysToActivate.GetKeyValue()) ?
             _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_DaysToActivate.GetKeyValue()) :
             (DayToActivateCrew.HasValue ? new VesselSpecificAttribute() : null);

            if (daystoactivateOnboardingcrew != null && DayToActivateCrew.HasValue)
            {
                daystoactivateOnboardingcrew.VesId = _vesselId;
                daystoactivateOnboardingcrew.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_DaysToActivate.GetKeyValue();
                daystoactivateOnboardingcrew.ValueInt = DayToActivateCrew.Value;
                // HasValue is true inside this branch, so ValueBit is always true whenever a day
                // count is saved.
                daystoactivateOnboardingcrew.ValueBit = DayToActivateCrew.HasValue;
            }
            else if (daystoactivateOnboardingcrew != null)
            {
                daystoactivateOnboardingcrew.IsDeleted = true;
            }

            var nexOfKinDetailsAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_NEXT_OF_KIN_DETAILS.GetKeyValue()) ?
             _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_NEXT_OF_KIN_DETAILS.GetKeyValue()) : new VesselSpecificAttribute();

            nexOfKinDetailsAccess.VesId = _vesselId;
            nexOfKinDetailsAccess.ValueBit = IsEnableNextOfKinDetails;
            nexOfKinDetailsAccess.VlkIdLookupCode = VesselSpecificAttributeType.VM_NEXT_OF_KIN_DETAILS.GetKeyValue();

            var midTermFeedbackAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_MID_TERM_FEEDBACK.GetKeyValue()) ?
            _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_MID_TERM_FEEDBACK.GetKeyValue()) : new VesselSpecificAttribute();

            // Written back as the three mid-term settings that SetConfigurationDetails reads.
            // ValueInt may be saved as null.
            midTermFeedbackAccess.VesId = _vesselId;
            midTermFeedbackAccess.ValueBit = IsEnableMidTermFeedbackColumn;
            midTermFeedbackAccess.ValueInt = MidTermDiscussionDays;
            // Unlike the detail-based flags, the loaded detail is kept here and only its
            // AttributeValue is overwritten.
            if (midTermFeedbackAccess.AttributeDetail == null)
            {
                midTermFeedbackAccess.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            midTermFeedbackAccess.AttributeDetail.AttributeValue = MidTermColumnName;

            midTermFeedbackAccess.VlkIdLookupCode = VesselSpecificAttributeType.VM_CREW_ENFORCE_MID_TERM_FEEDBACK.GetKeyValue();

            var onboardingAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ONBOARDING.GetKeyValue()) ?
              _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ONBOARDING.GetKeyValue()) : new VesselSpecificAttribute();

            onboardingAccess.VesId = _vesselId;
            onboardingAccess.ValueBit = IsEnableSignOnMeetingColumn;
            onboardingAccess.VlkIdLookupCode = VesselSpecificAttributeType.VM_CREW_ENFORCE_ONBOARDING.GetKeyValue();

            var activeOBJAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ACTIVE_OBJ.GetKeyValue()) ?
             _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_ACTIVE_OBJ.GetKeyValue()) : new VesselSpecificAttribute();

            activeOBJAccess.VesId = _vesselId;
            activeOBJAccess.ValueBit = IsEnableActiveOBJ;
            activeOBJAccess.VlkIdLookupCode = VesselSpecificAttributeType.VM_CREW_ENFORCE_ACTIVE_OBJ.GetKeyValue();

            var nextAppraisalAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_NEXT_APPRAISAL.GetKeyValue()) ?
            _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_CREW_ENFORCE_NEXT_APPRAISAL.GetKeyValue()) : new VesselSpecificAttribute();

            nextAppraisalAccess.VesId = _vesselId;
            nextAppraisalAccess.ValueBit = IsEnableNextAppraisal;
            nextAppraisalAccess.VlkIdLookupCode = VesselSpecificAttributeType.VM_CREW_ENFORCE_NEXT_APPRAISAL.GetKeyValue();

            var restrictPlannedCrewPDAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD.GetKeyValue()) ?
            _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD.GetKeyValue()) : new VesselSpecificAttribute();

            restrictPlannedCrewPDAccess.VesId = _vesselId;
            restrictPlannedCrewPDAccess.ValueBit = RestrictPlannedCrewPDView;
            restrictPlannedCrewPDAccess.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_RESTRICT_PLANNEDCREW_PD.GetKeyValue();

            var createAutoUserAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue()) ?
            _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue()) : new VesselSpecificAttribute();

            // Both auto-user attributes carry CreateAutoUser as ValueBit, but
            // SetConfigurationDetails reads the flag only from this one.
            createAutoUserAccess.VesId = _vesselId;
            createAutoUserAccess.ValueBit = CreateAutoUser;
            createAutoUserAccess.ValueInt = CreateUserDays;
            createAutoUserAccess.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_CREATE_AUTO_USER.GetKeyValue();

            var activateAutoUserAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER.GetKeyValue()) ?
            _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER.GetKeyValue()) : new VesselSpecificAttribute();


            activateAutoUserAccess.VesId = _vesselId;
            activateAutoUserAccess.ValueBit = CreateAutoUser;
            activateAutoUserAccess.ValueInt = ActivateUserDays;
            activateAutoUserAccess.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_ACTIVATE_AUTO_USER.GetKeyValue();

            var managementResponsibilityAttribute = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_MgmtRequireAppr.GetKeyValue()) ?
                    _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VM_Crew_MgmtRequireAppr.GetKeyValue()) : new VesselSpecificAttribute();
            if (managementResponsibilityAttribute != null && managementResponsibilityAttribute.AttributeDetail == null)
            {
                managementResponsibilityAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            }

            managementResponsibilityAttribute.VesId = _vesselId;
            managementResponsibilityAttribute.VlkIdLookupCode = VesselSpecificAttributeType.VM_Crew_MgmtRequireAppr.GetKeyValue();
            managementResponsibilityAttribute.AttributeDetail = new VesselSpecificAttributeDetail();
            // Only ticked identifiers are stored. If the responsibilities were never loaded,
            // AttributeIDs becomes null and replaces whatever was stored.
            managementResponsibilityAttribute.AttributeDetail.AttributeIDs = ResponsibilityTypesList != null ? ResponsibilityTypesList.Where(x => x.IsSelected).Select(x => x.LookUp.Identifier).ToList() : null;

            var managementOnboardingPaymentCardAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_PAYMENTCARD.GetKeyValue()) ?
             _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_PAYMENTCARD.GetKeyValue()) : new VesselSpecificAttribute();

            if (managementOnboardingPaymentCardAccess != null && managementOnboardingPaymentCardAccess.AttributeDetail == null)
            {
                managementOnboardingPaymentCardAccess.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            managementOnboardingPaymentCardAccess.VesId = _vesselId;
            managementOnboardingPaymentCardAccess.ValueBit = IsOnboardingPaymentCardTabVisible;
            managementOnboardingPaymentCardAccess.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_PAYMENTCARD.GetKeyValue();

            var managementOnboardingCommunicationsAccess = _configDetails.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_COMMUNICATIONS.GetKeyValue()) ?
             _configDetails.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_COMMUNICATIONS.GetKeyValue()) : new VesselSpecificAttribute();

            if (managementOnboardingCommunicationsAccess != null && managementOnboardingCommunicationsAccess.AttributeDetail == null)
            {
                managementOnboardingCommunicationsAccess.AttributeDetail = new VesselSpecificAttributeDetail();
            }
            managementOnboardingCommunicationsAccess.VesId = _vesselId;
            managementOnboardingCommunicationsAccess.ValueBit = IsOnboardingCommunicationsTabVisible;
            managementOnboardingCommunicationsAccess.VlkIdLookupCode = VesselSpecificAttributeType.VESSEL_MANAGEMENT_CREW_COMMUNICATIONS.GetKeyValue();

            // Twenty-two attributes are always appended, in this order. The ones after them are
            // appended only under their own conditions.
            saveRequest.Add(managementResponsibilityAttribute);
            saveRequest.Add(restrictPlannedCrewPDAccess);
            saveRequest.Add(siteAttribute);
            saveRequest.Add(allotmentAttribute);
            saveRequest.Add(accountingAttribute);
            saveRequest.Add(NANAttribute);
            saveRequest.Add(availabilityAttribute);
            saveRequest.Add(performanceAttribute);
            saveRequest.Add(certificatesAttribute);
            saveRequest.Add(shipSureAttribute);
            saveRequest.Add(crewTeamAttribute);
            saveRequest.Add(wrcommentAttribute);
            saveRequest.Add(crewchangeAttribute);
            saveRequest.Add(enforceSigOnMeetingandmidtermFeedback);
            saveRequest.Add(onboardingExpensesAttribute);
            saveRequest.Add(nexOfKinDetailsAccess);
            saveRequest.Add(midTermFeedbackAccess);
            saveRequest.Add(onboardingAccess);
            saveRequest.Add(activeOBJAccess);
            saveRequest.Add(nextAppraisalAccess);
            saveRequest.Add(managementOnboardingPaymentCardAccess);
            saveRequest.Add(managementOnboardingCommunicationsAccess);
            // An auto-user attribute is sent when its VseId is non-blank or its ValueBit is true.
            // Example: with CreateAutoUser false and a blank VseId, it is left out entirely.
            if (createAutoUserAccess != null && (!string.IsNullOrWhiteSpace(createAutoUserAccess.VseId) || createAutoUserAccess.ValueBit.GetValueOrDefault()))
            {
                saveRequest.Add(createAutoUserAccess);
            }
            if (activateAutoUserAccess != null && (!string.IsNullOrWhiteSpace(activateAutoUserAccess.VseId) || activateAutoUserAccess.ValueBit.GetValueOrDefault()))
            {
                saveRequest.Add(activateAutoUserAccess);
            }
            // These four are null only when they were never loaded and the field is blank, so a
            // null check decides whether each is included.
            if (daystoactivateOnboardingcrew != null)
            {
                saveRequest.Add(daystoactivateOnboardingcrew);
            }
            if (joiningBradingAttribute != null)
            {
                saveRequest.Add(joiningBradingAttribute);
            }
            if (historicNANAttribute != null)
            {
                saveRequest.Add(historicNANAttribute);
            }
            if (nextReviewAttribute != null)
            {
                saveRequest.Add(nextReviewAttribute);
            }
            // Returns the caller's list, which now holds between 22 and 28 attributes from this
            // tab.
            return saveRequest;
        }

        #endregion
        #endregion

        #region IDisposable Members
        /// <summary>
        /// Refresh must not run after this: GetContractUnitList assigns ReviewContractUnit, and
        /// that setter invokes the callback, which is now null.
        /// </summary>
        public override void Cleanup()
        {
            _addConditionalDirty = null;
            _responsibilityTypesSelectCommand = null;
            // Clearing before dropping the reference empties the list for anything still bound to
            // it. The setter then raises a change notification for the null.
            if (ContractLengthUnitList != null)
            {
                ContractLengthUnitList.Clear();
                ContractLengthUnitList = null;
            }
            if (SiteList != null)
            {
                SiteList.Clear();
                SiteList = null;
            }
            if (ResponsibilityTypesList != null)
            {
                // The collection's own Cleanup runs before the reference is dropped and before the
                // base Cleanup.
                ResponsibilityTypesList.Cleanup();
                ResponsibilityTypesList = null;
            }
            base.Cleanup();
        }


        #endregion
    }
}
