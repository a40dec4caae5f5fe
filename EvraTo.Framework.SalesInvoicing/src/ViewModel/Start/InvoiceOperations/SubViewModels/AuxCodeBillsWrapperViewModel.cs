/*
 * Wraps one CompleteAuxCodeResponse for editing on an invoice line. It forwards the response's
 * scalar fields and tracks which auxiliary short codes the line's account requires and which are
 * filled. The two-argument constructor copies the eleven codes from Entity.AuxDetails, builds
 * applicability flags from the Is* values on the same object, counts the flags that are set, and
 * then creates a lookup view model whose selection callback writes chosen codes back into
 * Entity.AuxDetails. IsAuxIncomplete compares flags with codes and rewrites AuxStatus each time it
 * is read, so RaiseIsAuxIncompleteChanged is what refreshes both after an edit. TakeAuxBackup and
 * ResetAuxBackup let a caller snapshot the codes, restore them later and rebuild the lookups.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class AuxCodeBillsWrapperViewModel : BaseEntityWrapper<CompleteAuxCodeResponse>
    {
        /// <summary>
        /// Snapshot of the eleven codes made by TakeAuxBackup. It stays null until then, and
        /// ResetAuxBackup reads it, so a backup must be taken before any reset.
        /// </summary>
        private AuxiliaryDetail _auxiliaryDetailBackup;
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        /// <summary>
        /// Built by CheckAuxCount from the Is* values on Entity.AuxDetails. IsAuxIncomplete
        /// dereferences it without a null check, so that property can be read only after
        /// CheckAuxCount has run and before Cleanup clears this field.
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags = null;
        /// <summary>
        /// Codes copied from Entity.AuxDetails once, in GetAuxDetails. BindAuxLookUp hands this
        /// object to the lookups as their starting auxiliary; later selections go to
        /// Entity.AuxDetails, not here.
        /// </summary>
        private AuxiliaryDetail _auxiliaryDetails;
        private string _auxStatus;
        /// <summary>
        /// Number of applicability flags that are set. CheckAuxCount fills it by writing this field
        /// directly rather than through the AuxiliaryCount setter.
        /// </summary>
        private int? _auxiliaryCount;


        #region Properties
        public string AccId
        {
            get { return Entity?.AccId; }

            // With no entity, nothing is stored and no notification fires. A changed value is
            // stored and followed by AddConditionalIsDirty, while an equal value skips the dirty
            // mark but still raises PropertyChanged. Amount, AuxCnt, Desc, AuxDetails, HbiId and
            // HbaId follow the same pattern.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccId, value))
                    {
                        Entity.AccId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AccId);
                }
            }
        }

        public decimal? Amount
        {
            get { return Entity?.Amount; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Amount, value))
                    {
                        Entity.Amount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Amount);
                }
            }
        }

        public int? AuxCnt
        {
            get { return Entity?.AuxCnt; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxCnt, value))
                    {
                        Entity.AuxCnt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxCnt);
                }
            }
        }

        public string Desc
        {
            get { return Entity?.Desc; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Desc, value))
                    {
                        Entity.Desc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Desc);
                }
            }
        }
        

        /// <summary>
        /// Replacing AuxDetails swaps the object that every code-related member reads. It does not
        /// itself rerun GetAuxDetails, CheckAuxCount or BindAuxLookUp, so the flags, count and
        /// lookups keep describing the previous object until those are called.
        /// </summary>
        public BillingInputAuxListResponse AuxDetails
        {
            get { return Entity?.AuxDetails; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxDetails, value))
                    {
                        Entity.AuxDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AuxDetails);
                }
            }
        }


        /// <summary>
        /// HbiId and HbaId reach one level deeper, into Entity.AuxDetails. The null-conditional
        /// covers only Entity, so AuxDetails must be non-null for either the getter or the setter
        /// to run.
        /// </summary>
        public string HbiId
        {
            get { return Entity?.AuxDetails.HBI_Id; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxDetails.HBI_Id, value))
                    {
                        Entity.AuxDetails.HBI_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HbiId);
                }
            }
        }

        public string HbaId
        {
            get { return Entity?.AuxDetails.HBA_Id; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AuxDetails.HBA_Id, value))
                    {
                        Entity.AuxDetails.HBA_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HbaId);
                }
            }
        }


        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get { return _auxiliaryLookups; }
            set { Set(ref _auxiliaryLookups, value, nameof(AuxiliaryLookups)); }
        }

        /// <summary>
        /// Stores the value without an equality check and raises no notification for
        /// AccountAuxFlags itself. Instead it notifies IsAuxIncomplete and AuxStatus, because both
        /// are computed from these flags.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get { return _accountAuxFlags; }
            set 
            { 
                _accountAuxFlags = value; 
                RaisePropertyChanged(() => IsAuxIncomplete); 
                RaisePropertyChanged(() => AuxStatus);
            }
        }

        /// <summary>
        /// Stores the value without notifying. BindAuxLookUp reads the field, so a new value takes
        /// effect only the next time the lookups are built.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetails
        {
            get { return _auxiliaryDetails; }
            set 
            { 
                _auxiliaryDetails = value; 
            }
        }

        /// <summary>
        /// Written by the IsAuxIncomplete getter, so the text reflects the last time that property
        /// was read rather than being computed on its own.
        /// </summary>
        public string AuxStatus
        {
            get { return _auxStatus; }
            set 
            { 
                Set(() => AuxStatus, ref _auxStatus, value); 
            }
        }

        public int? AuxiliaryCount
        {
            get { return _auxiliaryCount; }
            set
            {
                Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
            }
        }

        /// <summary>
        /// Checks if any auxiliary is needed and is not filled.
        /// Also checks the aux active for the account.
        /// </summary>
        public bool IsAuxIncomplete
        {
            // Each flag is compared with == true, so a null flag counts as not required, and blank
            // or whitespace-only codes count as empty. Flags pair with codes as Vessel/Vessel,
            // Department/AuxGen1, Employee/AuxGen2, Project/AuxGen3, Group/AuxVessel,
            // Expense/Seasonal, Aux7/Nationality, Aux8/Rank, Aux9/Auo, Hfmc1/HFMC1 and
            // Hfmc3/HFMC3. GetAuxDetails, CheckAuxCount and Auxiliary_SelectedChanged use the same
            // pairing.
            get
            {
                //Aux are checked only if they are applicable to the account/ARE mandatory.
                //Here, it is checked whether the Aux in the record(CompleteAuxCode entity) is filled and also if it is applicable for the account and accordingly returns true if any one aux is required.
                if ((AccountAuxFlags.Vessel == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.VesselShortCode))
                                || (AccountAuxFlags.Department == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxGen1ShortCode))
                                || (AccountAuxFlags.Employee == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxGen2ShortCode))
                                || (AccountAuxFlags.Project == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxGen3ShortCode))
                                || (AccountAuxFlags.Group == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxVesselShortCode))
                                || (AccountAuxFlags.Expense == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.SeasonalShortCode))
                                || (AccountAuxFlags.Aux7 == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.NationalityShortCode))
                                || (AccountAuxFlags.Aux8 == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.RankShortCode))
                                || (AccountAuxFlags.Aux9 == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.AuoShortCode))
                                || (AccountAuxFlags.Hfmc1 == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.HFMC1ShortCode))
                                || (AccountAuxFlags.Hfmc3 == true && string.IsNullOrWhiteSpace(Entity.AuxDetails.HFMC3ShortCode)))
                {
                    // Example: with Employee true and AuxGen2ShortCode holding only spaces, this
                    // branch runs and AuxStatus becomes "Incomplete". If every true flag has a
                    // non-blank code, the getter falls through to "Complete" and returns false.
                    AuxStatus = "Incomplete";
                    return true;
                }
                AuxStatus = "Complete";
                return false;
            }
        }


        /// <summary>
        /// Ignores the applicability flags and returns true as soon as any one of the eleven codes
        /// is non-blank. For example, a line whose account requires no auxiliaries but has a
        /// non-blank RankShortCode still reports true.
        /// </summary>
        public bool IsAnyAuxFilled
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Entity.AuxDetails.VesselShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxGen1ShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxGen2ShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxGen3ShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.AuxVesselShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.SeasonalShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.NationalityShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.RankShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.AuoShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.HFMC1ShortCode)
                    || !string.IsNullOrWhiteSpace(Entity.AuxDetails.HFMC3ShortCode))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        #endregion


        /// <summary>
        /// Order matters here. GetAuxDetails fills _auxiliaryDetails and CheckAuxCount sets
        /// AccountAuxFlags; BindAuxLookUp passes both to the lookups, so it must run last.
        /// </summary>
        public AuxCodeBillsWrapperViewModel(CompleteAuxCodeResponse entity, INavigationContext context) :
        this(entity, context, true)
        {
            GetAuxDetails();
            CheckAuxCount();
            BindAuxLookUp();
        }


        /// <summary>
        /// Sets up dirty tracking as requested but builds no flags, count or lookups. A caller
        /// using this constructor directly must call CheckAuxCount before reading IsAuxIncomplete.
        /// </summary>
        public AuxCodeBillsWrapperViewModel(CompleteAuxCodeResponse entity, INavigationContext context, bool isStartMarkingDirty): 
        base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Creates a fresh lookup view model for the account, seeded with a
        /// GeneralLedgerVoucherAccount that carries AccId and _auxiliaryDetails, limited by
        /// AccountAuxFlags and wired to Auxiliary_SelectedChanged. It simply replaces
        /// AuxiliaryLookups, which is why ResetAuxBackup calls CleanupAuxiliaryLookup before
        /// calling it.
        /// </summary>
        private void BindAuxLookUp()
        {
            AuxiliaryLookups = new AuxiliaryLookupsViewModel(Entity.AccId, new GeneralLedgerVoucherAccount
            {
                AccountId = Entity.AccId,
                Auxiliary = _auxiliaryDetails
            },
             AccountAuxFlags,
            NavigationContext, Auxiliary_SelectedChanged, "Aux Code", true);
        }



        /// <summary>
        /// Copies the eleven codes into a new AuxiliaryDetail using the pairing described on
        /// IsAuxIncomplete. Entity.AuxDetails must be non-null, as it is dereferenced without
        /// checks.
        /// </summary>
        private void GetAuxDetails()
        {
            AuxiliaryDetail auxiliaryDetail = new AuxiliaryDetail();
            auxiliaryDetail.EntityVesselId = Entity.AuxDetails.VesselShortCode;
            auxiliaryDetail.DepartmentId = Entity.AuxDetails.AuxGen1ShortCode;
            auxiliaryDetail.EmployeeId = Entity.AuxDetails.AuxGen2ShortCode;
            auxiliaryDetail.ProjectId = Entity.AuxDetails.AuxGen3ShortCode;
            auxiliaryDetail.GroupId = Entity.AuxDetails.AuxVesselShortCode;
            auxiliaryDetail.ExpenseId = Entity.AuxDetails.SeasonalShortCode;
            auxiliaryDetail.Aux7Id = Entity.AuxDetails.NationalityShortCode;
            auxiliaryDetail.Aux8Id = Entity.AuxDetails.RankShortCode;
            auxiliaryDetail.Aux9Id = Entity.AuxDetails.AuoShortCode;
            auxiliaryDetail.Hfmc1ShortCode = Entity.AuxDetails.HFMC1ShortCode;
            auxiliaryDetail.Hfmc3ShortCode = Entity.AuxDetails.HFMC3ShortCode;
            _auxiliaryDetails = auxiliaryDetail;
            RaiseIsAuxIncompleteChanged();
        }

        /// <summary>
        /// Resets the count to zero and replaces AccountAuxFlags from the Is* values on
        /// Entity.AuxDetails; that setter notifies IsAuxIncomplete and AuxStatus. It then adds one
        /// for each tested flag property that is true.
        /// </summary>
        public void CheckAuxCount()
        {
            _auxiliaryCount = 0;
            AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(new ApplicableAccountAuxiliaries
            {
                Vessel = Entity.AuxDetails.IsVessel,
                Department = Entity.AuxDetails.IsAuxGen1,
                Employee = Entity.AuxDetails.IsAuxGen2,
                Project = Entity.AuxDetails.IsAuxGen3,
                Group = Entity.AuxDetails.IsAuxVessel,
                Expense = Entity.AuxDetails.IsSeasonal,
                Aux7 = Entity.AuxDetails.IsNationality,
                Aux8 = Entity.AuxDetails.IsRank,
                Aux9 = Entity.AuxDetails.IsAUO,
                Hfmc1 = Entity.AuxDetails.IsHFMC1,
                Hfmc3 = Entity.AuxDetails.IsHFMC3
            }, NavigationContext);
            // The ?. and != null checks together make each test equivalent to == true, so null and
            // false both add nothing. Some tested properties, such as AuxClaims and AuxGeneral1,
            // are not set in the initializer above; they count according to whatever
            // ApplicableAccountAuxiliariesViewModel reports for them. Example: if three tested
            // properties are true and the rest are false or null, _auxiliaryCount ends at 3.
            if (AccountAuxFlags?.AuxClaims != null && AccountAuxFlags.AuxClaims != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.AuxGeneral1 != null && AccountAuxFlags.AuxGeneral1 != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.AuxGeneral3 != null && AccountAuxFlags.AuxGeneral3 != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.AuxNationality != null && AccountAuxFlags.AuxNationality != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.AuxRank != null && AccountAuxFlags.AuxRank != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.AuxSeasonal != null && AccountAuxFlags.AuxSeasonal != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.AuxVessel != null && AccountAuxFlags.AuxVessel != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Aux7 != null && AccountAuxFlags.Aux7 != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Aux8 != null && AccountAuxFlags.Aux8 != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Aux9 != null && AccountAuxFlags.Aux9 != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Hfmc1 != null && AccountAuxFlags.Hfmc1 != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Hfmc3 != null && AccountAuxFlags.Hfmc3 != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Department != null && AccountAuxFlags.Department != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Employee != null && AccountAuxFlags.Employee != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Expense != null && AccountAuxFlags.Expense != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Group != null && AccountAuxFlags.Group != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Project != null && AccountAuxFlags.Project != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }

            if (AccountAuxFlags?.Vessel != null && AccountAuxFlags.Vessel != false)
            {
                _auxiliaryCount = _auxiliaryCount + 1;
            }
            // The increments bypass the AuxiliaryCount setter, so this single notification is what
            // updates bindings, once per call.
            RaisePropertyChanged(() => AuxiliaryCount);

        }


        /// <summary>
        /// Callback registered by BindAuxLookUp. A non-null selection updates only the code
        /// matching its own AuxType; the auxType parameter is not consulted. An AuxType outside the
        /// eleven cases changes no code, but the notifications at the end still fire.
        /// </summary>
        private void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {

            if (auxSelected != null)
            {
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.EntityVessel:
                        Entity.AuxDetails.VesselShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Department:
                        Entity.AuxDetails.AuxGen1ShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Employee:
                        Entity.AuxDetails.AuxGen2ShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Project:
                        Entity.AuxDetails.AuxGen3ShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Group:
                        Entity.AuxDetails.AuxVesselShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Expense:
                        Entity.AuxDetails.SeasonalShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Aux7:
                        Entity.AuxDetails.NationalityShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Aux8:
                        Entity.AuxDetails.RankShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Aux9:
                        Entity.AuxDetails.AuoShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Hfmc1:
                        Entity.AuxDetails.HFMC1ShortCode = auxSelected.Entity.ShortCode;
                        break;
                    case Auxiliary.Hfmc3:
                        Entity.AuxDetails.HFMC3ShortCode = auxSelected.Entity.ShortCode;
                        break;
                }
            }
            else
            {

                // With no selection passed, all eleven codes are re-read from the lookups. A
                // missing lookup or an empty selection yields null and clears that code. The codes
                // are written straight onto Entity.AuxDetails, not through a wrapper setter.
                Entity.AuxDetails.VesselShortCode = AuxiliaryLookups.EntityVesselLookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.AuxGen1ShortCode = AuxiliaryLookups.DepartmentLookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.AuxGen2ShortCode = AuxiliaryLookups.EmployeeLookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.AuxGen3ShortCode = AuxiliaryLookups.ProjectLookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.AuxVesselShortCode = AuxiliaryLookups.GroupLookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.SeasonalShortCode = AuxiliaryLookups.ExpenseLookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.NationalityShortCode = AuxiliaryLookups.Aux7Lookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.RankShortCode = AuxiliaryLookups.Aux8Lookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.AuoShortCode = AuxiliaryLookups.Aux9Lookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.HFMC1ShortCode = AuxiliaryLookups.Hfmc1Lookup?.SelectedItem?.Entity.ShortCode;
                Entity.AuxDetails.HFMC3ShortCode = AuxiliaryLookups.Hfmc3Lookup?.SelectedItem?.Entity.ShortCode;
            }
            // Runs after both branches, so commands, IsAuxIncomplete and, through its getter,
            // AuxStatus reflect the new codes.
            RaiseIsAuxIncompleteChanged();

        }

        /// <summary>
        /// Raises up commands and IsAuxIncomplete property changed.
        /// Since IsAuxIncomplete placed in each wrapper its distinct from each invoice lines
        /// </summary>
        public void RaiseIsAuxIncompleteChanged()
        {
            // Commands are refreshed before IsAuxIncomplete is announced. A binding that re-reads
            // IsAuxIncomplete in response also rewrites AuxStatus.
            RaiseCommandChanges();
            RaisePropertyChanged(() => IsAuxIncomplete);
        }

        /// <summary>
        /// Overwrites any earlier snapshot with a new AuxiliaryDetail holding the current eleven
        /// codes. Copying the string references is enough because strings are immutable.
        /// </summary>
        public void TakeAuxBackup()
        {
            _auxiliaryDetailBackup = new AuxiliaryDetail();
            _auxiliaryDetailBackup.EntityVesselId = Entity.AuxDetails.VesselShortCode;
            _auxiliaryDetailBackup.DepartmentId = Entity.AuxDetails.AuxGen1ShortCode;
            _auxiliaryDetailBackup.EmployeeId = Entity.AuxDetails.AuxGen2ShortCode;
            _auxiliaryDetailBackup.ProjectId = Entity.AuxDetails.AuxGen3ShortCode;
            _auxiliaryDetailBackup.GroupId = Entity.AuxDetails.AuxVesselShortCode;
            _auxiliaryDetailBackup.ExpenseId = Entity.AuxDetails.SeasonalShortCode;
            _auxiliaryDetailBackup.Aux7Id = Entity.AuxDetails.NationalityShortCode;
            _auxiliaryDetailBackup.Aux8Id = Entity.AuxDetails.RankShortCode;
            _auxiliaryDetailBackup.Aux9Id = Entity.AuxDetails.AuoShortCode;
            _auxiliaryDetailBackup.Hfmc1ShortCode = Entity.AuxDetails.HFMC1ShortCode;
            _auxiliaryDetailBackup.Hfmc3ShortCode = Entity.AuxDetails.HFMC3ShortCode;
        }

        /// <summary>
        /// Writes every code back from the snapshot, nulls included, then disposes and rebuilds the
        /// lookups. It requires an earlier TakeAuxBackup call. The rebuilt lookups are seeded from
        /// _auxiliaryDetails and AccountAuxFlags, which this method leaves unchanged.
        /// </summary>
        public void ResetAuxBackup()
        {
            Entity.AuxDetails.VesselShortCode = _auxiliaryDetailBackup.EntityVesselId;
            Entity.AuxDetails.AuxGen1ShortCode = _auxiliaryDetailBackup.DepartmentId;
            Entity.AuxDetails.AuxGen2ShortCode = _auxiliaryDetailBackup.EmployeeId;
            Entity.AuxDetails.AuxGen3ShortCode = _auxiliaryDetailBackup.ProjectId;
            Entity.AuxDetails.AuxVesselShortCode = _auxiliaryDetailBackup.GroupId;
            Entity.AuxDetails.SeasonalShortCode = _auxiliaryDetailBackup.ExpenseId;
            Entity.AuxDetails.NationalityShortCode = _auxiliaryDetailBackup.Aux7Id;
            Entity.AuxDetails.RankShortCode = _auxiliaryDetailBackup.Aux8Id;
            Entity.AuxDetails.AuoShortCode = _auxiliaryDetailBackup.Aux9Id;
            Entity.AuxDetails.HFMC1ShortCode = _auxiliaryDetailBackup.Hfmc1ShortCode;
            Entity.AuxDetails.HFMC3ShortCode = _auxiliaryDetailBackup.Hfmc3ShortCode;
            CleanupAuxiliaryLookup();
            BindAuxLookUp();
        }

        /// <summary>
        /// Releases the lookups, then the flags, then defers to the base. The flags are cleared
        /// through the field, so the AccountAuxFlags setter and its IsAuxIncomplete and AuxStatus
        /// notifications do not run for that step.
        /// </summary>
        public override void Cleanup()
        {
            CleanupAuxiliaryLookup();
            if (_accountAuxFlags != null)
            {
                _accountAuxFlags.Cleanup();
                _accountAuxFlags = null;
            }
            if (AccountAuxFlags != null)
            {
                AccountAuxFlags.Cleanup();
                AccountAuxFlags = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Shared by Cleanup and ResetAuxBackup. Nulling the field after Cleanup stops a second
        /// call from cleaning up the same instance again.
        /// </summary>
        private void CleanupAuxiliaryLookup()
        {
            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.Cleanup();
                _auxiliaryLookups = null;
            }
        }
    }
}
