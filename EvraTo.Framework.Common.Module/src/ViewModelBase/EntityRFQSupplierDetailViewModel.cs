namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.EntityPurchasing;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Supplier Details model
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseEntityWrapper&lt;EvraTo.Contracts.Custom.EntityPurchasing.EntityRFQSupplierDetail&gt;" />
    public partial class EntityRFQSupplierDetailViewModel : BaseEntityWrapper<EntityRFQSupplierDetail>
    {
        private ObservableCollection<string> _ccRecipientsList;

        /// <summary>
        /// Invoked when the CC recipients list changes
        /// </summary>
        public Action RaiseParentCommandChanges;

        /// <summary>
        /// The is last item
        /// </summary>
        private bool _isLastItem;

        /// <summary>
        /// The is print requested
        /// </summary>
        private bool _isPrintRequested;

        /// <summary>
        /// The is print selected
        /// </summary>
        private bool _isPrintSelected;

        /// <summary>
        /// The is email selected
        /// </summary>
        private bool _isEmailSelected = true;

        /// <summary>
        /// The CC recipients list
        /// </summary>
        private ObservableCollection<string> _cCRecepientsList;

        /// <summary>
        /// The enter email address
        /// </summary>
        private string _enterEmailAddress;

        /// <summary>
        /// The email regex is used to determine email format
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"\A[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\." +
                                  @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@" +
                                  @"(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9]" +
                                  @"(?:[a-z0-9-]*[a-z0-9])?\Z", RegexOptions.IgnoreCase);

        /// <summary>
        /// The is valid email
        /// </summary>
        private bool _isValidEmail = true;

        /// <summary>
        /// The company
        /// </summary>
        private CompanyEntityDetails _company;

        /// <summary>
        /// The documents list
        /// </summary>
        private SpecialisedObservableCollection<EntityTechnicalDocumentViewModel> _documentsList;

        /// <summary>
        /// The print request identifier
        /// </summary>
        private string _printRequestId;

        /// <summary>
        /// The get company detail command
        /// </summary>
        private RelayCommand<string> _getCompanyDetailCommand;

        /// <summary>
        /// The on email address changed command
        /// </summary>
        private RelayCommand _onEmailAddressChangedCommand;

        #region Entity Properties

        /// <summary>
        /// Gets or sets the supplier order ID.
        /// </summary>
        /// <value>
        /// The supplier order ID.
        /// </value>
        public string SupplierOrderId
        {
            // Entity properties read through to the wrapped entity and return null when no entity
            // is attached, so bindings can resolve before an entity exists.
            get => this.Entity?.SupplierOrderId;
            set
            {
                // With no entity the value is dropped silently and no change notification is
                // raised.
                if (this.Entity != null)
                {
                    // Only a real change marks the wrapper dirty, so rebinding the same value
                    // leaves a clean record clean.
                    if (!object.Equals(this.Entity.SupplierOrderId, value))
                    {
                        this.Entity.SupplierOrderId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value is unchanged, so the bound
                    // control re-reads the entity value.
                    this.RaisePropertyChanged(() => this.SupplierOrderId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the supplier company identifier.
        /// </summary>
        /// <value>
        /// The supplier company identifier.
        /// </value>
        public string SupplierCompanyId
        {
            get => this.Entity?.SupplierCompanyId;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierCompanyId, value))
                    {
                        this.Entity.SupplierCompanyId = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierCompanyId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the supplier company.
        /// </summary>
        /// <value>
        /// The name of the supplier company.
        /// </value>
        public string SupplierCompanyName
        {
            get => this.Entity?.SupplierCompanyName;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierCompanyName, value))
                    {
                        this.Entity.SupplierCompanyName = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierCompanyName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the type of the procurement.
        /// </summary>
        /// <value>
        /// The type of the procurement.
        /// </value>
        public string ProcurementType
        {
            get => this.Entity?.ProcurementType;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ProcurementType, value))
                    {
                        this.Entity.ProcurementType = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.ProcurementType);
                }
            }
        }

        /// <summary>
        /// Gets or sets the supplier company email.
        /// </summary>
        /// <value>
        /// The supplier company email.
        /// </value>
        public string SupplierCompanyEmail
        {
            get => this.Entity?.SupplierCompanyEmail;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierCompanyEmail, value))
                    {
                        this.Entity.SupplierCompanyEmail = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierCompanyEmail);
                }
            }
        }

        /// <summary>
        /// Gets or sets the order notes.
        /// </summary>
        /// <value>
        /// The order notes.
        /// </value>
        public string OrderNotes
        {
            get => this.Entity?.OrderNotes;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.OrderNotes, value))
                    {
                        this.Entity.OrderNotes = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.OrderNotes);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [has order attachment].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has order attachment]; otherwise, <c>false</c>.
        /// </value>
        public bool HasOrderAttachment
        {
            // A missing entity reads as false rather than throwing, because the entity flag is a
            // plain bool.
            get => this.Entity ==null? false: this.Entity.HasOrderAttachment;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HasOrderAttachment, value))
                    {
                        this.Entity.HasOrderAttachment = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.HasOrderAttachment);
                }
            }
        }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>
        /// The currency.
        /// </value>
        public string Currency
        {
            get 
            {
                return this.Entity?.Currency;
            
            }
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Currency, value))
                    {
                        this.Entity.Currency = value;

                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Currency);
                }
            }
        }

        /// <summary>
        /// Gets or sets the credit days.
        /// </summary>
        /// <value>
        /// The credit days.
        /// </value>
        public int? CreditDays
        {
            // Null means both no entity and no credit days set; the two cases are not told apart
            // here.
            get => this.Entity?.CreditDays;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CreditDays, value))
                    {
                        this.Entity.CreditDays = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CreditDays);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is supplier audit completed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is supplier audit completed]; otherwise, <c>false</c>.
        /// </value>
        public bool IsSupplierAuditCompleted
        {
            // A missing entity reads as not completed.
            get => this.Entity==null?false:this.Entity.IsSupplierAuditCompleted;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsSupplierAuditCompleted, value))
                    {
                        this.Entity.IsSupplierAuditCompleted = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsSupplierAuditCompleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the supplier audit start date.
        /// </summary>
        /// <value>
        /// The supplier audit start date.
        /// </value>
        public DateTime? SupplierAuditStartDate
        {
            // The start and end dates are stored independently; nothing here checks that the end
            // is after the start.
            get => this.Entity?.SupplierAuditStartDate;
            set
            {

                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierAuditStartDate, value))
                    {
                        this.Entity.SupplierAuditStartDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierAuditStartDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets the supplier audit end date.
        /// </summary>
        /// <value>
        /// The supplier audit end date.
        /// </value>
        public DateTime? SupplierAuditEndDate
        {
            get => this.Entity?.SupplierAuditEndDate;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SupplierAuditEndDate, value))
                    {
                        this.Entity.SupplierAuditEndDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SupplierAuditEndDate);
                }
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRFQSupplierDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EntityRFQSupplierDetailViewModel(EntityRFQSupplierDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // Entity-based construction passes false as the third base argument, while the
            // parameterless-entity constructor passes true for a freshly created entity.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRFQSupplierDetailViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EntityRFQSupplierDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EntityRFQSupplierDetail(), context, true,isStartMarkingDirty)
        {
            // A new empty entity is created here, so the property getters never see a null entity
            // for this instance.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRFQSupplierDetailViewModel"/> class.
        /// </summary>
        public EntityRFQSupplierDetailViewModel()
        {
        }

        /// <summary>
        /// Every constructor that takes a context must call this, otherwise the CC list stays null
        /// and the validation rule for the entered email is never registered.
        /// </summary>
        private void OnInitialised()
        {
            CCRecipientsList = new ObservableCollection<string>();
            // The handler is detached again in Cleanup so a released view model does not keep
            // raising parent notifications.
            CCRecipientsList.CollectionChanged += CCRecipientsList_CollectionChanged;
            this.AddValidationRules();
        }

        /// <summary>
        /// Gets the get company detail command.
        /// </summary>
        /// <value>
        /// The get company detail command.
        /// </value>
        public RelayCommand<string> GetCompanyDetailCommand => _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));

        /// <summary>
        /// Gets the on email address changed command.
        /// </summary>
        /// <value>
        /// The on email address changed command.
        /// </value>
        public RelayCommand OnEmailAddressChangedCommand => _onEmailAddressChangedCommand ?? (_onEmailAddressChangedCommand = new RelayCommand(OnEmailAddressChanged));

        /// <summary>
        /// Initializes a new instance of the <see cref="EntityRFQSupplierDetailViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="documents">The documents.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EntityRFQSupplierDetailViewModel(EntityRFQSupplierDetail entity, INavigationContext context, System.Collections.Generic.List<EntityTechnicalDocument> documents, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            // The documents list is created before the entries are added, and OnInitialised runs
            // afterwards, so the CC list and rules exist once construction ends.
            if (DocumentsList == null)
            {
                DocumentsList = new SpecialisedObservableCollection<EntityTechnicalDocumentViewModel>(context);
            }
            // A null or empty documents list leaves an empty collection rather than null.
            if (documents != null && documents.Any())
            {
                DocumentsList.AddRange(documents.Select(y => new EntityTechnicalDocumentViewModel(y, context, false)));
            }
            OnInitialised();
        }

        /// <summary>
        /// Handles the CollectionChanged event of the CCRecipientsList control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void CCRecipientsList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove or clear on the CC list notifies the parent so its commands can
            // re-check whether they can run.
            if (this.RaiseParentCommandChanges != null)
            {
                this.RaiseParentCommandChanges();
            }
        }

        /// <summary>
        /// Called when [email address changed].
        /// </summary>
        private void OnEmailAddressChanged()
        {
            // Validation runs first so the error state reflects the typed text before it is moved
            // into the list and the field is cleared.
            this.Validate();
            if (!string.IsNullOrWhiteSpace(EnterEmailAddress) && _emailRegex.IsMatch(EnterEmailAddress.Trim()))
            {
                CCRecipientsList.Add(EnterEmailAddress.Trim());
                // Clearing the input after a successful add lets the next address be typed
                // straight away; an invalid entry stays in the field so its error remains visible.
                EnterEmailAddress = null;
            }
        }

        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // The rule is keyed to the entered email property but also enforces that at least one
            // recipient exists.
            this.ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => EnterEmailAddress),
                            () =>
                            {
                                // When email is not the chosen delivery, no email rule applies at
                                // all.
                                if (IsEmailSelected)
                                {

                                    // Unlike the add path, this check matches the untrimmed text,
                                    // so surrounding spaces can show as invalid here.
                                    if (!string.IsNullOrWhiteSpace(EnterEmailAddress) &&
                                        !_emailRegex.IsMatch(EnterEmailAddress))
                                    {
                                        return "Entered email address is invalid.";
                                    }
                                    else if (this.Entity != null &&
                                            string.IsNullOrWhiteSpace(this.Entity.SupplierCompanyEmail) &&
                                            (CCRecipientsList == null || !CCRecipientsList.Any()))
                                    {
                                        return "Cc email is mandatory";
                                    }
                                    else return null;
                                }
                                return null;
                            }
                            );
        }

        #region Private Methods

        /// <summary>
        /// Starts loading the company's details; a blank id loads nothing.
        /// </summary>
        /// <param name="companyId">The company identifier.</param>
        private void GetCompanyDetail(string companyId)
        {
            if (!string.IsNullOrWhiteSpace(companyId))
            {
                var task = GetCompanyDetailId(companyId);
            }
        }

        /// <summary>
        /// Gets the company detail identifier.
        /// </summary>
        /// <param name="companyId">The company identifier.</param>
        /// <returns></returns>
        private async Task GetCompanyDetailId(string companyId)
        {
            // The company is fetched once; later calls do nothing while a company is already held,
            // whatever id they pass.
            if (Company == null)
            {
                // Any earlier pending request is cancelled before a new token is created, so only
                // the latest fetch can complete.
                ReleaseCurrentCancelationToken();

                var cancelToken = CreateCurrentCancelationToken();
                // The busy marker is always removed in the finally block, including after
                // cancellation or a failure.
                AddIsBusy();
                try
                {
                    // A cancelled fetch leaves Company null, so the next call retries; other
                    // exceptions propagate to the caller.
                    Company = await VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();

                }
                
            }
        }

        #endregion

        /// <summary>
        /// Releases resources
        /// </summary>
        public override void Cleanup()
        {
            // The parent callback is cleared first so clearing the list below does not notify the
            // parent during teardown.
            RaiseParentCommandChanges = null;
            if (_cCRecepientsList != null)
            {
                // The handler is removed before Clear so the clear raises no change back into this
                // instance.
                _cCRecepientsList.CollectionChanged -= CCRecipientsList_CollectionChanged;
                _cCRecepientsList.Clear();
                _cCRecepientsList = null;
            }
            if (_company != null)
            {
                _company = null;
            }
            if (_documentsList != null)
            {
                // Documents are cleaned up before the reference is dropped, releasing each child
                // view model.
                _documentsList.Cleanup();
                _documentsList = null;
            }
            _getCompanyDetailCommand = null;
            _onEmailAddressChangedCommand = null;
            // Base cleanup runs last, after this class's own references are released.
            base.Cleanup();
        }

        public bool IsEmailSelected
        {
            get { return _isEmailSelected; }
            set
            {
                _isEmailSelected = value;
                RaisePropertyChanged(() => IsEmailSelected);
            }
        }

        public string EnterEmailAddress
        {
            get { return _enterEmailAddress; }
            set
            {
                _enterEmailAddress = value;
                RaisePropertyChanged(() => EnterEmailAddress);
            }
        }

        public CompanyEntityDetails Company
        {
            get { return _company; }
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }

        public SpecialisedObservableCollection<EntityTechnicalDocumentViewModel> DocumentsList
        {
            get { return _documentsList; }
            set
            {
                _documentsList = value;
                RaisePropertyChanged(() => DocumentsList);
            }
        }

        public ObservableCollection<string> CCRecipientsList
        {
            get { return _ccRecipientsList; }
            set
            {
                _ccRecipientsList = value;
                RaisePropertyChanged(() => CCRecipientsList);
            }
        }
    }
}
