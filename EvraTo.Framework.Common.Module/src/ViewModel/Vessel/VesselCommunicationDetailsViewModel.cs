/*
 * Presents one vessel communication record (number or email, type, description, provider company,
 * contract start and expiry dates, primary flag) for editing, and saves or soft-deletes it through
 * the marine data service. The Com*, VesId, CtyId and name properties read and write the wrapped
 * Entity directly, while SelectedItem mirrors the chosen provider company and writes its id back
 * into ComProvider. On initialisation the view model cancels any earlier work, builds a provider
 * lookup limited to vessel providers, loads the current provider from the maintainer service, and
 * only then registers the validation rules. The rules are linked: once either contract date is
 * set, a provider and a start date become required, and IsRequired plus command state are
 * refreshed whenever a date or the provider changes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Text.RegularExpressions;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class VesselCommunicationDetailsViewModel : BaseEntityWrapper<VesselCommunicationDetails>
    {
        #region Fields

        private bool _byPassAutoAuditing;
        private bool _isDuplicate;
        /// <summary>
        /// Local copy of the primary flag; it is seeded from ComPrimaryContact in OnInitialised,
        /// and changes only flow from it to the entity, not back.
        /// </summary>
        private bool _isPrimaryContact;

        private CompanyLookupControlViewModel _companyLookupData;
        /// <summary>
        /// Provider currently chosen in the lookup; its CompanyId is the value stored in
        /// ComProvider.
        /// </summary>
        private BaseScrollItem<CompanySearchResponse> _selectedItem;

        private bool _isRequired;
        #endregion

        #region Property

        public bool ByPassAutoAuditing
        {
            get { return _byPassAutoAuditing; }
            set { Set(() => ByPassAutoAuditing, ref _byPassAutoAuditing, value); }
        }
        public bool IsDuplicate
        {
            get { return _isDuplicate; }
            set { Set(() => IsDuplicate, ref _isDuplicate, value); }
        }
        public bool IsPrimaryContact
        {
            get { return _isPrimaryContact; }
            set
            {
                // ComPrimaryContact is written only when Set reports a real change, so setting the
                // same value again does not touch the entity.
                if (Set(() => IsPrimaryContact, ref _isPrimaryContact, value))
                {
                    ComPrimaryContact = value;
                }
            }
        }

        public CompanyLookupControlViewModel CompanyLookupData
        {
            get { return _companyLookupData; }
            set { Set(() => CompanyLookupData, ref _companyLookupData, value); }
        }

        public BaseScrollItem<CompanySearchResponse> SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Reacting only on a real change avoids rewriting ComProvider when the same item
                // is assigned again.
                if (Set(() => SelectedItem, ref _selectedItem, value))
                {
                    CompanyLookupOnSelectedItemChanged();
                }
            }
        }

        public bool IsRequired
        {
            get
            {
                // Recomputed on every read. A null nullable date gives an empty string from
                // ToString, so each date counts only when set: with no dates and no provider this
                // is false, and setting just the expiry date makes it true.
                _isRequired = !string.IsNullOrWhiteSpace(Entity.ComExpiryDate.ToString()) ||
                    !string.IsNullOrEmpty(Entity.ComStartDate.ToString()) || SelectedItem != null;

                return _isRequired;
            }
        }

        public string ComId
        {
            get { return Entity != null ? Entity.ComId : null; }
            set
            {
                // With no Entity the setter does nothing, not even a change notification. The
                // Changing hook may alter the value by reference; the entity is updated, dirtiness
                // recorded and the Changed hook run only when the result differs, but the
                // notification is raised either way. The other entity-backed properties below
                // follow the same steps.
                if (Entity != null)
                {
                    OnComIdChanging(ref value);
                    if (!object.Equals(Entity.ComId, value))
                    {
                        Entity.ComId = value;
                        AddConditionalIsDirty();
                        OnComIdChanged();
                    }
                    RaisePropertyChanged(() => ComId);
                }
            }
        }

        public string VesId
        {
            get { return Entity != null ? Entity.VesId : null; }
            set
            {
                if (Entity != null)
                {
                    OnVesIdChanging(ref value);
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                        OnVesIdChanged();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string CtyId
        {
            get { return Entity != null ? Entity.CtyId : null; }
            set
            {
                if (Entity != null)
                {
                    OnCtyIdChanging(ref value);
                    if (!object.Equals(Entity.CtyId, value))
                    {
                        Entity.CtyId = value;
                        AddConditionalIsDirty();
                        OnCtyIdChanged();
                    }
                    RaisePropertyChanged(() => CtyId);
                }
            }
        }

        public string ComDesc
        {
            get { return Entity != null ? Entity.ComDesc : null; }
            set
            {
                if (Entity != null)
                {
                    OnComDescChanging(ref value);
                    if (!object.Equals(Entity.ComDesc, value))
                    {
                        Entity.ComDesc = value;
                        AddConditionalIsDirty();
                        OnComDescChanged();
                    }
                    RaisePropertyChanged(() => ComDesc);
                }
            }
        }

        public string ComProvider
        {
            get { return Entity != null ? Entity.ComProvider : null; }
            set
            {
                if (Entity != null)
                {
                    OnComProviderChanging(ref value);
                    if (!object.Equals(Entity.ComProvider, value))
                    {
                        // Besides user edits, this is written from
                        // CompanyLookupOnSelectedItemChanged, so picking or clearing a provider in
                        // the lookup lands here.
                        Entity.ComProvider = value;
                        AddConditionalIsDirty();
                        OnComProviderChanged();
                    }
                    RaisePropertyChanged(() => ComProvider);
                }
            }
        }

        public string ComNumber
        {
            get { return Entity != null ? Entity.ComNumber : null; }
            set
            {
                if (Entity != null)
                {
                    OnComNumberChanging(ref value);
                    if (!object.Equals(Entity.ComNumber, value))
                    {
                        Entity.ComNumber = value;
                        AddConditionalIsDirty();
                        OnComNumberChanged();
                    }
                    RaisePropertyChanged(() => ComNumber);
                }
            }
        }

        public string CtyName
        {
            get { return Entity != null ? Entity.CtyName : null; }
            set
            {
                if (Entity != null)
                {
                    OnCtyNameChanging(ref value);
                    if (!object.Equals(Entity.CtyName, value))
                    {
                        Entity.CtyName = value;
                        AddConditionalIsDirty();
                        OnCtyNameChanged();
                    }
                    RaisePropertyChanged(() => CtyName);
                }
            }
        }

        public string CmpName
        {
            get { return Entity != null ? Entity.CmpName : null; }
            set
            {
                if (Entity != null)
                {
                    OnCmpNameChanging(ref value);
                    if (!object.Equals(Entity.CmpName, value))
                    {
                        Entity.CmpName = value;
                        AddConditionalIsDirty();
                        OnCmpNameChanged();
                    }
                    RaisePropertyChanged(() => CmpName);
                }
            }
        }

        public bool ComDeleted
        {
            get { return Entity != null ? Entity.ComDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    OnComDeletedChanging(ref value);
                    if (!object.Equals(Entity.ComDeleted, value))
                    {
                        // ExecuteDelete sets this flag on the entity directly rather than through
                        // this setter, so a delete does not go through these hooks.
                        Entity.ComDeleted = value;
                        AddConditionalIsDirty();
                        OnComDeletedChanged();
                    }
                    RaisePropertyChanged(() => ComDeleted);
                }
            }
        }

        public bool? ComPrimaryContact
        {
            get { return Entity != null ? Entity.ComPrimaryContact : null; }
            set
            {
                if (Entity != null)
                {
                    OnComPrimaryContactChanging(ref value);
                    if (!object.Equals(Entity.ComPrimaryContact, value))
                    {
                        Entity.ComPrimaryContact = value;
                        AddConditionalIsDirty();
                        OnComPrimaryContactChanged();
                    }
                    RaisePropertyChanged(() => ComPrimaryContact);
                }
            }
        }

        public DateTime? ComStartDate
        {
            get { return Entity != null ? Entity.ComStartDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnComStartDateChanging(ref value);
                    if (!object.Equals(Entity.ComStartDate, value))
                    {
                        // The Changed call here reaches OnComStartDateChanged, a full method in
                        // this class, which refreshes IsRequired, command state and SelectedItem
                        // listeners.
                        Entity.ComStartDate = value;
                        AddConditionalIsDirty();
                        OnComStartDateChanged();
                    }
                    RaisePropertyChanged(() => ComStartDate);
                }
            }
        }

        public DateTime? ComExpiryDate
        {
            get { return Entity != null ? Entity.ComExpiryDate : null; }
            set
            {
                if (Entity != null)
                {
                    OnComExpiryDateChanging(ref value);
                    if (!object.Equals(Entity.ComExpiryDate, value))
                    {
                        Entity.ComExpiryDate = value;
                        AddConditionalIsDirty();
                        OnComExpiryDateChanged();
                    }
                    RaisePropertyChanged(() => ComExpiryDate);
                }
            }
        }

        #endregion

        /// <summary>
        /// Wraps an existing entity with delete confirmation left to the base default; it starts
        /// the async initialisation but does not wait for it to finish.
        /// </summary>
        public VesselCommunicationDetailsViewModel(VesselCommunicationDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public VesselCommunicationDetailsViewModel(VesselCommunicationDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselCommunicationDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Used for new entities when 'new' button used
        /// </summary>
        public VesselCommunicationDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselCommunicationDetails(), context, true, isStartMarkingDirty)
        {
            // Only this constructor, which builds a fresh entity for the 'new' path, runs
            // OnCreated before initialisation.
            OnCreated();
            OnInitialised();
        }

        public VesselCommunicationDetailsViewModel(VesselCommunicationDetails entity, INavigationContext context, bool showConfirmDelete, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, showConfirmDelete)
        {
            OnInitialised();
        }

        /// <summary>
        /// Parameterless form runs no initialisation, so it has no provider lookup, no loaded
        /// provider and no validation rules.
        /// </summary>
        public VesselCommunicationDetailsViewModel()
            : base()
        {

        }

        #region Methods

        /// <summary>
        /// Async void: callers, including the constructors, continue once the provider load first
        /// awaits, so SelectedItem and the validation rules can appear after construction has
        /// returned.
        /// </summary>
        public async void OnInitialised()
        {
            // Written to the field rather than the property so the IsPrimaryContact setter does
            // not write back to ComPrimaryContact; a null flag is shown as false.
            _isPrimaryContact = ComPrimaryContact ?? false;
            // Cancels and releases any earlier token before making a new one, so a repeated
            // initialisation does not leave an older provider load running.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            CompanyLookupParameters parameters = new CompanyLookupParameters();
            parameters.CompanyType = CompanyTypeEnum.VesselProvider;
            parameters.CompanyTypes = new List<CompanyTypeEnum>()
            {
                CompanyTypeEnum.VesselProvider
            };

            // OnProviderChanged is the callback through which a choice made in the lookup reaches
            // SelectedItem.
            CompanyLookupData = new CompanyLookupControlViewModel(this.NavigationContext, parameters, OnProviderChanged);

            await Task.WhenAll(SetSelectedItem(token));

            // Rules are added only after the provider load, so the provider and start date rules
            // first run with SelectedItem already filled in when the load succeeded.
            CreateValidationRules();
        }

        /// <summary>
        ///  When ComStartDate property value has been changed.
        /// </summary>
        public void OnComStartDateChanged()
        {
            CheckContactDetails();
            // The provider rule depends on the dates, so listeners on SelectedItem are told to
            // re-read it after the start date changes.
            RaisePropertyChanged(() => SelectedItem);
        }

        /// <summary>
        /// When ExpiryDate property value has been changed.
        /// </summary>
        public void OnComExpiryDateChanged()
        {
            CheckContactDetails();

            // Only when no date and no provider remain, so the start date and provider fields are
            // refreshed once their requirement has gone away.
            if (!this.IsRequired)
            {
                RaisePropertyChanged(() => ComStartDate);
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        private async Task SetSelectedItem(CancellationToken token)
        {
            //Selected Vessel Provider
            if (!string.IsNullOrWhiteSpace(Entity.ComProvider))
            {
                CompanyEntityDetails providerDetails = null;

                try
                {
                    // Cancellation is swallowed, so a cancelled load simply leaves providerDetails
                    // null and no provider is selected.
                    providerDetails = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(ComProvider, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (providerDetails != null)
                {
                    // Assigning through the property triggers CompanyLookupOnSelectedItemChanged,
                    // which writes CmpId back to ComProvider; when it equals the stored id the
                    // entity is not marked dirty.
                    SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse
                    {
                        CompanyId = providerDetails.CmpId,
                        CompanyName = providerDetails.CmpName,
                        Address = providerDetails.CmpAddr,
                        Email = providerDetails.CmpEmail,
                        Fax = providerDetails.CmpFax,
                        PostCode = providerDetails.CmpPostCode,
                        State = providerDetails.CmpState,
                        Telephone = providerDetails.CmpTelephone,
                        Town = providerDetails.CmpTown,
                        CountryId = providerDetails.CntId,
                        Country = providerDetails.Country?.CntDesc,
                    });
                }
            }
        }

        /// <summary>
        /// Create the DXV rules.
        /// </summary>
        private void CreateValidationRules()
        {
            // By the convention all these rules follow, an empty string means valid and any other
            // string is the message shown.
            this.AddPropertyValidation(() => this.ComNumber, () => IsValidCommunicationNumber());
            this.AddPropertyValidation(() => this.CtyId, () => string.IsNullOrWhiteSpace(CtyId) ? "Communication type cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.ComStartDate, () => IsValidContractStartDate());
            // Lifted comparison: when either date is null the result is false and no error is
            // given; both dates on the same day give the error.
            this.AddPropertyValidation(() => this.ComExpiryDate, () => ComExpiryDate <= ComStartDate ? "Contract expiry date cannot be equal or less than start date." : string.Empty);

            this.AddPropertyValidation(() => this.SelectedItem, () => IsValidProvider());
        }

        
        /// <summary>
        /// Checks in order and reports only the first failure: blank, then the duplicate flag, then
        /// email format.
        /// </summary>
        private string IsValidCommunicationNumber()
        {
            string validationError = string.Empty;
            if (string.IsNullOrWhiteSpace(ComNumber))
            {
                validationError = "Communication number or email cannot be blank.";
            }
            else if (IsDuplicate)
            {
                validationError = "Duplicate communication is not allowed.";
            }
            else if (!IsValidEmail())
            {
                validationError = "Enter valid email id.";
            }

            return validationError;
        }

        private string IsValidContractStartDate()
        {
            string validationError = string.Empty;

            // A start date is required once an expiry date or a provider exists. The second test
            // is false when either date is null, so it only fires with both dates set and start on
            // or after expiry.
            if ((ComExpiryDate != null || SelectedItem?.Entity != null) && ComStartDate == null)
            {
                validationError = "Select contract start date.";
            }
            else if (ComStartDate >= ComExpiryDate)
            {
                validationError = "Contract start date cannot be equal or greater than expiry date.";
            }

            return validationError;
        }

        private string IsValidProvider()
        {
            string validationError = string.Empty;

            // The provider becomes mandatory as soon as either contract date is set; a selected
            // item with a blank CompanyId counts as no provider.
            if ((ComStartDate != null || ComExpiryDate != null) && 
                (SelectedItem?.Entity == null || string.IsNullOrWhiteSpace(SelectedItem.Entity.CompanyId)))
            {
                validationError = "Select provider.";
            }

            return validationError;
        }

        private bool IsValidEmail()
        {
            // Format is checked only for the email communication type; every other type passes.
            if (CtyId == EnumsHelper.GetKeyValue(VesselCommunicationType.Email))
            {
                // Regex.Match returns an empty match rather than null when nothing matches, so a
                // non-matching number reaches the comparison with an empty Value.
                Match m = regex.Match(ComNumber ?? "");

                if (m != null)
                {
                    if(m.Value != ComNumber)
                    {
                        return false;
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Case-insensitive pattern: a local part of word characters, dots or hyphens, an at sign,
        /// a domain part, then a dot and at least two more characters.
        /// </summary>
        private Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-\.]+)([.]+[(\w)]{2,})", RegexOptions.IgnoreCase);

        /// <summary>
        /// The provider chosen in the lookup becomes the selected item.
        /// </summary>
        private void OnProviderChanged(BaseScrollItem<CompanySearchResponse> selectedProvider)
        {
            SelectedItem = selectedProvider;
        }

        private void CompanyLookupOnSelectedItemChanged()
        {
            // Clearing the selection, or an item without an entity, stores null as the provider
            // id.
            ComProvider = SelectedItem != null && SelectedItem.Entity != null ? SelectedItem.Entity.CompanyId : null;
            CheckContactDetails();
        }

        private void CheckContactDetails()
        {
            RaisePropertyChanged(() => IsRequired);
            // IsRequired is re-announced and command availability refreshed, so dependent fields
            // and commands follow every date or provider change.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Asks the vessel service whether a matching communication exists, using the token from
        /// the latest initialisation. A null request (no Entity) or a cancelled call yields false.
        /// </summary>
        private async Task<bool> CheckIsDuplicate()
        {
            var request = CreateRequest();

            if (request != null)
            {
                var token = GetCurrentCancellationToken();

                var result = false;

                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.CheckVesselCommunicationExists(request, token);
                }
                catch (OperationCanceledException)
                {
                }

                if (result)
                {
                    // This method only ever sets the flag to true; re-running validation makes the
                    // communication number rule show the duplicate message straight away.
                    IsDuplicate = true;
                    VMService.DialogService.Alert("Duplicate communication found!");
                    Validate();
                }
                
                return result;
            }

            return false;
        }

        private CommunicationExistsRequest CreateRequest()
        {
            if (Entity != null)
            {
                // Includes the record's own ComId along with the vessel, number and type.
                return new CommunicationExistsRequest()
                {
                    VesselId = Entity.VesId,
                    CommunicationNumber = Entity.ComNumber,
                    CommunicationTypeId = Entity.CtyId,
                    CommunicationId = Entity.ComId
                };
            }

            return null;
        }
        #endregion

        #region Overrides

        protected override async Task<UpdateResponse<VesselCommunicationDetails>> ExecuteSave(VesselCommunicationDetails entity, CancellationToken token)
        {
            // Trimming goes through the properties, so the trimmed text is written to Entity; only
            // spaces are removed from the number.
            ComNumber = ComNumber.TrimStart(' ');
            ComNumber = ComNumber.TrimEnd(' ');

            if (!string.IsNullOrWhiteSpace(ComDesc))
            {
                // The description loses leading and trailing newlines, carriage returns and
                // spaces, and is left as it is when blank.
                ComDesc = ComDesc.TrimStart(new char[] { '\n', '\r', ' ' });
                ComDesc = ComDesc.TrimEnd(new char[] { '\n', '\r', ' ' });
            }

            // A null primary flag is sent as false.
            entity.ComPrimaryContact = entity.ComPrimaryContact ?? false;

            var request = new VesselCommunicationRequest
            {
                Entity = entity,

                RefetchAfterSave = false
            };

            return await VMService.DataService.SSMarineAPI.SaveVesselCommunication(request, token);
        }

        protected override async Task<UpdateResponse<VesselCommunicationDetails>> ExecuteDelete(VesselCommunicationDetails entity, CancellationToken token)
        {
            if (entity != null)
            {
                // Soft delete: the record is flagged and sent through the same save call instead
                // of being removed.
                entity.ComDeleted = true;
            }

            var request = new VesselCommunicationRequest
            {
                Entity = entity,
                RefetchAfterSave = false
            };

            return await VMService.DataService.SSMarineAPI.SaveVesselCommunication(request, token);
        }

        public override void Cleanup()
        {
            if (SelectedItem  != null)
            {
                // Setting SelectedItem to null goes through its setter, which also sets
                // ComProvider to null on the entity before the lookup and base are cleaned up.
                SelectedItem.Cleanup();
                SelectedItem = null;
            }

            if (CompanyLookupData != null)
            {
                CompanyLookupData.Cleanup();
                CompanyLookupData = null;
            }

            base.Cleanup();
        }

        #endregion
        /// <summary>
        /// Optional hooks used by the property setters; when no implementing part exists, C# drops
        /// the calls and the setters behave as if the hooks were absent. The Changed hooks for the
        /// two dates are ordinary methods defined above.
        /// </summary>
        partial void OnComIdChanging(ref string value);
        partial void OnComIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnCtyIdChanging(ref string value);
        partial void OnCtyIdChanged();
        partial void OnComDescChanging(ref string value);
        partial void OnComDescChanged();
        partial void OnComProviderChanging(ref string value);
        partial void OnComProviderChanged();
        partial void OnComNumberChanging(ref string value);
        partial void OnComNumberChanged();
        partial void OnCtyNameChanging(ref string value);
        partial void OnCtyNameChanged();
        partial void OnCmpNameChanging(ref string value);
        partial void OnCmpNameChanged();
        partial void OnComDeletedChanging(ref bool value);
        partial void OnComDeletedChanged();
        partial void OnComPrimaryContactChanging(ref bool? value);
        partial void OnComPrimaryContactChanged();
        partial void OnComStartDateChanging(ref DateTime? value);
        partial void OnComExpiryDateChanging(ref DateTime? value);
    }
}
