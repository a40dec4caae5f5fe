/*
 * Wraps a VesselManagementDetail entity for binding. Its dates, limits, identifiers and funding
 * flag are properties that write through to the entity, call AddConditionalIsDirty on real changes
 * and raise change notifications. Building the view model with an existing entity runs
 * OnInitialised, which sets the funding flags, reads two security permissions and rebuilds the
 * child service and responsibility collections from the entity. Company details for four owner
 * roles load on demand through GetCompanyDetailCommand, which starts an async lookup only for a
 * role whose detail is still null. Cleanup tears down both child collections before the base
 * cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementDetailViewModel : BaseEntityWrapper<VesselManagementDetail>
    {

        /// <summary>
        /// Set to true at the start of OnInitialised and back to false at its end, so it is true
        /// only while that method rebuilds state.
        /// </summary>
        bool _isInitialised;
        bool _fundingAvailable;
        /// <summary>
        /// Only OnInitialised writes these two fields, and it sets exactly one of them to true
        /// depending on FundingRequired.
        /// </summary>
        bool _fundingAvailableYes;
        bool _fundingAvailableNo;
        /// <summary>
        /// Both child collections stay null until OnInitialised finds items on the entity, and go
        /// back to null after Cleanup.
        /// </summary>
        SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel> _vesselResponsibilities;
        SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel> _vesselServices;
        /// <summary>
        /// Per-role caches for company details; while one is null, GetCompanyDetail may start a
        /// lookup for that role.
        /// </summary>
        CompanyEntityDetailsViewModel _ownerDetail;
        CompanyEntityDetailsViewModel _beneficiaryOwnerDetail;
        CompanyEntityDetailsViewModel _registeredOwnerDetail;
        CompanyEntityDetailsViewModel _effectiveGroupClientDetail;
        bool _showEffectiveGroupClient;
        bool _isShowCrewCellMaintainer;
        /// <summary>
        /// Backing field for GetCompanyDetailCommand, created on first read.
        /// </summary>
        RelayCommand<string> _getCompanyDetailCommand;

        /// <summary>
        /// Every entity-backed property uses this pattern. The getter returns null when there is no
        /// entity. Without an entity the setter does nothing and raises no notification. With an
        /// entity it writes the value and calls AddConditionalIsDirty only when the value differs,
        /// and it raises PropertyChanged even when the value is unchanged.
        /// </summary>
        public DateTime? VesselManagemetEndDate
        {
            get => Entity?.VesselManagemetEndDate;
            set
            {
                if (Entity != null)
                {
                    // Static Equals compares the boxed values, so setting null over a stored null
                    // counts as unchanged and no dirty mark is added.
                    if (!Equals(Entity.VesselManagemetEndDate, value))
                    {
                        Entity.VesselManagemetEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselManagemetEndDate);
                }
            }
        }

        public DateTime? VesselManagemetStartDate
        {
            get => Entity?.VesselManagemetStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselManagemetStartDate, value))
                    {
                        Entity.VesselManagemetStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselManagemetStartDate);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores scale, so setting 1.00 over a stored 1.0 compares equal and
        /// leaves the entity unmarked, though PropertyChanged is still raised.
        /// </summary>
        public decimal? VesselLimit
        {
            get => Entity?.VesselLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselLimit, value))
                    {
                        Entity.VesselLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselLimit);
                }
            }
        }

        public decimal? OfficeLimit
        {
            get => Entity?.OfficeLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OfficeLimit, value))
                    {
                        Entity.OfficeLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OfficeLimit);
                }
            }
        }

        public decimal? Level1Limit
        {
            get => Entity?.Level1Limit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level1Limit, value))
                    {
                        Entity.Level1Limit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level1Limit);
                }
            }
        }

        public decimal? Level2Limit
        {
            get => Entity?.Level2Limit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level2Limit, value))
                    {
                        Entity.Level2Limit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level2Limit);
                }
            }
        }

        public decimal? Level3Limit
        {
            get => Entity?.Level3Limit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Level3Limit, value))
                    {
                        Entity.Level3Limit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Level3Limit);
                }
            }
        }

        public decimal? ClientLimit
        {
            get => Entity?.ClientLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientLimit, value))
                    {
                        Entity.ClientLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientLimit);
                }
            }
        }

        public DateTime? EstimatedManagementStartDate
        {
            get => Entity?.EstimatedManagementStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedManagementStartDate, value))
                    {
                        Entity.EstimatedManagementStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedManagementStartDate);
                }
            }
        }

        public DateTime? EstimatedManagementEndDate
        {
            get => Entity?.EstimatedManagementEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.EstimatedManagementEndDate, value))
                    {
                        Entity.EstimatedManagementEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EstimatedManagementEndDate);
                }
            }
        }

        public DateTime? VesselProcurementEndDate
        {
            get => Entity?.VesselProcurementEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselProcurementEndDate, value))
                    {
                        Entity.VesselProcurementEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselProcurementEndDate);
                }
            }
        }

        public DateTime? VesselProcurementStartDate
        {
            get => Entity?.VesselProcurementStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselProcurementStartDate, value))
                    {
                        Entity.VesselProcurementStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselProcurementStartDate);
                }
            }
        }

        public DateTime? AccountEndDate
        {
            get => Entity?.AccountEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountEndDate, value))
                    {
                        Entity.AccountEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountEndDate);
                }
            }
        }

        /// <summary>
        /// Changing this updates only the entity. FundingAvailable, FundingAvailableYes and
        /// FundingAvailableNo are derived from it only in OnInitialised and are not refreshed here.
        /// </summary>
        public bool? FundingRequired
        {
            get => Entity?.FundingRequired;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FundingRequired, value))
                    {
                        Entity.FundingRequired = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FundingRequired);
                }
            }
        }

        public decimal? FreightLimit
        {
            get => Entity?.FreightLimit;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FreightLimit, value))
                    {
                        Entity.FreightLimit = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FreightLimit);
                }
            }
        }

        /// <summary>
        /// Runs from the entity-taking constructor after the base constructor. It sets the funding
        /// flags, reads the security permissions, then rebuilds the child collections from the
        /// entity's lists.
        /// </summary>
        private void OnInitialised()
        {
            _isInitialised = true;

            // The bool? is boxed and passed to Convert.ToBoolean(object), so a null
            // FundingRequired becomes false. For example, null gives FundingAvailable false and
            // sets FundingAvailableNo to true.
            _fundingAvailable = Convert.ToBoolean(FundingRequired);
            // The fields are written directly and notifications raised by hand, so bound controls
            // refresh even when the value equals the default false.
            RaisePropertyChanged(() => FundingAvailable);

            if (Convert.ToBoolean(FundingRequired))
            {
                _fundingAvailableYes = true;
                RaisePropertyChanged(() => FundingAvailableYes);
            }
            else
            {
                _fundingAvailableNo = true;
                RaisePropertyChanged(() => FundingAvailableNo);
            }

            CheckSecurityControls();

            if (Entity != null)
            {
                // The collection is rebuilt only when the entity has at least one service. A null
                // or empty list leaves whatever VesselServices already holds, which right after
                // construction is null.
                if (Entity.Services != null && Entity.Services.Any())
                {
                    if (VesselServices == null)
                    {
                        VesselServices = new SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel>();
                    }

                    // CleanupItems runs on the current children before Clear empties the list.
                    // Each entity service is then wrapped in its own child view model that shares
                    // this NavigationContext.
                    VesselServices.CleanupItems();
                    VesselServices.Clear();
                    VesselServices.AddRange(Entity.Services.Select(x => new VesselOfficeServiceDetailViewModel(x, NavigationContext)).ToList());
                }

                // Same rebuild rule as the services: a null or empty responsibilities list leaves
                // the existing collection untouched.
                if (Entity.Responsibilities != null && Entity.Responsibilities.Any())
                {
                    if (VesselResponsibilities == null)
                    {
                        VesselResponsibilities = new SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel>();
                    }

                    VesselResponsibilities.CleanupItems();
                    VesselResponsibilities.Clear();
                    VesselResponsibilities.AddRange(Entity.Responsibilities.Select(x => new VesselResponsibilityServiceDetailViewModel(x, NavigationContext)).ToList());
                }

            }
            _isInitialised = false;
        }

        /// <summary>
        /// Created once on first access and reused afterwards. The command parameter is the role
        /// name that GetCompanyDetail matches.
        /// </summary>
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get { return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail)); }
        }

        /// <summary>
        /// Queries the module service for two permission keys under the Vessel module.
        /// ShowEffectiveGroupClient is set through its field with a forced notification, while
        /// IsShowCrewCellMaintainer goes through its property setter.
        /// </summary>
        private void CheckSecurityControls()
        {
            _showEffectiveGroupClient = VMService.ModuleService.GetSecurityKey("Vessel", "AF709949-1479-424C-85C7-3D44FD2251CA").Permission;
            RaisePropertyChanged(() => ShowEffectiveGroupClient);
            IsShowCrewCellMaintainer = VMService.ModuleService.GetSecurityKey("Vessel", "00CADE36-F09A-4982-B7E4-41CA415CA152").Permission;
        }

        /// <summary>
        /// Role names are matched case-sensitively against four fixed strings; blank input or any
        /// other string does nothing. Because &amp;&amp; binds tighter than ||, each line pairs a
        /// role with its own cache check. For example, a second "Owner" request after a successful
        /// load finds OwnerDetail set and starts no lookup.
        /// </summary>
        private void GetCompanyDetail(string selectedOwnerType)
        {
            if (!string.IsNullOrWhiteSpace(selectedOwnerType))
            {
                if (selectedOwnerType.Equals("Owner") && OwnerDetail == null ||
                    selectedOwnerType.Equals("Beneficiary Owner") && BeneficiaryOwnerDetail == null ||
                    selectedOwnerType.Equals("Registered Owner") && RegisteredOwnerDetail == null ||
                    selectedOwnerType.Equals("Effective Group Client") && EffectiveGroupClientDetail == null)
                {
                    // The task is held in a local and not awaited, so the command returns at once
                    // while the lookup finishes asynchronously.
                    Task task = GetCompanyDetailById(selectedOwnerType);
                }
            }
        }

        /// <summary>
        /// Maps the role to its id property, fetches company details with a fresh cancellation
        /// token, and stores a new CompanyEntityDetailsViewModel in that role's detail property.
        /// AddIsBusy at the start is paired with RemoveIsBusy at the end.
        /// </summary>
        private async Task GetCompanyDetailById(string selectedOwnerType)
        {
            AddIsBusy();

            // If the role matches none of the four names, companyId stays null and that null is
            // still passed to the service.
            string companyId = null;


            EvraTo.Framework.Common.Model.Accounts.CompanyEntityDetails company = null;
            if (selectedOwnerType.Equals("Owner"))
            {
                companyId = OwnerId;
            }
            else if (selectedOwnerType.Equals("Beneficiary Owner"))
            {
                companyId = BeneficiaryOwnerId;
            }
            else if (selectedOwnerType.Equals("Registered Owner"))
            {
                companyId = RegisteredOwnerId;
            }
            else if (selectedOwnerType.Equals("Effective Group Client"))
            {
                companyId = EffectiveGroupClientId;
            }
            try
            {
                // The current token is released before a new one is created, so this call runs
                // with its own token.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // Awaited inside the try, so cancellation or any other exception is handled here
                // rather than escaping into the unawaited task.
                company = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(companyId, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            catch (Exception)
            {
                // After a failure or a cancellation, company stays null. No detail is then
                // assigned and the role's cache stays null, so a later command can try again.
                company = null;
            }


            if (company != null)
            {
                if (selectedOwnerType.Equals("Owner"))
                {
                    OwnerDetail = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
                else if (selectedOwnerType.Equals("Beneficiary Owner"))
                {
                    BeneficiaryOwnerDetail = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
                else if (selectedOwnerType.Equals("Registered Owner"))
                {
                    RegisteredOwnerDetail = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
                else if (selectedOwnerType.Equals("Effective Group Client"))
                {
                    EffectiveGroupClientDetail = new CompanyEntityDetailsViewModel(company, NavigationContext);
                }
            }

            // Reached after success and after either handled exception, so the earlier AddIsBusy
            // call is always balanced.
            RemoveIsBusy();
        }

        /// <summary>
        /// Each child collection is torn down in order: CleanupItems, Clear, then Cleanup on the
        /// collection itself. The property is then set to null, so a later rebuild creates a new
        /// collection. Base cleanup runs last, after the children are released.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselServices != null)
            {
                VesselServices.CleanupItems();
                VesselServices.Clear();
                VesselServices.Cleanup();
                VesselServices = null;
            }

            if (VesselResponsibilities != null)
            {
                VesselResponsibilities.CleanupItems();
                VesselResponsibilities.Clear();
                VesselResponsibilities.Cleanup();
                VesselResponsibilities = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// The identifier properties use the same write-through pattern. object.Equals compares
        /// strings by value, so assigning an equal string does not mark the entity dirty.
        /// </summary>
        public string VesselManagementId
        {
            get { return Entity != null ? Entity.VesselManagementId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementId, value))
                    {
                        Entity.VesselManagementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselManagementId);
                }
            }
        }

        /// <summary>
        /// Changing an id does not clear the matching detail property, so a detail loaded earlier
        /// stays cached and GetCompanyDetail will not fetch again for that role.
        /// </summary>
        public string OwnerId
        {
            get { return Entity != null ? Entity.OwnerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OwnerId, value))
                    {
                        Entity.OwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OwnerId);
                }
            }
        }

        public string BeneficiaryOwnerId
        {
            get { return Entity != null ? Entity.BeneficiaryOwnerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BeneficiaryOwnerId, value))
                    {
                        Entity.BeneficiaryOwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.BeneficiaryOwnerId);
                }
            }
        }

        public string RegisteredOwnerId
        {
            get { return Entity != null ? Entity.RegisteredOwnerId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RegisteredOwnerId, value))
                    {
                        Entity.RegisteredOwnerId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RegisteredOwnerId);
                }
            }
        }

        public string EffectiveGroupClientId
        {
            get { return Entity != null ? Entity.EffectiveGroupClientId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EffectiveGroupClientId, value))
                    {
                        Entity.EffectiveGroupClientId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EffectiveGroupClientId);
                }
            }
        }

        /// <summary>
        /// Detail properties keep their state in this view model's own fields rather than on the
        /// entity. GetCompanyDetailById assigns them once a lookup returns a company.
        /// </summary>
        public CompanyEntityDetailsViewModel BeneficiaryOwnerDetail
        {
            get { return _beneficiaryOwnerDetail; }
            set { Set(() => BeneficiaryOwnerDetail, ref _beneficiaryOwnerDetail, value); }
        }

        public CompanyEntityDetailsViewModel EffectiveGroupClientDetail
        {
            get { return _effectiveGroupClientDetail; }
            set { Set(() => EffectiveGroupClientDetail, ref _effectiveGroupClientDetail, value); }
        }

        /// <summary>
        /// These flags are set from FundingRequired in OnInitialised. Writes through these setters
        /// change only the fields, not the entity.
        /// </summary>
        public bool FundingAvailable
        {
            get { return _fundingAvailable; }
            set { Set(() => FundingAvailable, ref _fundingAvailable, value); }
        }

        public bool FundingAvailableNo
        {
            get { return _fundingAvailableNo; }
            set { Set(() => FundingAvailableNo, ref _fundingAvailableNo, value); }
        }

        public bool FundingAvailableYes
        {
            get { return _fundingAvailableYes; }
            set { Set(() => FundingAvailableYes, ref _fundingAvailableYes, value); }
        }

        public bool IsShowCrewCellMaintainer
        {
            get { return _isShowCrewCellMaintainer; }
            set { Set(() => IsShowCrewCellMaintainer, ref _isShowCrewCellMaintainer, value); }
        }

        public CompanyEntityDetailsViewModel OwnerDetail
        {
            get { return _ownerDetail; }
            set { Set(() => OwnerDetail, ref _ownerDetail, value); }
        }

        public CompanyEntityDetailsViewModel RegisteredOwnerDetail
        {
            get { return _registeredOwnerDetail; }
            set { Set(() => RegisteredOwnerDetail, ref _registeredOwnerDetail, value); }
        }

        /// <summary>
        /// CheckSecurityControls sets this from a security key during OnInitialised.
        /// </summary>
        public bool ShowEffectiveGroupClient
        {
            get { return _showEffectiveGroupClient; }
            set { Set(() => ShowEffectiveGroupClient, ref _showEffectiveGroupClient, value); }
        }

        /// <summary>
        /// OnInitialised replaces this with a new collection when it is null and the entity has
        /// responsibilities. Cleanup sets it back to null.
        /// </summary>
        public SpecialisedObservableCollection<VesselResponsibilityServiceDetailViewModel> VesselResponsibilities
        {
            get { return _vesselResponsibilities; }
            set { Set(() => VesselResponsibilities, ref _vesselResponsibilities, value); }
        }

        public SpecialisedObservableCollection<VesselOfficeServiceDetailViewModel> VesselServices
        {
            get { return _vesselServices; }
            set { Set(() => VesselServices, ref _vesselServices, value); }
        }

        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string VesselManagementTypeId
        {
            get { return Entity != null ? Entity.VesselManagementTypeId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselManagementTypeId, value))
                    {
                        Entity.VesselManagementTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselManagementTypeId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity != null ? Entity.CoyId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        /// <summary>
        /// Leaves everything at its defaults. OnInitialised is not run, so no permissions are read
        /// and both collections stay null.
        /// </summary>
        public VesselManagementDetailViewModel()
        {
        }

        /// <summary>
        /// Passes the entity to the base first, then runs OnInitialised so the funding flags,
        /// security flags and child collections reflect that entity.
        /// </summary>
        public VesselManagementDetailViewModel(VesselManagementDetail entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public VesselManagementDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a newly created empty VesselManagementDetail. OnInitialised is not called on this
        /// path, so the funding flags, security flags and child collections keep their defaults.
        /// </summary>
        public VesselManagementDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementDetail(), context, true, isStartMarkingDirty, true)
        {
        }
    }
}
