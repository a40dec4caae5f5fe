/*
 * Wraps a vessel DTO for editing. Each entity-backed property forwards to the DTO, marks the
 * wrapper dirty only when the value really changes, and raises change notification whenever an
 * entity exists. Construction builds six lookup controls, and their selection callbacks copy the
 * chosen company or port identifier onto the vessel. Changing the IMO number re-runs the pattern
 * check and validation. When the number passes, it also starts an asynchronous duplicate lookup
 * whose matches are shown in an alert and exposed as a summary list. Cleanup releases the lookups,
 * the summary list and the selected fleet before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using System.Text.RegularExpressions;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.DataServices.Shared.Contracts;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Threading;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselViewModel : BaseEntityWrapper<EvraTo.Contracts.DtoClasses.Vessel>
    {
        /// <summary>
        /// Backing value for SelectedFleetId; it is not stored on the vessel entity, so changing it
        /// never marks the wrapper dirty.
        /// </summary>
        private string _selectedFleetId;
        /// <summary>
        /// Selected fleet detail; in this part it is only cleaned up and released, in Cleanup.
        /// </summary>
        private FleetDetailViewModel _selectedFleet;
        /// <summary>
        /// Reset to false at the start of every duplicate IMO check.
        /// </summary>
        private bool _isImoDuplicate;
        private CompanyLookupControlViewModel _registryOwnerCompanyLookup;
        private CompanyLookupControlViewModel _beneficiaryOwnerCompanyLookup;
        private PortLookupControlViewModel _portLookupControl;
        private CompanyLookupControlViewModel _classSocietyLookup;
        private CompanyLookupControlViewModel _clientLookup;
        private CompanyLookupControlViewModel _piClubLookup;
        /// <summary>
        /// Vessels reported as already using the entered IMO number; null when no duplicate result
        /// applies.
        /// </summary>
        private List<VesselSummary> _vesselSummaryDetailsList;

        public DateTime? BuiltDate
        {
            // Returns null rather than throwing when no entity is wrapped.
            get => Entity?.BuiltDate;
            set
            {
                // Every entity-backed setter follows this shape. Without an entity the value is
                // dropped and no notification is raised. With one, dirtiness is recorded only on a
                // real change, but PropertyChanged fires either way so bindings re-read the value.
                if (Entity != null)
                {
                    // Nullable Equals treats two nulls as equal, so writing null over null neither
                    // updates the entity nor marks it dirty.
                    if (!Entity.BuiltDate.Equals(value))
                    {
                        Entity.BuiltDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BuiltDate);
                }
            }
        }

        public float? InternationalGrossTonnage
        {
            get => Entity?.InternationalGrossTonnage;
            set
            {
                if (Entity != null)
                {
                    if (!Entity.InternationalGrossTonnage.Equals(value))
                    {
                        Entity.InternationalGrossTonnage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InternationalGrossTonnage);
                }
            }
        }

        public int? SummerDeadWeight
        {
            get => Entity?.SummerDeadWeight;
            set
            {
                if (Entity != null)
                {
                    if (!Entity.SummerDeadWeight.Equals(value))
                    {
                        Entity.SummerDeadWeight = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SummerDeadWeight);
                }
            }
        }
        public decimal? VesNewSumDwt
        {
            get => Entity?.VesNewSumDwt;
            set
            {
                if (Entity != null)
                {
                    if (!Entity.VesNewSumDwt.Equals(value))
                    {
                        Entity.VesNewSumDwt = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesNewSumDwt);
                }
            }
        }

        /// <summary>
        /// Pattern an IMO number must match for IsBlank to become true; it is built once per view
        /// model and reused for every IMO change.
        /// </summary>
        private Regex regexImoNumber = new Regex(@"^[A-Za-z0-9-\S][^\`|\~|\!|\@|\#|\$|\%|\^|\&|\*|\(|\)|\+|\=|\[|\{|\]|\}|\||\\|\'|\<|\,|\.|\>|\?|\/|\""|\;|\:|\s]*$");

        /// <summary>
        /// Result of the last IMO pattern check, read by the rule registered in
        /// CreateAddVesselValidations; only OnImonumberChanged updates it.
        /// </summary>
        private bool _isBlank = false;

        public string VesselName
        {
            get { return Entity != null ? Entity.VesselName : default(string); }
            set
            {
                if (Entity != null)
                {
                    // object.Equals accepts null on either side, so clearing an already-null name
                    // is not counted as a change.
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        public string CallSign
        {
            get { return Entity != null ? Entity.CallSign : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CallSign, value))
                    {
                        Entity.CallSign = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CallSign);
                }
            }
        }


        public string VesselTypeId
        {
            get { return Entity != null ? Entity.VesselTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselTypeId, value))
                    {
                        Entity.VesselTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselTypeId);
                }
            }
        }

        public string VesselStatusId
        {
            get { return Entity != null ? Entity.VesselStatusId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselStatusId, value))
                    {
                        Entity.VesselStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselStatusId);
                }
            }
        }

        /// <summary>
        /// Not entity-backed: the value lives only on the view model and is changed through the
        /// base Set helper.
        /// </summary>
        public string SelectedFleetId
        {
            get { return _selectedFleetId; }
            set { Set(() => SelectedFleetId, ref _selectedFleetId, value); }
        }

        /// <summary>
        /// Wraps an existing vessel and passes false where the entity-less constructor passes true.
        /// Lookups are built only after the base constructor has set up the entity and navigation
        /// context.
        /// </summary>
        public VesselViewModel(EvraTo.Contracts.DtoClasses.Vessel entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Starts a new, empty vessel with dirty marking enabled from the start.
        /// </summary>
        public VesselViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps an existing vessel with dirty marking enabled from the start.
        /// </summary>
        public VesselViewModel(EvraTo.Contracts.DtoClasses.Vessel entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Creates a fresh Vessel DTO so every entity-backed property works immediately.
        /// </summary>
        public VesselViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.DtoClasses.Vessel(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates the lookup controls, each restricted to one company type (or to ports) and wired
        /// to a callback that writes the selection back to the vessel. It must run after the base
        /// constructor because every lookup takes NavigationContext.
        /// </summary>
        private void OnInitialised()
        {
            // Initialize registry owner company lookup control.
            var registryOwnerCompanyLookupParameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.RegisteredOwner, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.RegisteredOwner } };
            RegistryOwnerCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, registryOwnerCompanyLookupParameters, RegistryOwnerCompanyLookupOnSelectedItemChanged, false);

            // Initialize beneficiary owner company lookup control.
            var beneficiaryOwnerCompanyLookupParameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.BeneficialOwner, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.BeneficialOwner } };
            BeneficiaryOwnerCompanyLookup = new CompanyLookupControlViewModel(NavigationContext, beneficiaryOwnerCompanyLookupParameters, BeneficiaryOwnerCompanyLookupOnSelectedItemChanged, false);

            // Initialize port lookup control.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, null, null, PortLookupControlOnSelectedItemChanged, VesselFlag);

            // Initialize class society company lookup control.
            var classSocietyLookupParameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.ClassSocietyOld, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.ClassSocietyOld } };
            ClassSocietyLookup = new CompanyLookupControlViewModel(NavigationContext, classSocietyLookupParameters, ClassificationSocietySelectedItemChanged, false);

            // Initialize client company lookup control.
            var clientLookupParameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.Client, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Client } };
            ClientLookup = new CompanyLookupControlViewModel(NavigationContext, clientLookupParameters, ClientLookupOnSelectedItemChanged, false);

            // Initialize P & I CLub company lookup control.
            var piClubLookupParameters = new CompanyLookupParameters { CompanyType = CompanyTypeEnum.PAndIClub, CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.PAndIClub } };
            PiClubLookup = new CompanyLookupControlViewModel(NavigationContext, piClubLookupParameters, PiClubLookupOnSelectedItemChanged, false);
        }

        /// <summary>
        /// Runs only from the Imonumber setter after a real change, so re-assigning the same number
        /// never restarts the duplicate check.
        /// </summary>
        private void OnImonumberChanged()
        {
            // Set before Validate so the IMO rule sees the result for the number just entered; a
            // null number counts as failing.
            IsBlank = Imonumber != null && regexImoNumber.IsMatch(Imonumber);
            Validate();
            if (!string.IsNullOrWhiteSpace(Imonumber) && IsBlank)
            {
                // The task is not awaited: the setter returns at once and the check finishes on
                // its own, showing its alert and list later.
                var task = CheckDuplicateImoNumberAsync();
            }
            else
            {
                // A failed or empty number drops any earlier duplicate list, so deleting the
                // number after a duplicate alert hides the old matches.
                if (VesselSummaryDetailsList != null)
                {
                    VesselSummaryDetailsList = null;
                }
            }
        }

        /// <summary>
        /// Keeps the port lookup filtered to the vessel's flag country. The null guard covers
        /// changes made before OnInitialised creates the lookup or after Cleanup releases it.
        /// </summary>
        private void OnVesselFlagChanged()
        {
            if (PortLookupControl != null)
            {
                PortLookupControl.CountryId = VesselFlag;
            }
        }

        /// <summary>
        /// Copies the chosen company's id to RegisteredOwner. A cleared selection, an item without
        /// an entity, or a null id all clear the owner instead. The other company callbacks below
        /// apply the same rule to their own property.
        /// </summary>
        private void RegistryOwnerCompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.CompanyId != null)
            {
                RegisteredOwner = selectedItem.Entity.CompanyId;
            }
            else
            {
                RegisteredOwner = null;
            }
        }

        private void BeneficiaryOwnerCompanyLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.CompanyId != null)
            {
                BeneficiaryOwner = selectedItem.Entity.CompanyId;
            }
            else
            {
                BeneficiaryOwner = null;
            }
        }

        /// <summary>
        /// Same rule as the company callbacks, except that the port's PortIdentifier goes to
        /// PortOfRegistry.
        /// </summary>
        private void PortLookupControlOnSelectedItemChanged(PortLookupWrapper selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.PortIdentifier != null)
            {
                PortOfRegistry = selectedItem.Entity.PortIdentifier;
            } else
            {
                PortOfRegistry = null;
            }
        }

        private void ClassificationSocietySelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.CompanyId != null)
            {
                ClassificationSociety = selectedItem.Entity.CompanyId;
            }
            else
            {
                ClassificationSociety = null;
            }
        }

        private void ClientLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.CompanyId != null)
            {
                Client = selectedItem.Entity.CompanyId;
            }
            else
            {
                Client = null;
            }
        }

        private void PiClubLookupOnSelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.CompanyId != null)
            {
                PandIclub = selectedItem.Entity.CompanyId;
            }
            else
            {
                PandIclub = null;
            }
        }

        /// <summary>
        /// Registers the IMO rule. An empty or null number passes, and any other number fails with
        /// "Invalid IMO number." unless the last pattern check succeeded. Only after this call does
        /// Imonumber carry the rule.
        /// </summary>
        public void CreateAddVesselValidations()
        {
            AddPropertyValidation(() => Imonumber, () => string.IsNullOrEmpty(Imonumber) ? string.Empty : Imonumber != null && !IsBlank ? "Invalid IMO number." : string.Empty);
        }

        private async Task<bool> CheckDuplicateImoNumberAsync()
        {
            IsImoDuplicate = false;
            // Drops the results of any earlier check before the new request starts.
            if (VesselSummaryDetailsList != null)
            {
                VesselSummaryDetailsList.Clear();
                VesselSummaryDetailsList = null;
            }
            AddIsBusy();
            // Replaces the previous cancellation token with a fresh one for this request. A
            // cancelled request leaves result null.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.Contracts.Custom.Vessel.VesselImoDetail result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.CheckVesselImoExists(new CheckVesselImoExistsRequest { VesselId = null, VesselImoNumber = Imonumber }, token);                
            }
            catch (OperationCanceledException) { /* this is expected */ }
            finally { RemoveIsBusy(); }
            // Alerts only when the service confirms existence and returns at least one summary.
            // Example: two matching vessels produce "IMO number already exists for 2 vessel(s)."
            // and the list then holds those two summaries.
            if (result != null && result.IsImoExists == true && result.VesselSummaryDetails != null && result.VesselSummaryDetails.Any())
            {
                VMService.DialogService.Alert(string.Format("IMO number already exists for {0} vessel(s).", result.VesselSummaryDetails.Count()));
                VesselSummaryDetailsList = result.VesselSummaryDetails;

            }
            // Validation re-runs whether or not duplicates were found, after the busy indicator
            // has been removed in finally.
            Validate();
            // Returns the current IsImoDuplicate value; OnImonumberChanged does not read it.
            return IsImoDuplicate;

        }

        /// <summary>
        /// Called by the base wrapper's save path; the save goes to the vessel core API with the
        /// caller's cancellation token.
        /// </summary>
        protected override async Task<UpdateResponse<EvraTo.Contracts.DtoClasses.Vessel>> ExecuteSave(EvraTo.Contracts.DtoClasses.Vessel entity, CancellationToken token)
        {
            return await VMService.DataService.VesselServiceCoreAPI.SaveVesselDetail(entity, true, token);
        }

        /// <summary>
        /// Cleans up each child view model and nulls its reference, raising change notification
        /// through the property setters. base.Cleanup runs last, so the wrapper's own state is torn
        /// down after its children.
        /// </summary>
        public override void Cleanup()
        {
            // Clearing before nulling empties the list instance that a binding may still hold.
            if (VesselSummaryDetailsList != null)
            {
                VesselSummaryDetailsList.Clear();
                VesselSummaryDetailsList = null;
            }
            if (RegistryOwnerCompanyLookup != null)
            {
                RegistryOwnerCompanyLookup.Cleanup();
                RegistryOwnerCompanyLookup = null;
            }
            if (BeneficiaryOwnerCompanyLookup != null)
            {
                BeneficiaryOwnerCompanyLookup.Cleanup();
                BeneficiaryOwnerCompanyLookup = null;
            }

            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }

            if (ClassSocietyLookup != null)
            {
                ClassSocietyLookup.Cleanup();
                ClassSocietyLookup = null;
            }

            if (ClientLookup != null)
            {
                ClientLookup.Cleanup();
                ClientLookup = null;
            }

            if (PiClubLookup != null)
            {
                PiClubLookup.Cleanup();
                PiClubLookup = null;
            }

            // Released through the field rather than a property, so no change notification is
            // raised for it.
            if (_selectedFleet != null)
            {
                _selectedFleet.Cleanup();
                _selectedFleet = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Plain property: each assignment raises change notification, even when the same instance
        /// is assigned again.
        /// </summary>
        public CompanyLookupControlViewModel RegistryOwnerCompanyLookup
        {
            get { return _registryOwnerCompanyLookup; }
            set
            {
                _registryOwnerCompanyLookup = value;
                RaisePropertyChanged(() => RegistryOwnerCompanyLookup);
            }
        }

        public CompanyLookupControlViewModel BeneficiaryOwnerCompanyLookup
        {
            get { return _beneficiaryOwnerCompanyLookup; }
            set
            {
                _beneficiaryOwnerCompanyLookup = value;
                RaisePropertyChanged(() => BeneficiaryOwnerCompanyLookup);
            }
        }

        public PortLookupControlViewModel PortLookupControl
        {
            get { return _portLookupControl; }
            set
            {
                _portLookupControl = value;
                RaisePropertyChanged(() => PortLookupControl);
            }
        }

        public CompanyLookupControlViewModel ClassSocietyLookup
        {
            get { return _classSocietyLookup; }
            set
            {
                _classSocietyLookup = value;
                RaisePropertyChanged(() => ClassSocietyLookup);
            }
        }

        public CompanyLookupControlViewModel ClientLookup
        {
            get { return _clientLookup; }
            set
            {
                _clientLookup = value;
                RaisePropertyChanged(() => ClientLookup);
            }
        }

        public CompanyLookupControlViewModel PiClubLookup
        {
            get { return _piClubLookup; }
            set
            {
                _piClubLookup = value;
                RaisePropertyChanged(() => PiClubLookup);
            }
        }

        /// <summary>
        /// Assigned by the duplicate check and cleared by IMO changes and Cleanup; null means there
        /// is no duplicate list to show.
        /// </summary>
        public List<VesselSummary> VesselSummaryDetailsList
        {
            get { return _vesselSummaryDetailsList; }
            set
            {
                _vesselSummaryDetailsList = value;
                RaisePropertyChanged(() => VesselSummaryDetailsList);
            }
        }

        public bool IsBlank
        {
            get { return _isBlank; }
            set
            {
                _isBlank = value;
                RaisePropertyChanged(() => IsBlank);
            }
        }

        /// <summary>
        /// Unlike the other entity-backed setters, a real change here also runs the pattern check,
        /// validation and possibly the asynchronous duplicate check. All of these happen before the
        /// Imonumber notification is raised.
        /// </summary>
        public string Imonumber
        {
            get { return Entity != null ? Entity.Imonumber : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Imonumber, value))
                    {
                        Entity.Imonumber = value;
                        AddConditionalIsDirty();
                        OnImonumberChanged();
                    }
                    RaisePropertyChanged(() => this.Imonumber);
                }
            }
        }

        /// <summary>
        /// Notifies through Set; the code in this part only ever assigns false.
        /// </summary>
        public bool IsImoDuplicate
        {
            get { return _isImoDuplicate; }
            set { Set(() => IsImoDuplicate, ref _isImoDuplicate, value); }
        }
    }
}
