/*
 * Holds the editable auxiliary codes, amount, description and customer for one AuxiliaryParameter,
 * and keeps its AuxiliaryDetail in step with a set of lookups. Assigning AccountAuxFlags first
 * recounts the flagged auxiliaries and then builds a fresh AuxiliaryLookupsViewModel. That lookup
 * view model calls Auxiliary_SelectedChanged whenever a selection changes, and that handler writes
 * the chosen short codes into Entity.AuxiliaryDetail, invokes SetMarkIsDirty and copies
 * IsAuxIncomplete onto Entity.IsAuxMissing. TakeAuxBackup snapshots the eleven code fields;
 * ResetAuxBackup, which needs a prior snapshot, writes them back and rebuilds the lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class AuxCodeWrapperViewModel : BaseEntityWrapper<AuxiliaryParameter>
    {
        /// <summary>
        /// Optional callback run after every selection change; the null-conditional call lets it
        /// stay unset.
        /// </summary>
        public Action SetMarkIsDirty;
        /// <summary>
        /// Snapshot of the code fields; null until TakeAuxBackup runs and again after Cleanup.
        /// </summary>
        private AuxiliaryDetail _auxiliaryDetailBackup;
        /// <summary>
        /// Passed into each lookup build; only the three-argument constructor sets it, so the other
        /// constructors leave it null.
        /// </summary>
        private readonly string _accountingCompanyId;
        private decimal? _amount;
        private string _description;
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        private int _auxiliaryCount;
        private KeyValuePair<string, string> _customer;

        public decimal? Amount
        {
            get => _amount;
            set => Set(() => Amount, ref _amount, value);
        }

        public string Description
        {
            get => _description;
            set => Set(() => Description, ref _description, value);
        }

        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get => _auxiliaryLookups;
            // Set raises a change notification, so bindings pick up each rebuilt lookup instance.
            set => Set(ref _auxiliaryLookups, value);
        }
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get => _accountAuxFlags;
            // No change notification is raised for this property; the count is recomputed before
            // the lookups are rebuilt, and the flags are passed to the new lookups as given,
            // including null.
            set
            {
                _accountAuxFlags = value;
                CheckAuxCount();

                BindAuxLookUp();
            }
        }
        public int AuxiliaryCount
        {
            get => _auxiliaryCount;
            set => Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
        }

        /// <summary>
        /// True when any auxiliary whose flag is exactly true has a null, empty or whitespace code;
        /// null or false flags impose nothing. Because &amp;&amp; binds tighter than ||, each flag
        /// is tested only with its own field. For example, Department true with DepartmentId " "
        /// gives true even if every other field is filled. The Vessel flag is matched with
        /// EntityVesselId. Both AccountAuxFlags and Entity.AuxiliaryDetail are dereferenced here.
        /// </summary>
        public bool IsAuxIncomplete
        {
            get
            {
                if (this.AccountAuxFlags.Vessel == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.EntityVesselId) ||
                  this.AccountAuxFlags.Department == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.DepartmentId) ||
                  this.AccountAuxFlags.Employee == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.EmployeeId) ||
                  this.AccountAuxFlags.Project == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.ProjectId) ||
                  this.AccountAuxFlags.Group == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.GroupId) ||
                  this.AccountAuxFlags.Expense == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.ExpenseId) ||
                  this.AccountAuxFlags.Aux7 == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Aux7Id) ||
                  this.AccountAuxFlags.Aux8 == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Aux8Id) ||
                  this.AccountAuxFlags.Aux9 == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Aux9Id) ||
                  this.AccountAuxFlags.Hfmc1 == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Hfmc1ShortCode) ||
                  this.AccountAuxFlags.Hfmc3 == true && string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Hfmc3ShortCode))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Checks the same eleven fields as IsAuxIncomplete but ignores the flags: one non-blank
        /// code makes it true.
        /// </summary>
        public bool IsAnyAuxFilled
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.EntityVesselId) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.DepartmentId) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.EmployeeId) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.ProjectId) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.GroupId) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.ExpenseId) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Aux7Id) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Aux8Id) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Aux9Id) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Hfmc1ShortCode) ||
                  !string.IsNullOrWhiteSpace(this.Entity.AuxiliaryDetail.Hfmc3ShortCode))
                    return true;
                else
                    return false;
            }
        }

        public KeyValuePair<string, string> Customer
        {
            get => _customer;
            // Only the Key is copied to Entity.CustomerId; the Value stays on this wrapper. The
            // copy runs on every assignment, whether or not Set saw a change.
            set
            {
                Set(() => Customer, ref _customer, value);
                Entity.CustomerId = value.Key;
            }
        }
        /// <summary>
        /// Guarantees a non-null AuxiliaryDetail, which the other members dereference without
        /// checks.
        /// </summary>
        public AuxCodeWrapperViewModel(AuxiliaryParameter entity, INavigationContext context, string accountingCompanyId) : base(entity, context, false, true)
        {
            _accountingCompanyId = accountingCompanyId;
            if (entity.AuxiliaryDetail == null)
            {
                this.Entity.AuxiliaryDetail = new AuxiliaryDetail();
            }
        }

        /// <summary>
        /// Starts from a new AuxiliaryParameter; unlike the constructor above, it creates no
        /// AuxiliaryDetail here and leaves the company id null.
        /// </summary>
        public AuxCodeWrapperViewModel(INavigationContext context) : base(new AuxiliaryParameter(), context, true, true)
        {
        }
        /// <summary>
        /// Sets no state; Entity and every field keep their defaults.
        /// </summary>
        public AuxCodeWrapperViewModel()
        {

        }

        /// <summary>
        /// Counts how many of eighteen flags are exactly true; null counts as not set. For example,
        /// with Department and Project true and every other flag false or null, the count is 2. The
        /// backing field is incremented directly, so a single AuxiliaryCount notification is raised
        /// once the count is done, and only when flags exist.
        /// </summary>
        public void CheckAuxCount()
        {
            // Reset first so that repeated calls do not add up.
            _auxiliaryCount = 0;
            if (this.AccountAuxFlags != null)
            {
                if (this.AccountAuxFlags.AuxClaims == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.AuxGeneral1 == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.AuxGeneral3 == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.AuxNationality == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.AuxRank == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.AuxSeasonal == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.AuxVessel == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Aux7 == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Aux8 == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Aux9 == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Hfmc1 == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Hfmc3 == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Department == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Employee == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Expense == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Group == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Project == true) _auxiliaryCount++;

                if (this.AccountAuxFlags.Vessel == true) _auxiliaryCount++;

                RaisePropertyChanged(() => AuxiliaryCount);
            }
        }

        /// <summary>
        /// Called by the lookups. For a single selection, the switch goes by auxSelected.AuxType
        /// rather than the auxType argument and writes that item's ShortCode into the matching
        /// field. Types without a case write nothing but still reach the dirty and completeness
        /// steps below.
        /// </summary>
        private void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.EntityVessel: Entity.AuxiliaryDetail.EntityVesselId = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Department:   Entity.AuxiliaryDetail.DepartmentId = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Employee:     Entity.AuxiliaryDetail.EmployeeId = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Project:      Entity.AuxiliaryDetail.ProjectId = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Group:        Entity.AuxiliaryDetail.GroupId = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Expense:      Entity.AuxiliaryDetail.ExpenseId = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Aux7:         Entity.AuxiliaryDetail.Aux7Id = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Aux8:         Entity.AuxiliaryDetail.Aux8Id = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Aux9:         Entity.AuxiliaryDetail.Aux9Id = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Hfmc1:        Entity.AuxiliaryDetail.Hfmc1ShortCode = auxSelected.Entity.ShortCode; break;
                    case Auxiliary.Hfmc3:        Entity.AuxiliaryDetail.Hfmc3ShortCode = auxSelected.Entity.ShortCode; break;
                    default: break;
                }
            }
            else
            {
                // Every code takes ShortCode here, as in the single-selection branch above.
                // Whichever field is read is the value stored.
                Entity.AuxiliaryDetail.EntityVesselId = AuxiliaryLookups.EntityVesselLookup != null && AuxiliaryLookups.EntityVesselLookup.SelectedItem != null ? AuxiliaryLookups.EntityVesselLookup.SelectedItem.Entity.ShortCode : null;
                // Like the line above, each field is re-read from its own lookup. A lookup that is
                // null, or has no SelectedItem, sets the field to null, so a cleared lookup
                // removes its code.
                Entity.AuxiliaryDetail.DepartmentId = AuxiliaryLookups.DepartmentLookup != null && AuxiliaryLookups.DepartmentLookup.SelectedItem != null ? AuxiliaryLookups.DepartmentLookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.EmployeeId = AuxiliaryLookups.EmployeeLookup != null && AuxiliaryLookups.EmployeeLookup.SelectedItem != null ? AuxiliaryLookups.EmployeeLookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.ProjectId = AuxiliaryLookups.ProjectLookup != null && AuxiliaryLookups.ProjectLookup.SelectedItem != null ? AuxiliaryLookups.ProjectLookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.GroupId = AuxiliaryLookups.GroupLookup != null && AuxiliaryLookups.GroupLookup.SelectedItem != null ? AuxiliaryLookups.GroupLookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.ExpenseId = AuxiliaryLookups.ExpenseLookup != null && AuxiliaryLookups.ExpenseLookup.SelectedItem != null ? AuxiliaryLookups.ExpenseLookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.Aux7Id = AuxiliaryLookups.Aux7Lookup != null && AuxiliaryLookups.Aux7Lookup.SelectedItem != null ? AuxiliaryLookups.Aux7Lookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.Aux8Id = AuxiliaryLookups.Aux8Lookup != null && AuxiliaryLookups.Aux8Lookup.SelectedItem != null ? AuxiliaryLookups.Aux8Lookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.Aux9Id = AuxiliaryLookups.Aux9Lookup != null && AuxiliaryLookups.Aux9Lookup.SelectedItem != null ? AuxiliaryLookups.Aux9Lookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.Hfmc1ShortCode = AuxiliaryLookups.Hfmc1Lookup != null && AuxiliaryLookups.Hfmc1Lookup.SelectedItem != null ? AuxiliaryLookups.Hfmc1Lookup.SelectedItem.Entity.ShortCode : null;
                Entity.AuxiliaryDetail.Hfmc3ShortCode = AuxiliaryLookups.Hfmc3Lookup != null && AuxiliaryLookups.Hfmc3Lookup.SelectedItem != null ? AuxiliaryLookups.Hfmc3Lookup.SelectedItem.Entity.ShortCode : null;
            }

            // Runs after either branch, so every callback marks the owner dirty and refreshes the
            // missing-aux state.
            SetMarkIsDirty?.Invoke();
            RaiseIsAuxIncompleteChanged();

        }
        private void BindAuxLookUp()
        {
            // Each call builds a new instance from the company id and an account that carries
            // Entity.AccountCode and the entity's own AuxiliaryDetail reference, so the lookups
            // start from the current codes. Auxiliary_SelectedChanged is wired in as the selection
            // callback. The previous instance is not cleaned up here; ResetAuxBackup does that
            // before calling in.
            this.AuxiliaryLookups = new AuxiliaryLookupsViewModel(_accountingCompanyId, new GeneralLedgerVoucherAccount() { AccountId = Entity.AccountCode, Auxiliary = this.Entity.AuxiliaryDetail }, AccountAuxFlags, this.NavigationContext, Auxiliary_SelectedChanged, "Aux Code", true);
        }
        
        /// <summary>
        /// Copies the values into a new AuxiliaryDetail, so later edits to the entity leave the
        /// snapshot unchanged; each call replaces the previous snapshot.
        /// </summary>
        public void TakeAuxBackup()
        {
            _auxiliaryDetailBackup = new AuxiliaryDetail();
            _auxiliaryDetailBackup.EntityVesselId = this.Entity.AuxiliaryDetail.EntityVesselId;
            _auxiliaryDetailBackup.DepartmentId = this.Entity.AuxiliaryDetail.DepartmentId;
            _auxiliaryDetailBackup.EmployeeId = this.Entity.AuxiliaryDetail.EmployeeId;
            _auxiliaryDetailBackup.ProjectId = this.Entity.AuxiliaryDetail.ProjectId;
            _auxiliaryDetailBackup.GroupId = this.Entity.AuxiliaryDetail.GroupId;
            _auxiliaryDetailBackup.ExpenseId = this.Entity.AuxiliaryDetail.ExpenseId;
            _auxiliaryDetailBackup.Aux7Id = this.Entity.AuxiliaryDetail.Aux7Id;
            _auxiliaryDetailBackup.Aux8Id = this.Entity.AuxiliaryDetail.Aux8Id;
            _auxiliaryDetailBackup.Aux9Id = this.Entity.AuxiliaryDetail.Aux9Id;
            _auxiliaryDetailBackup.Hfmc1ShortCode = this.Entity.AuxiliaryDetail.Hfmc1ShortCode;
            _auxiliaryDetailBackup.Hfmc3ShortCode = this.Entity.AuxiliaryDetail.Hfmc3ShortCode;
        }

        public void ResetAuxBackup()
        {
            // Reads _auxiliaryDetailBackup without a null check, so TakeAuxBackup must have run
            // since construction or Cleanup.
            this.Entity.AuxiliaryDetail.EntityVesselId = _auxiliaryDetailBackup.EntityVesselId;
            this.Entity.AuxiliaryDetail.DepartmentId = _auxiliaryDetailBackup.DepartmentId;
            this.Entity.AuxiliaryDetail.EmployeeId = _auxiliaryDetailBackup.EmployeeId;
            this.Entity.AuxiliaryDetail.ProjectId = _auxiliaryDetailBackup.ProjectId;
            this.Entity.AuxiliaryDetail.GroupId = _auxiliaryDetailBackup.GroupId;
            this.Entity.AuxiliaryDetail.ExpenseId = _auxiliaryDetailBackup.ExpenseId;
            this.Entity.AuxiliaryDetail.Aux7Id = _auxiliaryDetailBackup.Aux7Id;
            this.Entity.AuxiliaryDetail.Aux8Id = _auxiliaryDetailBackup.Aux8Id;
            this.Entity.AuxiliaryDetail.Aux9Id = _auxiliaryDetailBackup.Aux9Id;
            this.Entity.AuxiliaryDetail.Hfmc1ShortCode = _auxiliaryDetailBackup.Hfmc1ShortCode;
            this.Entity.AuxiliaryDetail.Hfmc3ShortCode = _auxiliaryDetailBackup.Hfmc3ShortCode;
            // The old lookups are disposed and rebuilt so they show the restored codes. This path
            // does not invoke SetMarkIsDirty or RaiseIsAuxIncompleteChanged.
            CleanupAuxiliaryLookup();
            BindAuxLookUp();
        }

        public void RaiseIsAuxIncompleteChanged()
        {
            // Command states are refreshed first, then the property notification is raised and the
            // current result is stored on the entity.
            RaiseCommandChanges();
            RaisePropertyChanged(() => this.IsAuxIncomplete);
            this.Entity.IsAuxMissing = IsAuxIncomplete;
        }

        public override void Cleanup()
        {
            CleanupAuxiliaryLookup();
            _auxiliaryDetailBackup = null;
            // Flags are cleaned through the backing field and then cleared.
            _accountAuxFlags?.Cleanup();
            _accountAuxFlags = null;
            if (AccountAuxFlags != null)
            {
                AccountAuxFlags.Cleanup();
                AccountAuxFlags = null;
            }

            // The base cleanup runs last, after this wrapper has released its own lookups,
            // snapshot and flags.
            base.Cleanup();
        }

        private void CleanupAuxiliaryLookup()
        {
            // The null-conditional call and the reset to null let this run more than once.
            _auxiliaryLookups?.Cleanup();
            _auxiliaryLookups = null;
        }
    }
}
