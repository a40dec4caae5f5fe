/*
 * Builds and checks the cost-code lookups for one ledger entry. The constructor turns the eighteen
 * nullable flags of the flags object into required flags, then snapshots the entry's current
 * auxiliary. GetAuxiliaries may first ask the accounts service for descriptions, then creates one
 * lookup per required kind and seeds each from the ids already on the entry. Completeness is read
 * in two ways: the IsAuxiliary...Valid properties and IsSalesAuxiliaryMissing look at the lookups'
 * selections, while GetValidationError looks at the ids stored on the entry. CloneAuxiliary and
 * RestoreAuxiliary share AuxiliaryBeforeEdit to undo edits, and Cleanup releases the lookups and
 * drops the callback and snapshot.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Threading;
using DesignNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls
{
    public partial class AuxiliaryLookupsViewModel : BaseWrapper<GeneralLedgerVoucherAccount>
    {
        /// <summary>
        /// Handed to each lookup as its last constructor argument when GetAuxiliaries or
        /// InitAuxHfmC1C3 builds it. The field starts false, but the constructor parameter defaults
        /// to true, so it is off only when a caller passes false.
        /// </summary>
        bool _isValidationRequired = false;
        /// <summary>
        /// Guards GetAuxiliaries so the lookups are built once per load. It becomes true only at
        /// the end of a complete build, and RestoreAuxiliary is what sets it back to false.
        /// </summary>
        bool _isLoaded = false;

        /// <summary>
        /// Passed to every lookup along with its code kind, and never called by this class itself.
        /// It can be null, as the designer constructor shows.
        /// </summary>
        Action<Auxiliary, AuxiliaryListLookupWrapper> _selectionAction;

        /// <summary>
        /// Used in two places: it is written into the auxiliary's CoyId before the description
        /// fetch, and it is passed to every lookup. When it is null or empty, GetAuxiliaries skips
        /// the fetch but still builds the lookups.
        /// </summary>
        readonly string _accountingCompanyId;
        readonly string _auxiliaryHeading;
        /// <summary>
        /// Builds the entry's cost-code panel. Only codes flagged in flags get a lookup. A null
        /// flags object leaves every code optional, and no lookup is ever built. A snapshot of the
        /// entry's current codes is taken at the end so that RestoreAuxiliary can undo later edits.
        /// </summary>
        public AuxiliaryLookupsViewModel(string accountingCompanyId, GeneralLedgerVoucherAccount entity, ApplicableAccountAuxiliariesViewModel flags, INavigationContext context, Action<Auxiliary, AuxiliaryListLookupWrapper> selectionAction, string heading = null, bool isValidationRequired = true)
            : base(entity, context)
        {
            _isValidationRequired = isValidationRequired;
            _accountingCompanyId = accountingCompanyId;
            this._selectionAction = selectionAction;
            _auxiliaryHeading = heading;

            // Each flag is a nullable bool. A null flag counts as not required, the same as false.
            if (flags != null)
            {
                // Example: AuxGeneral1 = true gives true, and false gives false. The result is
                // assigned through the public property, which stores it through the same Set
                // helper that any later change would use.
                IsAuxiliaryGeneral1Required = flags.AuxGeneral1.HasValue && flags.AuxGeneral1.Value;
                IsAuxiliaryGeneral3Required = flags.AuxGeneral3.HasValue && flags.AuxGeneral3.Value;
                IsAuxiliaryInsuranceClaimRequired = flags.AuxClaims.HasValue && flags.AuxClaims.Value;
                IsAuxiliaryNationalityRequired = flags.AuxNationality.HasValue && flags.AuxNationality.Value;
                IsAuxiliaryRankRequired = flags.AuxRank.HasValue && flags.AuxRank.Value;
                IsAuxiliarySeasonalRequired = flags.AuxSeasonal.HasValue && flags.AuxSeasonal.Value;
                IsAuxiliaryVesselRequired = flags.AuxVessel.HasValue && flags.AuxVessel.Value;
                // The Vessel flag drives the entity-vessel lookup (Auxiliary.Entity). This is a
                // different lookup from AuxVessel, which drives the vessel-management lookup.
                IsAuxiliaryEntityVesselRequired = flags.Vessel.HasValue && flags.Vessel.Value;
                IsAuxiliaryDepartmentRequired = flags.Department.HasValue && flags.Department.Value;
                IsAuxiliaryEmployeeRequired = flags.Employee.HasValue && flags.Employee.Value;
                IsAuxiliaryProjectRequired = flags.Project.HasValue && flags.Project.Value;
                IsAuxiliaryGroupRequired = flags.Group.HasValue && flags.Group.Value;
                IsAuxiliaryExpenseRequired = flags.Expense.HasValue && flags.Expense.Value;
                IsAuxiliaryAux7Required = flags.Aux7.HasValue && flags.Aux7.Value;
                IsAuxiliaryAux8Required = flags.Aux8.HasValue && flags.Aux8.Value;
                IsAuxiliaryAux9Required = flags.Aux9.HasValue && flags.Aux9.Value;
                // The HFM C1 and C3 flags are the only ones whose lookups InitAuxHfmC1C3 can also
                // build, outside a full GetAuxiliaries load.
                IsAuxiliaryHfmc1Required = flags.Hfmc1.HasValue && flags.Hfmc1.Value;
                IsAuxiliaryHfmc3Required = flags.Hfmc3.HasValue && flags.Hfmc3.Value;
            }

            // This must run after base(entity, context) has set Entity. Otherwise the snapshot
            // would see no auxiliary and undo would restore null.
            CloneAuxiliary();

        }

        /// <summary>
        /// This constructor is for the designer. It turns on the seven original code kinds only,
        /// and passes a null selection callback and no accounting company.
        /// </summary>
        public AuxiliaryLookupsViewModel()
            : this(null, new GeneralLedgerVoucherAccount(), new ApplicableAccountAuxiliariesViewModel()
            {
                AuxClaims = true,
                AuxSeasonal = true,
                AuxNationality = true,
                AuxRank = true,
                AuxVessel = true,
                AuxGeneral1 = true,
                AuxGeneral3 = true
            }, DesignNavigationContext.DesignContext(), null, "Test Debit", true)
        {
            // The sample values are applied only in design mode. At run time this instance keeps a
            // null company id, so GetAuxiliaries never fetches descriptions.
            if (IsInDesignMode)
            {
                // A readonly field can still be assigned here because this is a constructor body.
                // This is the only place that overrides the null passed through this(...).
                _accountingCompanyId = "TQAH";
                // The chained constructor has already run CloneAuxiliary against the new, empty
                // entry before this point. So the undo snapshot does not hold these sample values,
                // and RestoreAuxiliary would put back what the first snapshot held.
                Entity.AccountId = "765756";
                // The sample auxiliary carries ids for the same seven kinds that the designer
                // flags turn on. Each of those lookups is therefore seeded with a selection when
                // GetAuxiliaries builds it.
                Entity.Auxiliary = new AuxiliaryDetail()
                {
                    ClaimsDescription = "Cargo gas compressor damage",
                    ClaimsId = "CGC",
                    SeasonalId = "5.1",
                    SeasonalDescription = "5.1 WAGES AND SOCIAL CHARGES FOR CREW",
                    NationalityId = "AUS",
                    NationalityDescription = "Australia",
                    CrewRankId = "Apprentice",
                    CrewRankDescription = "Apprentice (Restaurant)",
                    VesselManagementId = "GLAS00000014",
                    VesselName = "PHOENIX BETA",
                    General1Id = "M85106",
                    General1Description = "BANK CHARGES",
                    General3Id = "ROWN",
                    General3Description = "Radio Traffic Owners"
                };
            }
        }

        /// <summary>
        /// A lookup that was never built counts as valid, so a code that is not required never
        /// blocks the entry. This is true only once a lookup exists and has a selection. The same
        /// pattern repeats for each code below.
        /// </summary>
        public bool IsAuxiliaryInsuranceClaimValid
        {
            get
            {
                if (_insuranceClaimsLookup != null)
                {
                    return _insuranceClaimsLookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// This reads the seasonal lookup's current selection and does not look at the entry's
        /// SeasonalId, so the two can differ until a selection reaches the entry.
        /// </summary>
        public bool IsAuxiliarySeasonalValid
        {
            get
            {
                if (_seasonalLookup != null)
                {
                    return _seasonalLookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// A nationality or rank selection seeded by GetAuxiliaries carries only an Identifier and
        /// a Description. This check needs only a non-null SelectedItem, so such a seeded item
        /// counts as valid whatever fields it has.
        /// </summary>
        public bool IsAuxiliaryNationalityValid
        {
            get
            {
                if (_nationalityLookup != null)
                {
                    return _nationalityLookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryRankValid
        {
            get
            {
                if (_rankLookup != null)
                {
                    return _rankLookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// Validity depends only on having a selection. The ExcludeDeletedCompanyServices value
        /// given to this lookup plays no part in it.
        /// </summary>
        public bool IsAuxiliaryVesselValid
        {
            get
            {
                if (_vesselLookup != null)
                {
                    return _vesselLookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// General 1 and General 3 are among the seven kinds the designer constructor turns on, so
        /// in the designer both lookups are built whenever GetAuxiliaries runs.
        /// </summary>
        public bool IsAuxiliaryGeneral1Valid
        {
            get
            {
                if (_general1Lookup != null)
                {
                    return _general1Lookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryGeneral3Valid
        {
            get
            {
                if (_general3Lookup != null)
                {
                    return _general3Lookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// This reads the lookup built for the Auxiliary.Entity kind. That lookup exists only when
        /// the Vessel flag was set; AuxVessel has no effect on it.
        /// </summary>
        public bool IsAuxiliaryEntityVesselValid
        {
            get
            {
                if (_entityVesselLookup != null)
                {
                    return _entityVesselLookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// Example: Department is required and GetAuxiliaries has not run, so _departmentLookup is
        /// null. This getter then returns true, while IsSalesAuxiliaryMissing returns true for the
        /// same state.
        /// </summary>
        public bool IsAuxiliaryDepartmentValid
        {
            get
            {
                if (_departmentLookup != null)
                {
                    return _departmentLookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryEmployeeValid
        {
            get
            {
                if (_employeeLookup != null)
                {
                    return _employeeLookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryProjectValid
        {
            get
            {
                if (_projectLookup != null)
                {
                    return _projectLookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryGroupValid
        {
            get
            {
                if (_groupLookup != null)
                {
                    return _groupLookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryExpenseValid
        {
            get
            {
                if (_expenseLookup != null)
                {
                    return _expenseLookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryAux7Valid
        {
            get
            {
                if (_aux7Lookup != null)
                {
                    return _aux7Lookup.SelectedItem != null;
                }
                return true;
            }
        }

        public bool IsAuxiliaryAux8Valid
        {
            get
            {
                if (_aux8Lookup != null)
                {
                    return _aux8Lookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// A lookup seeded from Aux9Id gets the id as both ShortCode and Identifier. Validity here
        /// ignores both fields and checks only that some item is selected.
        /// </summary>
        public bool IsAuxiliaryAux9Valid
        {
            get
            {
                if (_aux9Lookup != null)
                {
                    return _aux9Lookup.SelectedItem != null;
                }
                return true;
            }
        }

        /// <summary>
        /// Takes the undo snapshot. When the entry has no auxiliary, the snapshot is null, so a
        /// later restore clears the codes rather than leaving edits in place.
        /// </summary>
        public void CloneAuxiliary()
        {
            // This is reset first so that a second call never leaves a snapshot from an earlier
            // entry.
            AuxiliaryBeforeEdit = null;

            // Both checks are needed. A null entry, or an entry without an auxiliary, leaves the
            // snapshot null from the line above.
            if (Entity != null && Entity.Auxiliary != null)
            {
                AuxiliaryBeforeEdit = Entity.Auxiliary.Clone();
            }
        }

        /// <summary>
        /// Puts the snapshot back as the entry's auxiliary. It assigns the snapshot object itself,
        /// not a copy, so edits made after a restore also change the snapshot. The loaded flag is
        /// cleared so that the next GetAuxiliaries rebuilds the lookups from the restored values.
        /// </summary>
        public void RestoreAuxiliary()
        {
            // If the snapshot is null, the entry's auxiliary becomes null. GetAuxiliaries then
            // skips the fetch and builds the required lookups with no selections.
            Entity.Auxiliary = AuxiliaryBeforeEdit;
            // The existing lookups stay in place, with their old selections, until GetAuxiliaries
            // runs again and replaces them with new objects.
            _isLoaded = false;
        }

        /// <summary>
        /// Each code kind has a required flag paired with a lookup field, as here. GetAuxiliaries
        /// builds a kind's lookup only when its flag is true.
        /// </summary>
        bool _isAuxiliaryInsuranceClaimRequired = false;
        AuxiliaryListLookupControlViewModel _insuranceClaimsLookup;

        bool _isAuxiliarySeasonalRequired = false;
        AuxiliaryListLookupControlViewModel _seasonalLookup;

        bool _isAuxiliaryNationalityRequired = false;
        AuxiliaryListLookupControlViewModel _nationalityLookup;

        bool _isAuxiliaryRankRequired = false;
        AuxiliaryListLookupControlViewModel _rankLookup;

        bool _isAuxiliaryVesselRequired = false;
        AuxiliaryListLookupControlViewModel _vesselLookup;

        bool _isAuxiliaryGeneral1Required = false;
        AuxiliaryListLookupControlViewModel _general1Lookup;

        bool _isAuxiliaryGeneral3Required = false;
        AuxiliaryListLookupControlViewModel _general3Lookup;

        /// <summary>
        /// This pair uses the Auxiliary.Entity kind, and it is the first pair that
        /// IsSalesAuxiliaryMissing checks.
        /// </summary>
        bool _isAuxiliaryEntityVesselRequired = false;
        AuxiliaryListLookupControlViewModel _entityVesselLookup;

        bool _isAuxiliaryDepartmentRequired = false;
        AuxiliaryListLookupControlViewModel _departmentLookup;

        bool _isAuxiliaryEmployeeRequired = false;
        AuxiliaryListLookupControlViewModel _employeeLookup;

        bool _isAuxiliaryProjectRequired = false;
        AuxiliaryListLookupControlViewModel _projectLookup;

        bool _isAuxiliaryGroupRequired = false;
        AuxiliaryListLookupControlViewModel _groupLookup;

        bool _isAuxiliaryExpenseRequired = false;
        AuxiliaryListLookupControlViewModel _expenseLookup;

        bool _isAuxiliaryAux7Required = false;
        AuxiliaryListLookupControlViewModel _aux7Lookup;

        bool _isAuxiliaryAux8Required = false;
        AuxiliaryListLookupControlViewModel _aux8Lookup;

        bool _isAuxiliaryAux9Required = false;
        AuxiliaryListLookupControlViewModel _aux9Lookup;

        /// <summary>
        /// The HFM C1 and C3 lookups can be built either by GetAuxiliaries, which always replaces
        /// them, or by InitAuxHfmC1C3, which builds them only while they are null.
        /// </summary>
        bool _isAuxiliaryHfmc1Required = false;
        AuxiliaryListLookupControlViewModel _hfmc1Lookup;

        bool _isAuxiliaryHfmc3Required = false;
        AuxiliaryListLookupControlViewModel _hfmc3Lookup;

        /// <summary>
        /// Stays null unless set elsewhere in this class. It is passed only to the vessel lookup.
        /// </summary>
        bool? ExcludeDeletedCompanyServices = null;

        /// <summary>
        /// Sets whether the vessel lookup leaves out vessels whose company services are deleted;
        /// it applies to the lookups built by the next load.
        /// </summary>
        public void SetExcludeDeletedCompanyServicesForVesselLookup(bool excludeDeletedCompanyServices)
        {
            // This only stores the value, and GetAuxiliaries copies it into the vessel lookup when
            // it builds that lookup. Example: if this is called after a load, the existing vessel
            // lookup keeps its old value until RestoreAuxiliary clears _isLoaded and
            // GetAuxiliaries runs again.
            ExcludeDeletedCompanyServices = excludeDeletedCompanyServices;
        }

        /// <summary>
        /// Builds one lookup per required code and fills in codes already chosen. It runs once per
        /// load: later calls do nothing until RestoreAuxiliary clears _isLoaded. Any lookup built
        /// by an earlier run is replaced, not reused.
        /// </summary>
        public async System.Threading.Tasks.Task GetAuxiliaries()
        {
            // A second call made while the first is still awaiting the service also gets past this
            // check, because _isLoaded is set only after the lookups are built.
            if (_isLoaded == false)
            {
                // The busy marker covers only the remote description fetch. It is removed before
                // the lookups are built.
                AddIsBusy();
                // Any fetch still running from an earlier call is released before a new token is
                // made, so only the latest request's result is kept.
                ReleaseCurrentCancelationToken();
                // The new token is created after the release above, so it belongs to this call. It
                // is passed only to the service request.
                CancellationToken cancelToken = CreateCurrentCancelationToken();

                // Keeps the entry's current auxiliary. If the fetch is cancelled, the lookups are
                // still filled from these local codes, without fresh descriptions.
                AuxiliaryDetail auxiliary = Entity.Auxiliary;
                // Only the fetch is inside the try, so the lookups below are built whether the
                // fetch ran, was skipped or was cancelled. Example: an auxiliary whose only code
                // is Hfmc3ShortCode = "X", with a company id set, is fetched. One with every id
                // empty, or with no company id, is not.
                try
                {
                    // If there are auxiliaries populated then get description
                    if (auxiliary != null
                        && (!string.IsNullOrEmpty(auxiliary.ClaimsId)
                            || !string.IsNullOrEmpty(auxiliary.CrewRankId)
                            || !string.IsNullOrEmpty(auxiliary.General1Id)
                            || !string.IsNullOrEmpty(auxiliary.General3Id)
                            || !string.IsNullOrEmpty(auxiliary.NationalityId)
                            || !string.IsNullOrEmpty(auxiliary.SeasonalId)
                            || !string.IsNullOrEmpty(auxiliary.VesselManagementId)
                            || !string.IsNullOrEmpty(auxiliary.EntityVesselId)
                            || !string.IsNullOrEmpty(auxiliary.DepartmentId)
                            || !string.IsNullOrEmpty(auxiliary.EmployeeId)
                            || !string.IsNullOrEmpty(auxiliary.ProjectId)
                            || !string.IsNullOrEmpty(auxiliary.GroupId)
                            || !string.IsNullOrEmpty(auxiliary.ExpenseId)
                            || !string.IsNullOrEmpty(auxiliary.Aux7Id)
                            || !string.IsNullOrEmpty(auxiliary.Aux8Id)
                            || !string.IsNullOrEmpty(auxiliary.Aux9Id)
                            || !string.IsNullOrEmpty(auxiliary.Hfmc1ShortCode)
                            || !string.IsNullOrEmpty(auxiliary.Hfmc3ShortCode))
                        && !string.IsNullOrEmpty(_accountingCompanyId))
                    {
                        // The company id is written into the auxiliary itself before the call, so
                        // the service resolves codes for this company. The fetch is skipped when
                        // no company is known, for example in the designer.
                        Entity.Auxiliary.CoyId = _accountingCompanyId;
                        // The service result replaces the whole auxiliary object on the entry. The
                        // local variable is refreshed on the next line so the lookups show the
                        // returned descriptions.
                        Entity.Auxiliary = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryDetails(Entity.Auxiliary, cancelToken);
                        auxiliary = Entity.Auxiliary;
                    }
                }
                catch (System.OperationCanceledException)
                {
                    // Nothing bad happened.
                }

                // This runs after a fetch that succeeded, was skipped or was cancelled, because
                // the cancellation is caught above. It pairs with the AddIsBusy call at the start
                // of this block.
                RemoveIsBusy();

                // Tracks whether a lookup has already taken focus. Only the first required lookup,
                // in the order below, is given initial focus, because !isFocused is true only
                // until the first lookup is built.
                bool isFocused = false;
                // The blocks run in a fixed order: claims, seasonal, nationality, rank, vessel,
                // general 1 and 3, entity vessel, department, employee, project, group, expense,
                // aux 7 to 9, then HFM C1 and C3. Example: with only Seasonal and General1
                // required, the seasonal lookup gets true for focus and the general 1 lookup gets
                // false.
                if (_isAuxiliaryInsuranceClaimRequired)
                {
                    // The selection callback and the validation setting are handed to every
                    // lookup. Changing either after construction does not affect lookups already
                    // built.
                    InsuranceClaimsLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Claims, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    InsuranceClaimsLookup.AllowLookup = true;
                    isFocused = true;
                    // This test uses IsNullOrWhiteSpace, while the fetch test above uses
                    // IsNullOrEmpty. So a ClaimsId of a single space still triggers the fetch but
                    // leaves this lookup without a selection, and IsAuxiliaryInsuranceClaimValid
                    // then reads false.
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.ClaimsId))
                    {
                        // Insurance claim codes are matched by ShortCode. Nationality and rank
                        // below use Identifier instead, so the field used must match how each
                        // lookup compares items.
                        InsuranceClaimsLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.ClaimsId, Description = auxiliary.ClaimsDescription }, Auxiliary.Claims);
                    }
                }
                if (_isAuxiliarySeasonalRequired)
                {
                    // Each seeded item is built from the entry's own id and description, not
                    // picked from the lookup's items. Its Description is what the service returned
                    // or, after a skipped or cancelled fetch, what the entry already held.
                    SeasonalLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Seasonal, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    SeasonalLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.SeasonalId))
                    {
                        SeasonalLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.SeasonalId, Description = auxiliary.SeasonalDescription }, Auxiliary.Seasonal);
                    }
                }
                if (_isAuxiliaryNationalityRequired)
                {
                    NationalityLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Nationality, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    NationalityLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.NationalityId))
                    {
                        // Nationality is keyed by Identifier rather than ShortCode.
                        NationalityLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { Identifier = auxiliary.NationalityId, Description = auxiliary.NationalityDescription }, Auxiliary.Nationality);
                    }
                }
                if (_isAuxiliaryRankRequired)
                {
                    RankLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Rank, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    RankLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.CrewRankId))
                    {
                        // Crew rank is keyed by Identifier rather than ShortCode.
                        RankLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { Identifier = auxiliary.CrewRankId, Description = auxiliary.CrewRankDescription }, Auxiliary.Rank);
                    }
                }
                if (_isAuxiliaryVesselRequired)
                {
                    VesselLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Vessel, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    VesselLookup.AllowLookup = true;
                    // Only the vessel lookup receives this filter. When it is null, the lookup is
                    // left to decide whether deleted services are shown.
                    VesselLookup.ExcludeDeletedCompanyServices = ExcludeDeletedCompanyServices;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.VesselManagementId))
                    {
                        // The vessel-management id is shown with the vessel name as its
                        // description.
                        VesselLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.VesselManagementId, Description = auxiliary.VesselName }, Auxiliary.Vessel);
                    }
                }
                if (_isAuxiliaryGeneral1Required)
                {
                    General1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General1, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    General1Lookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.General1Id))
                    {
                        General1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.General1Id, Description = auxiliary.General1Description }, Auxiliary.General1);
                    }

                }
                if (_isAuxiliaryGeneral3Required)
                {
                    General3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.General3, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    General3Lookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.General3Id))
                    {
                        General3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.General3Id, Description = auxiliary.General3Description }, Auxiliary.General3);
                    }
                }
                if (_isAuxiliaryEntityVesselRequired)
                {
                    EntityVesselLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Entity, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    EntityVesselLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.EntityVesselId))
                    {
                        EntityVesselLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.EntityVesselId, Description = auxiliary.EntityVesselName }, Auxiliary.Entity);
                    }
                }
                // From the department block onward, the seeded description comes from the entry's
                // ...Name fields (DepartmentName, EmployeeName and so on) rather than its
                // ...Description fields.
                if (_isAuxiliaryDepartmentRequired)
                {
                    DepartmentLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Department, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    DepartmentLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.DepartmentId))
                    {
                        DepartmentLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.DepartmentId, Description = auxiliary.DepartmentName }, Auxiliary.Department);
                    }
                }
                // The build is gated by the _isAuxiliaryEmployeeRequired field. GetValidationError
                // reads the IsAuxiliaryEmployeeRequired property, whose getter returns this same
                // field.
                if (_isAuxiliaryEmployeeRequired)
                {
                    EmployeeLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Employee, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    EmployeeLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.EmployeeId))
                    {
                        EmployeeLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.EmployeeId, Description = auxiliary.EmployeeName }, Auxiliary.Employee);
                    }
                }
                if (_isAuxiliaryProjectRequired)
                {
                    ProjectLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Project, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    ProjectLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.ProjectId))
                    {
                        ProjectLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.ProjectId, Description = auxiliary.ProjectName }, Auxiliary.Project);
                    }
                }
                if (_isAuxiliaryGroupRequired)
                {
                    GroupLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Group, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    GroupLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.GroupId))
                    {
                        GroupLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.GroupId, Description = auxiliary.GroupName }, Auxiliary.Group);
                    }
                }
                if (_isAuxiliaryExpenseRequired)
                {
                    ExpenseLookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Expense, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    ExpenseLookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.ExpenseId))
                    {
                        ExpenseLookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.ExpenseId, Description = auxiliary.ExpenseName }, Auxiliary.Expense);
                    }
                }
                if (_isAuxiliaryAux7Required)
                {
                    Aux7Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Aux7, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    Aux7Lookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.Aux7Id))
                    {
                        Aux7Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.Aux7Id, Description = auxiliary.Aux7Name }, Auxiliary.Aux7);
                    }
                }
                if (_isAuxiliaryAux8Required)
                {
                    Aux8Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Aux8, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    Aux8Lookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.Aux8Id))
                    {
                        Aux8Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.Aux8Id, Description = auxiliary.Aux8Name }, Auxiliary.Aux8);
                    }
                }
                if (_isAuxiliaryAux9Required)
                {
                    Aux9Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Aux9, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    Aux9Lookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.Aux9Id))
                    {
                        // Aux 9 sets both ShortCode and Identifier to the same id, so matching
                        // works whichever field the lookup compares.
                        Aux9Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.Aux9Id, Identifier = auxiliary.Aux9Id, Description = auxiliary.Aux9Name }, Auxiliary.Aux9);
                    }
                }
                // This matches what InitAuxHfmC1C3 does, with two differences: focus here depends
                // on whether an earlier lookup took it, and any HFM lookup already present is
                // replaced.
                if (_isAuxiliaryHfmc1Required)
                {
                    Hfmc1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Hfmc1, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    Hfmc1Lookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.Hfmc1ShortCode))
                    {
                        // HFM C1 is keyed by its short code in both ShortCode and Identifier.
                        Hfmc1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.Hfmc1ShortCode, Identifier = auxiliary.Hfmc1ShortCode, Description = auxiliary.Hfmc1Name }, Auxiliary.Hfmc1);
                    }
                }
                if (_isAuxiliaryHfmc3Required)
                {
                    Hfmc3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Hfmc3, _accountingCompanyId, _selectionAction, !isFocused, _isValidationRequired);
                    Hfmc3Lookup.AllowLookup = true;
                    isFocused = true;
                    if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.Hfmc3ShortCode))
                    {
                        // HFM C3 is keyed by its short code in both ShortCode and Identifier.
                        Hfmc3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.Hfmc3ShortCode, Identifier = auxiliary.Hfmc3ShortCode, Description = auxiliary.Hfmc3Name }, Auxiliary.Hfmc3);
                    }
                }
                // Set only after every lookup is built. An exception other than cancellation
                // leaves this false, so the next call retries.
                _isLoaded = true;
            }
        }

        /// <summary>
        /// Builds only the HFM C1 and C3 lookups, and only when they are required and not yet
        /// built, so calling it again keeps the existing lookups and their selections. Both take
        /// initial focus (true), whatever other lookups already exist.
        /// </summary>
        public void InitAuxHfmC1C3(AuxiliaryDetail auxiliary)
        {
            // Checking the property for null keeps a lookup already built. Example: after a full
            // load with Hfmc1 required, this call leaves C1 alone. It does not touch _isLoaded, so
            // a later GetAuxiliaries that gets past its check still replaces both lookups.
            if (_isAuxiliaryHfmc1Required && Hfmc1Lookup == null)
            {
                Hfmc1Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Hfmc1, _accountingCompanyId, _selectionAction, true, _isValidationRequired);
                Hfmc1Lookup.AllowLookup = true;
                if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.Hfmc1ShortCode))
                {
                    Hfmc1Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.Hfmc1ShortCode, Identifier = auxiliary.Hfmc1ShortCode, Description = auxiliary.Hfmc1Name }, Auxiliary.Hfmc1);
                }
            }
            // This is checked separately from C1, so a required C3 lookup is built even when C1 is
            // not required or already exists.
            if (_isAuxiliaryHfmc3Required && Hfmc3Lookup == null)
            {
                Hfmc3Lookup = new AuxiliaryListLookupControlViewModel(NavigationContext, null, Auxiliary.Hfmc3, _accountingCompanyId, _selectionAction, true, _isValidationRequired);
                Hfmc3Lookup.AllowLookup = true;
                if (auxiliary != null && !string.IsNullOrWhiteSpace(auxiliary.Hfmc3ShortCode))
                {
                    Hfmc3Lookup.SelectedItem = new AuxiliaryListLookupWrapper(new AuxiliaryResponse() { ShortCode = auxiliary.Hfmc3ShortCode, Identifier = auxiliary.Hfmc3ShortCode, Description = auxiliary.Hfmc3Name }, Auxiliary.Hfmc3);
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any required code has no lookup or no selection. A required
        /// lookup that was never built counts as missing, unlike the IsAuxiliary...Valid
        /// properties, which treat it as valid. This reads the lookups' selections, not the entry's
        /// stored ids.
        /// </summary>
        public bool IsSalesAuxiliaryMissing()
        {
            // The order of checks decides only when the result is found, not what it is, because
            // every branch returns true.
            if (_isAuxiliaryEntityVesselRequired && (_entityVesselLookup == null || _entityVesselLookup.SelectedItem == null))
            {
                // Example: EntityVessel is required and GetAuxiliaries has never run, so
                // _entityVesselLookup is null and this branch returns true, while
                // IsAuxiliaryEntityVesselValid would return true for the same state.
                return true;
            }
            else if (_isAuxiliaryDepartmentRequired && (_departmentLookup == null || _departmentLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryEmployeeRequired && (_employeeLookup == null || _employeeLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryProjectRequired && (_projectLookup == null || _projectLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryGroupRequired && (_groupLookup == null || _groupLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryExpenseRequired && (_expenseLookup == null || _expenseLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryAux7Required && (_aux7Lookup == null || _aux7Lookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryAux8Required && (_aux8Lookup == null || _aux8Lookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryAux9Required && (_aux9Lookup == null || _aux9Lookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryHfmc1Required && (_hfmc1Lookup == null || _hfmc1Lookup.SelectedItem == null))
            {
                // The HFM checks read the backing fields, so a lookup built by InitAuxHfmC1C3
                // counts here in the same way as one built by GetAuxiliaries.
                return true;
            }
            else if (_isAuxiliaryHfmc3Required && (_hfmc3Lookup == null || _hfmc3Lookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryInsuranceClaimRequired && (_insuranceClaimsLookup == null || _insuranceClaimsLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliarySeasonalRequired && (_seasonalLookup == null || _seasonalLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryNationalityRequired && (_nationalityLookup == null || _nationalityLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryRankRequired && (_rankLookup == null || _rankLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryVesselRequired && (_vesselLookup == null || _vesselLookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryGeneral1Required && (_general1Lookup == null || _general1Lookup.SelectedItem == null))
            {
                return true;
            }
            else if (_isAuxiliaryGeneral3Required && (_general3Lookup == null || _general3Lookup.SelectedItem == null))
            {
                return true;
            }

            // This is reached when each of the eighteen kinds checked above is either not required
            // or has a built lookup with a selection. With a null flags object and no later change
            // to the Required properties, the result is false.
            return false;
        }


        /// <summary>
        /// Returns a message when a required code is empty on the entry itself, or null when it is
        /// present, not required, or the type is unknown. This checks the stored ids, not the
        /// lookups' selections, so the two can disagree until a selection is written back. It reads
        /// Entity.Auxiliary without a null check.
        /// </summary>
        public string GetValidationError(Auxiliary type)
        {
            // Each case pairs one kind's required flag with the id stored on the entry, and a kind
            // not listed falls through to null. Example: Claims required with ClaimsId "" gives
            // the claims message. ClaimsId " " counts as present here, because IsNullOrEmpty is
            // used, even though GetAuxiliaries leaves that lookup without a selection.
            switch (type)
            {
                case Auxiliary.Claims:
                    if (_isAuxiliaryInsuranceClaimRequired && string.IsNullOrEmpty(Entity.Auxiliary.ClaimsId))
                    {
                        return "Insurance claims aux is missing.";
                    }
                    break;
                case Auxiliary.General1:
                    if (_isAuxiliaryGeneral1Required && string.IsNullOrEmpty(Entity.Auxiliary.General1Id))
                    {
                        return "General 1 aux is missing.";
                    }
                    break;
                case Auxiliary.General3:
                    if (_isAuxiliaryGeneral3Required && string.IsNullOrEmpty(Entity.Auxiliary.General3Id))
                    {
                        return "General 3 aux is missing.";
                    }
                    break;
                case Auxiliary.Nationality:
                    if (_isAuxiliaryNationalityRequired && string.IsNullOrEmpty(Entity.Auxiliary.NationalityId))
                    {
                        return "Nationality aux is missing.";
                    }
                    break;
                case Auxiliary.Rank:
                    if (_isAuxiliaryRankRequired && string.IsNullOrEmpty(Entity.Auxiliary.CrewRankId))
                    {
                        return "Rank aux is missing.";
                    }
                    break;
                case Auxiliary.Seasonal:
                    if (_isAuxiliarySeasonalRequired && string.IsNullOrEmpty(Entity.Auxiliary.SeasonalId))
                    {
                        return "Seasonal aux is missing.";
                    }
                    break;
                // The Vessel case checks VesselManagementId, the same id that seeds the vessel
                // lookup. The Entity case further down checks EntityVesselId.
                case Auxiliary.Vessel:
                    if (_isAuxiliaryVesselRequired && string.IsNullOrEmpty(Entity.Auxiliary.VesselManagementId))
                    {
                        return "Vessel aux is missing.";
                    }
                    break;
                case Auxiliary.Aux7:
                    if (_isAuxiliaryAux7Required && string.IsNullOrEmpty(Entity.Auxiliary.Aux7Id))
                    {
                        return "Aux 7 is missing.";
                    }
                    break;
                case Auxiliary.Aux8:
                    if (_isAuxiliaryAux8Required && string.IsNullOrEmpty(Entity.Auxiliary.Aux8Id))
                    {
                        return "Aux 8 is missing.";
                    }
                    break;
                case Auxiliary.Aux9:
                    if (_isAuxiliaryAux9Required && string.IsNullOrEmpty(Entity.Auxiliary.Aux9Id))
                    {
                        return "Aux 9 is missing.";
                    }
                    break;
                // The HFM cases check the short-code fields, which GetAuxiliaries also uses as
                // both ShortCode and Identifier when it seeds those lookups.
                case Auxiliary.Hfmc1:
                    if (_isAuxiliaryHfmc1Required && string.IsNullOrEmpty(Entity.Auxiliary.Hfmc1ShortCode))
                    {
                        return "HFM C1 is missing.";
                    }
                    break;
                case Auxiliary.Hfmc3:
                    if (_isAuxiliaryHfmc3Required && string.IsNullOrEmpty(Entity.Auxiliary.Hfmc3ShortCode))
                    {
                        return "HFM C3 is missing.";
                    }
                    break;
                case Auxiliary.Expense:
                    if (_isAuxiliaryExpenseRequired && string.IsNullOrEmpty(Entity.Auxiliary.ExpenseId))
                    {
                        return "Expense aux is missing.";
                    }
                    break;
                case Auxiliary.Group:
                    if (_isAuxiliaryGroupRequired && string.IsNullOrEmpty(Entity.Auxiliary.GroupId))
                    {
                        return "Group aux is missing.";
                    }
                    break;
                case Auxiliary.Project:
                    if (_isAuxiliaryProjectRequired && string.IsNullOrEmpty(Entity.Auxiliary.ProjectId))
                    {
                        return "Project aux is missing.";
                    }
                    break;
                case Auxiliary.Employee:
                    // This reads the property, not the field. The other cases read the backing
                    // fields.
                    if (IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(Entity.Auxiliary.EmployeeId))
                    {
                        return "Employee aux is missing.";
                    }
                    break;
                case Auxiliary.Department:
                    if (_isAuxiliaryDepartmentRequired && string.IsNullOrEmpty(Entity.Auxiliary.DepartmentId))
                    {
                        return "Department aux is missing.";
                    }
                    break;
                case Auxiliary.Entity:
                    if (_isAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(Entity.Auxiliary.EntityVesselId))
                    {
                        return "Entity vessel aux is missing.";
                    }
                    break;
            }


            return null;
        }

        /// <summary>
        /// Releases each lookup's items and drops every reference, including the selection callback
        /// and the undo snapshot. After this, RestoreAuxiliary would set the entry's auxiliary to
        /// null, and GetAuxiliaries would rebuild only if _isLoaded is false.
        /// </summary>
        public override void Cleanup()
        {
            // Every lookup field is released the same way: its items are cleaned, then the field
            // is set to null. The fields are written directly, not through the property setters.
            if (_insuranceClaimsLookup != null)
            {
                // CleanupItems is called through this reference before it is dropped, so the
                // lookup's items are released while this class can still reach them.
                _insuranceClaimsLookup.CleanupItems();
                _insuranceClaimsLookup = null;
            }
            if (_seasonalLookup != null)
            {
                _seasonalLookup.CleanupItems();
                _seasonalLookup = null;
            }
            if (_nationalityLookup != null)
            {
                _nationalityLookup.CleanupItems();
                _nationalityLookup = null;
            }
            if (_rankLookup != null)
            {
                _rankLookup.CleanupItems();
                _rankLookup = null;
            }
            if (_vesselLookup != null)
            {
                _vesselLookup.CleanupItems();
                _vesselLookup = null;
            }
            if (_general1Lookup != null)
            {
                _general1Lookup.CleanupItems();
                _general1Lookup = null;
            }
            if (_general3Lookup != null)
            {
                _general3Lookup.CleanupItems();
                _general3Lookup = null;
            }
            if (_entityVesselLookup != null)
            {
                _entityVesselLookup.CleanupItems();
                _entityVesselLookup = null;
            }
            if (_departmentLookup != null)
            {
                _departmentLookup.CleanupItems();
                _departmentLookup = null;
            }
            if (_employeeLookup != null)
            {
                _employeeLookup.CleanupItems();
                _employeeLookup = null;
            }
            if (_projectLookup != null)
            {
                _projectLookup.CleanupItems();
                _projectLookup = null;
            }
            if (_groupLookup != null)
            {
                _groupLookup.CleanupItems();
                _groupLookup = null;
            }
            if (_expenseLookup != null)
            {
                _expenseLookup.CleanupItems();
                _expenseLookup = null;
            }
            if (_aux7Lookup != null)
            {
                _aux7Lookup.CleanupItems();
                _aux7Lookup = null;
            }
            if (_aux8Lookup != null)
            {
                _aux8Lookup.CleanupItems();
                _aux8Lookup = null;
            }
            if (_aux9Lookup != null)
            {
                _aux9Lookup.CleanupItems();
                _aux9Lookup = null;
            }
            if (_hfmc1Lookup != null)
            {
                _hfmc1Lookup.CleanupItems();
                _hfmc1Lookup = null;
            }
            if (_hfmc3Lookup != null)
            {
                _hfmc3Lookup.CleanupItems();
                _hfmc3Lookup = null;
            }

            // The callback is cleared after the lookups are cleaned. The lookups were handed this
            // callback when they were built.
            _selectionAction = null;
            AuxiliaryBeforeEdit = null;

            // The base cleanup runs last, so the lookups are released while this instance's state
            // is still intact.
            base.Cleanup();
        }

        /// <summary>
        /// These lookup properties store their values through the base class's Set helper. The
        /// seven properties for claims, seasonal, nationality, rank, vessel and general 1 and 3
        /// further down assign their fields directly, so whatever Set does beyond storing the value
        /// does not happen for those seven.
        /// </summary>
        public AuxiliaryListLookupControlViewModel Aux7Lookup
        {
            get { return _aux7Lookup; }
            set { Set(() => Aux7Lookup, ref _aux7Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel Aux8Lookup
        {
            get { return _aux8Lookup; }
            set { Set(() => Aux8Lookup, ref _aux8Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel Aux9Lookup
        {
            get { return _aux9Lookup; }
            set { Set(() => Aux9Lookup, ref _aux9Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel DepartmentLookup
        {
            get { return _departmentLookup; }
            set { Set(() => DepartmentLookup, ref _departmentLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel EmployeeLookup
        {
            get { return _employeeLookup; }
            set { Set(() => EmployeeLookup, ref _employeeLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel EntityVesselLookup
        {
            get { return _entityVesselLookup; }
            set { Set(() => EntityVesselLookup, ref _entityVesselLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel ExpenseLookup
        {
            get { return _expenseLookup; }
            set { Set(() => ExpenseLookup, ref _expenseLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel GroupLookup
        {
            get { return _groupLookup; }
            set { Set(() => GroupLookup, ref _groupLookup, value); }
        }

        public AuxiliaryListLookupControlViewModel Hfmc1Lookup
        {
            get { return _hfmc1Lookup; }
            set { Set(() => Hfmc1Lookup, ref _hfmc1Lookup, value); }
        }

        public AuxiliaryListLookupControlViewModel Hfmc3Lookup
        {
            get { return _hfmc3Lookup; }
            set { Set(() => Hfmc3Lookup, ref _hfmc3Lookup, value); }
        }

        /// <summary>
        /// The constructor assigns the Required properties, and GetAuxiliaries reads them when it
        /// builds. Changing one after a load adds or removes no lookup until _isLoaded is cleared
        /// and GetAuxiliaries runs again, but IsSalesAuxiliaryMissing and GetValidationError see
        /// the new value at once.
        /// </summary>
        public bool IsAuxiliaryAux7Required
        {
            get { return _isAuxiliaryAux7Required; }
            set { Set(() => IsAuxiliaryAux7Required, ref _isAuxiliaryAux7Required, value); }
        }

        public bool IsAuxiliaryAux8Required
        {
            get { return _isAuxiliaryAux8Required; }
            set { Set(() => IsAuxiliaryAux8Required, ref _isAuxiliaryAux8Required, value); }
        }

        public bool IsAuxiliaryAux9Required
        {
            get { return _isAuxiliaryAux9Required; }
            set { Set(() => IsAuxiliaryAux9Required, ref _isAuxiliaryAux9Required, value); }
        }

        public bool IsAuxiliaryDepartmentRequired
        {
            get { return _isAuxiliaryDepartmentRequired; }
            set { Set(() => IsAuxiliaryDepartmentRequired, ref _isAuxiliaryDepartmentRequired, value); }
        }

        public bool IsAuxiliaryEmployeeRequired
        {
            get { return _isAuxiliaryEmployeeRequired; }
            set { Set(() => IsAuxiliaryEmployeeRequired, ref _isAuxiliaryEmployeeRequired, value); }
        }

        public bool IsAuxiliaryEntityVesselRequired
        {
            get { return _isAuxiliaryEntityVesselRequired; }
            set { Set(() => IsAuxiliaryEntityVesselRequired, ref _isAuxiliaryEntityVesselRequired, value); }
        }

        public bool IsAuxiliaryExpenseRequired
        {
            get { return _isAuxiliaryExpenseRequired; }
            set { Set(() => IsAuxiliaryExpenseRequired, ref _isAuxiliaryExpenseRequired, value); }
        }

        public bool IsAuxiliaryGeneral1Required
        {
            get { return _isAuxiliaryGeneral1Required; }
            set { Set(() => IsAuxiliaryGeneral1Required, ref _isAuxiliaryGeneral1Required, value); }
        }

        public bool IsAuxiliaryGeneral3Required
        {
            get { return _isAuxiliaryGeneral3Required; }
            set { Set(() => IsAuxiliaryGeneral3Required, ref _isAuxiliaryGeneral3Required, value); }
        }

        public bool IsAuxiliaryGroupRequired
        {
            get { return _isAuxiliaryGroupRequired; }
            set { Set(() => IsAuxiliaryGroupRequired, ref _isAuxiliaryGroupRequired, value); }
        }

        public bool IsAuxiliaryHfmc1Required
        {
            get { return _isAuxiliaryHfmc1Required; }
            set { Set(() => IsAuxiliaryHfmc1Required, ref _isAuxiliaryHfmc1Required, value); }
        }

        public bool IsAuxiliaryHfmc3Required
        {
            get { return _isAuxiliaryHfmc3Required; }
            set { Set(() => IsAuxiliaryHfmc3Required, ref _isAuxiliaryHfmc3Required, value); }
        }

        public bool IsAuxiliaryInsuranceClaimRequired
        {
            get { return _isAuxiliaryInsuranceClaimRequired; }
            set { Set(() => IsAuxiliaryInsuranceClaimRequired, ref _isAuxiliaryInsuranceClaimRequired, value); }
        }

        public bool IsAuxiliaryNationalityRequired
        {
            get { return _isAuxiliaryNationalityRequired; }
            set { Set(() => IsAuxiliaryNationalityRequired, ref _isAuxiliaryNationalityRequired, value); }
        }

        public bool IsAuxiliaryProjectRequired
        {
            get { return _isAuxiliaryProjectRequired; }
            set { Set(() => IsAuxiliaryProjectRequired, ref _isAuxiliaryProjectRequired, value); }
        }

        public bool IsAuxiliaryRankRequired
        {
            get { return _isAuxiliaryRankRequired; }
            set { Set(() => IsAuxiliaryRankRequired, ref _isAuxiliaryRankRequired, value); }
        }

        public bool IsAuxiliarySeasonalRequired
        {
            get { return _isAuxiliarySeasonalRequired; }
            set { Set(() => IsAuxiliarySeasonalRequired, ref _isAuxiliarySeasonalRequired, value); }
        }

        public bool IsAuxiliaryVesselRequired
        {
            get { return _isAuxiliaryVesselRequired; }
            set { Set(() => IsAuxiliaryVesselRequired, ref _isAuxiliaryVesselRequired, value); }
        }

        public AuxiliaryListLookupControlViewModel ProjectLookup
        {
            get { return _projectLookup; }
            set { Set(() => ProjectLookup, ref _projectLookup, value); }
        }

        /// <summary>
        /// GetAuxiliaries assigns through this setter, and Cleanup clears the backing field
        /// directly. IsAuxiliaryInsuranceClaimValid and IsSalesAuxiliaryMissing read the field, not
        /// this property.
        /// </summary>
        public AuxiliaryListLookupControlViewModel InsuranceClaimsLookup
        {
            get { return _insuranceClaimsLookup; }
            set { _insuranceClaimsLookup = value; }
        }

        public AuxiliaryListLookupControlViewModel SeasonalLookup
        {
            get { return _seasonalLookup; }
            set { _seasonalLookup = value; }
        }

        public AuxiliaryListLookupControlViewModel NationalityLookup
        {
            get { return _nationalityLookup; }
            set { _nationalityLookup = value; }
        }

        public AuxiliaryListLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { _rankLookup = value; }
        }

        public AuxiliaryListLookupControlViewModel VesselLookup
        {
            get { return _vesselLookup; }
            set { _vesselLookup = value; }
        }

        public AuxiliaryListLookupControlViewModel General1Lookup
        {
            get { return _general1Lookup; }
            set { _general1Lookup = value; }
        }

        public AuxiliaryListLookupControlViewModel General3Lookup
        {
            get { return _general3Lookup; }
            set { _general3Lookup = value; }
        }

        /// <summary>
        /// Holds the snapshot written by CloneAuxiliary. Its setter is public, so a caller can also
        /// replace the snapshot that RestoreAuxiliary puts back.
        /// </summary>
        public AuxiliaryDetail AuxiliaryBeforeEdit { get; set; }
    }
}
