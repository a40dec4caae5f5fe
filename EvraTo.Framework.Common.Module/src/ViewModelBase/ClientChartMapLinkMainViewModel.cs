/*
 * Wraps one ClientChartMapLinkMain row so a view can edit the pairing of a from-account with a
 * to-account. Each string property reads from and writes to the wrapped entity, and marks the row
 * dirty only when the value really changes. The full constructor builds two account lookups, seeds
 * them from the entity's current values, and wires their selection callbacks back into the
 * AccId/FromAccount and ToAccountId/ToAccount setters. Each callback then searches the parent list
 * for the chosen code and rejects it with an alert when another row already uses it. Dirty-state
 * changes are passed to the owner through RaiseParentCommandChange, and Cleanup releases the
 * lookups and that callback.
 */
using GalaSoft.MvvmLight;
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ClientChartMapLinkMainViewModel : BaseEntityWrapper<ClientChartMapLinkMain>
    {
        /// <summary>
        /// Owner-supplied callback invoked from OnIsDirtyChanged. It is null when only the short
        /// constructor was used and after Cleanup, and the null check there covers both cases.
        /// </summary>
        public Action RaiseParentCommandChange;

        #region Properties

        /// <summary>
        /// Parent collection this row belongs to, searched by both selection callbacks for
        /// duplicate account codes. When it is null or empty the duplicate check is skipped.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.Accounting.ClientChartMapLinkMainEditableCollectionViewModel _list;
        #region AccId
        /// <summary>
        /// Every property in this region follows one pattern. The getter yields null while Entity
        /// is null, and the setter then does nothing at all. Otherwise the setter marks the row
        /// dirty only when object.Equals reports a different value, but it raises PropertyChanged
        /// on every assignment, even an unchanged one.
        /// </summary>
        public string AccId
        {
            get { return this.Entity == null ? null : this.Entity.AccId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.AccId, value))
                    {
                        this.Entity.AccId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccId);
                }
            }
        }
        #endregion

        #region ClhId
        public string ClhId
        {
            get { return this.Entity == null ? null : this.Entity.ClhId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ClhId, value))
                    {
                        this.Entity.ClhId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClhId);
                }
            }
        }
        #endregion

        #region ClientAccountNumber
        public string ClientAccountNumber
        {
            get { return this.Entity == null ? null : this.Entity.ClientAccountNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ClientAccountNumber, value))
                    {
                        this.Entity.ClientAccountNumber = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ClientAccountNumber);
                }
            }
        }
        #endregion

        #region LkdId
        public string LkdId
        {
            get { return this.Entity == null ? null : this.Entity.LkdId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.LkdId, value))
                    {
                        this.Entity.LkdId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.LkdId);
                }
            }
        }
        #endregion

        #region ToAccountId
        public string ToAccountId
        {
            get { return this.Entity == null ? null : this.Entity.ToAccountId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ToAccountId, value))
                    {
                        this.Entity.ToAccountId = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToAccountId);
                }
            }
        }
        #endregion

        #region FromAccount
        public string FromAccount
        {
            get { return this.Entity == null ? null : this.Entity.FromAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.FromAccount, value))
                    {
                        this.Entity.FromAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FromAccount);
                }
            }
        }
        #endregion

        #region ToAccount
        public string ToAccount
        {
            get { return this.Entity == null ? null : this.Entity.ToAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(this.Entity.ToAccount, value))
                    {
                        this.Entity.ToAccount = value;
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ToAccount);
                }
            }
        }
        #endregion
        /// <summary>
        /// Two rows count as equal when their LkdId values match by object.Equals. Codes and
        /// descriptions are not compared, so two new rows whose LkdId is null compare equal.
        /// </summary>
        public bool Equals(ClientChartMapLinkMainViewModel vm) => object.Equals(vm.LkdId, LkdId);
        #endregion
        /// <summary>
        /// Display text for the from side. It is AccId alone when FromAccount is blank, otherwise
        /// both joined; for example AccId "4000" and FromAccount "Sales" give "4000 - Sales". The
        /// AccId and FromAccount setters do not raise a change for it;
        /// FromAccountMasterLookupSelectedItemChanged raises it after writing both.
        /// </summary>
        public string FromAccountDetail => string.IsNullOrWhiteSpace(FromAccount) ? AccId : AccId + " - " +
                                                                                            FromAccount;
        /// <summary>
        /// The same composition for the to side, built from ToAccountId and ToAccount.
        /// ToAccountMasterLookupSelectedItemChanged raises its change notification.
        /// </summary>
        public string ToAccountDetail => string.IsNullOrWhiteSpace(ToAccount) ? ToAccountId : ToAccountId + " - " +
                                                                                              ToAccount;

        #region Lookups
        /// <summary>
        /// Lookup that feeds ToAccountId and ToAccount. It is created only by the full constructor
        /// and set to null in Cleanup.
        /// </summary>
        private AccountMasterLookupControlViewModel _toAccountMasterLookup;

        /// <summary>
        /// Lookup that feeds AccId and FromAccount, with the same lifetime as the to-account
        /// lookup.
        /// </summary>
        private AccountMasterLookupControlViewModel _fromAccountMasterLookup;
        
        /// <summary>
        /// Backing field for IsEditItem, set by the full constructor.
        /// </summary>
        private bool _isEditItem;

        #endregion
        /// <summary>
        /// Short constructor that only forwards to the base wrapper. It builds no lookups, stores
        /// no parent list or callback and adds no validation rules, so rows made this way depend on
        /// the null checks in OnIsDirtyChanged and Cleanup.
        /// </summary>
        public ClientChartMapLinkMainViewModel(ClientChartMapLinkMain entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Full constructor for rows shown with lookups. It chains to the short constructor first,
        /// so the base wrapper is initialised before the lookups, seed items and validation rules
        /// below are set up.
        /// </summary>
        public ClientChartMapLinkMainViewModel(INavigationContext context, ClientChartMapLinkMain entity,
                                               bool isStartMarkingDirty, VesselEntityType? vesselEntityType,
                                               Framework.Common.Module.ViewModelBase.Accounting.ClientChartMapLinkMainEditableCollectionViewModel parentList,
                                               Action raiseParentCommandChange)
            : this(entity, context, isStartMarkingDirty)
        {
            RaiseParentCommandChange = raiseParentCommandChange;
            _list = parentList;
            // A row whose entity already carries a non-blank LkdId is treated as an existing item
            // being edited. A null entity, or a null, empty or whitespace LkdId, gives false.
            IsEditItem = entity != null && !string.IsNullOrWhiteSpace(entity.LkdId);

            // Both lookups search with PostingSummaryType Both and the chart type passed in, which
            // may be null. Each lookup gets its own request object, and its callback writes the
            // chosen account into this row.
            FromAccountMasterLookup = new AccountMasterLookupControlViewModel(context,
                                                                              FromAccountMasterLookupSelectedItemChanged,
                                                                              new AccountMasterRequestViewModel(
                                                                                  new AccountMasterRequest()
                                                                                      {
                                                                                          PostingSummaryType =
                                                                                              AccountType.Both,
                                                                                          ChartType = vesselEntityType
                                                                                      }, context, false));
            ToAccountMasterLookup = new AccountMasterLookupControlViewModel(context, ToAccountMasterLookupSelectedItemChanged,
                                                                            new AccountMasterRequestViewModel(
                                                                                new AccountMasterRequest
                                                                                    {
                                                                                        PostingSummaryType =
                                                                                            AccountType.Both,
                                                                                        ChartType = vesselEntityType
                                                                                    }, context, false));

            // Seeds each lookup's selection from the entity's current code and description so an
            // existing mapping shows its accounts. The seed items are built locally from the
            // entity fields.
            if (Entity != null)
            {
                if (FromAccountMasterLookup != null)
                    FromAccountMasterLookup.SelectedItem = new BaseScrollItem<AccountMasterReposonse>(
                        new AccountMasterReposonse{ AccountCode=Entity.AccId, Description=Entity.FromAccount}, NavigationContext);
                    

                if (ToAccountMasterLookup != null)
                    ToAccountMasterLookup.SelectedItem = new BaseScrollItem<AccountMasterReposonse>(
                        new AccountMasterReposonse { AccountCode = Entity.ToAccountId, Description = Entity.ToAccount}, NavigationContext);
            }
            // Validation rules are registered only here, so only rows built by this constructor
            // are validated on the two detail properties.
            AddValidationRules();
        }

        /// <summary>
        /// Runs the base handling first, then calls the owner's callback each time this row's dirty
        /// state changes.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            if (RaiseParentCommandChange != null)
            {
                RaiseParentCommandChange();
            }
        }
        /// <summary>
        /// Writes the selection through the AccId and FromAccount setters, so the row is marked
        /// dirty when the account changes and the property changes are raised from here.
        /// </summary>
        private void FromAccountMasterLookupSelectedItemChanged(BaseScrollItem<AccountMasterReposonse> selectedAccount)
        {
            if (Entity != null)
            {
                // A null selection, or one without an entity, goes to the else branch. That branch
                // clears AccId and FromAccount on the entity directly, bypassing the setters, so
                // that path raises no dirty mark and no change notification.
                if (selectedAccount != null && selectedAccount.Entity != null)
                {
                    AccId = selectedAccount.Entity.AccountCode;
                    FromAccount = selectedAccount.Entity.Description;
                    RaisePropertyChanged(() => this.FromAccountDetail);
                    // The duplicate check runs after the new code has been written and counts rows
                    // whose from or to code equals the chosen code. If this row is in _list it
                    // already matches once, so a count above one means the code is used elsewhere
                    // on either side. For example, choosing "4000" here while another row has
                    // ToAccountId "4000" gives a count of two.
                    if (_list != null && _list.Any() &&
                        _list.Where(x => x.AccId == selectedAccount.Entity.AccountCode ||
                                         x.ToAccountId == selectedAccount.Entity.AccountCode).Count() > 1)
                    {
                        // Rejecting the choice clears the lookup's visible selection before the
                        // informational alert is shown.
                        FromAccountMasterLookup.SelectedItem = null;
                        VMService.DialogService.AlertOnUI(MessageType.INFO, "The account already mapped.");
                    }
                }
                else
                {
                    Entity.AccId = null;
                    Entity.FromAccount = null;
                }
            }
        }

        /// <summary>
        /// Mirror of the from-side handler for ToAccountId and ToAccount. The duplicate test is the
        /// same, so a code used on the from side of any row also blocks it here. A null selection
        /// clears the two entity fields directly, without marking the row dirty.
        /// </summary>
        private void ToAccountMasterLookupSelectedItemChanged(BaseScrollItem<AccountMasterReposonse> selectedAccount)
        {
            if (Entity != null)
            {
                if (selectedAccount != null && selectedAccount.Entity != null)
                {
                    ToAccountId = selectedAccount.Entity.AccountCode;
                    ToAccount = selectedAccount.Entity.Description;
                    RaisePropertyChanged(() => this.ToAccountDetail);
                    if (_list != null && _list.Any() &&
                        _list.Where(x => x.AccId == selectedAccount.Entity.AccountCode ||
                                         x.ToAccountId == selectedAccount.Entity.AccountCode).Count() > 1)
                    {
                        ToAccountMasterLookup.SelectedItem = null;
                        VMService.DialogService.AlertOnUI(MessageType.INFO, "The account already mapped.");
                    }
                }
                else
                {
                    Entity.ToAccountId = null;
                    Entity.ToAccount = null;
                }
            }
        }
        #region Methods

        #region Validation

        /// <summary>
        /// Both rules check the composed detail properties rather than the raw codes, and both
        /// return the same message. A rule fails when its detail text is null, empty or whitespace
        /// and passes otherwise. For example, AccId null with FromAccount blank fails, while AccId
        /// "4000" passes.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(GetPropertyName(() => this.FromAccountDetail), () =>
            {
                if (string.IsNullOrWhiteSpace(this.FromAccountDetail))
                    return "Account code is missing.";
                return null;
            });
            ValidationRules.Add(GetPropertyName(() => this.ToAccountDetail), () =>
            {
                if (string.IsNullOrWhiteSpace(this.ToAccountDetail))
                    return "Account code is missing.";
                return null;
            });
        }

        #endregion

        #endregion

        #region CleanUp

        /// <summary>
        /// Releases both lookups before the base cleanup and drops the owner callback, so no later
        /// dirty change calls back into the parent. Setting each lookup to null also raises its
        /// property change.
        /// </summary>
        public override void Cleanup()
        {
            if (FromAccountMasterLookup != null)
            {
                FromAccountMasterLookup.Cleanup();
                FromAccountMasterLookup = null;
            }

            if (ToAccountMasterLookup != null)
            {
                ToAccountMasterLookup.Cleanup();
                ToAccountMasterLookup = null;
            }
            RaiseParentCommandChange = null;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including the null assignment in
        /// Cleanup.
        /// </summary>
        public AccountMasterLookupControlViewModel ToAccountMasterLookup
        {
            get { return _toAccountMasterLookup; }
            set
            {
                _toAccountMasterLookup = value;
                RaisePropertyChanged(() => ToAccountMasterLookup);
            }
        }

        public AccountMasterLookupControlViewModel FromAccountMasterLookup
        {
            get { return _fromAccountMasterLookup; }
            set
            {
                _fromAccountMasterLookup = value;
                RaisePropertyChanged(() => FromAccountMasterLookup);
            }
        }

        /// <summary>
        /// Bindable flag whose setter raises PropertyChanged on every assignment, even when the
        /// value is the same.
        /// </summary>
        public bool IsEditItem
        {
            get { return _isEditItem; }
            set
            {
                _isEditItem = value;
                RaisePropertyChanged(() => IsEditItem);
            }
        }
    }
}
