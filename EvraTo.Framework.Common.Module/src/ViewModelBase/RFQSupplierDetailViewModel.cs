/*
 * Wraps one supplier entry of a request for quotation. It exposes the supplier entity's fields, a
 * choice between sending by email or by print, and a list of extra Cc addresses. The Cc list is
 * filled only through OnEmailAddressChangedCommand, which adds an entered address when it matches
 * the address pattern. Each change to that list invokes a parent callback so the parent can
 * refresh its commands. The richest constructor also wraps supporting documents and picks out the
 * supplier company's own contacts. Those contacts decide whether the email option is shown and
 * preselected. Cleanup detaches the Cc handler, clears the callbacks and cascades into the
 * documents and contacts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.SupportingDocuments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class RFQSupplierDetailViewModel : BaseEntityWrapper<RFQSupplierDetail>
    {
        /// <summary>
        /// Invoked on every add or remove in the Cc list. Cleanup sets it to null before the list
        /// is cleared, so that clearing does not notify the parent.
        /// </summary>
        public Action RaiseParentCommandChanges;
        #region Fields
        private bool _isLastItem;
        private string _printRequestId;
        private bool _isPrintRequested;
        public string SupplierOrderId
        {
            // Every entity-backed property follows one pattern. Writes are ignored while there is
            // no entity. A value equal to the stored one still raises PropertyChanged but leaves
            // the dirty state alone.
            get => Entity?.SupplierOrderId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierOrderId, value))
                    {
                        Entity.SupplierOrderId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierOrderId);
                }
            }
        }

        public string SupplierCompanyId
        {
            get => Entity?.SupplierCompanyId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyId, value))
                    {
                        Entity.SupplierCompanyId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCompanyId);
                }
            }
        }

        public string SupplierCompanyName
        {
            get => Entity?.SupplierCompanyName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyName, value))
                    {
                        Entity.SupplierCompanyName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCompanyName);
                }
            }
        }

        public string ProcurementType
        {
            get => Entity?.ProcurementType;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ProcurementType, value))
                    {
                        Entity.ProcurementType = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProcurementType);
                }
            }
        }

        public string SupplierCompanyEmail
        {
            get => Entity?.SupplierCompanyEmail;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierCompanyEmail, value))
                    {
                        Entity.SupplierCompanyEmail = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierCompanyEmail);
                }
            }
        }

        public string OrderNotes
        {
            get => Entity?.OrderNotes;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OrderNotes, value))
                    {
                        Entity.OrderNotes = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OrderNotes);
                }
            }
        }

        public bool HasOrderAttachment
        {
            // Reads as false when there is no entity. The other flag properties below do the same.
            get => Entity != null && Entity.HasOrderAttachment;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HasOrderAttachment, value))
                    {
                        Entity.HasOrderAttachment = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasOrderAttachment);
                }
            }
        }

        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortName, value))
                    {
                        Entity.PortName = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }

        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Currency, value))
                    {
                        Entity.Currency = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }

        public int? CreditDays
        {
            get => Entity?.CreditDays;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CreditDays, value))
                    {
                        Entity.CreditDays = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreditDays);
                }
            }
        }

        public bool IsCompanyCertified
        {
            get => Entity != null && Entity.IsCompanyCertified;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCompanyCertified, value))
                    {
                        Entity.IsCompanyCertified = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompanyCertified);
                }
            }
        }

        public bool IsCompanyCompliance
        {
            get => Entity != null && Entity.IsCompanyCompliance;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCompanyCompliance, value))
                    {
                        Entity.IsCompanyCompliance = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompanyCompliance);
                }
            }
        }

        public string CompanyComplianceDocId
        {
            get => Entity?.CompanyComplianceDocId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CompanyComplianceDocId, value))
                    {
                        Entity.CompanyComplianceDocId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyComplianceDocId);
                }
            }
        }

        public bool IsSupplierAuditCompleted
        {
            get => Entity != null && Entity.IsSupplierAuditCompleted;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsSupplierAuditCompleted, value))
                    {
                        Entity.IsSupplierAuditCompleted = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSupplierAuditCompleted);
                }
            }
        }

        public DateTime? SupplierAuditStartDate
        {
            get => Entity?.SupplierAuditStartDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierAuditStartDate, value))
                    {
                        Entity.SupplierAuditStartDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierAuditStartDate);
                }
            }
        }

        public DateTime? SupplierAuditEndDate
        {
            get => Entity?.SupplierAuditEndDate;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SupplierAuditEndDate, value))
                    {
                        Entity.SupplierAuditEndDate = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SupplierAuditEndDate);
                }
            }
        }

        public string ItsId
        {
            get => Entity?.ItsId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ItsId, value))
                    {
                        Entity.ItsId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ItsId);
                }
            }
        }
        #endregion
        #region Fields
        /// <summary>
        /// Email is the default delivery choice. SetCompanyContacts can switch it off when contacts
        /// are supplied and none of them makes email possible.
        /// </summary>
        private bool _isEmailSelected = true;
        private bool _isPrintSelected;
        private bool _isSupplierSelectedForIssueRFQ;

        /// <summary>
        /// Case-insensitive address pattern, anchored at both ends, so the whole text must be one
        /// valid address.
        /// </summary>
        private readonly Regex _emailRegex = new Regex(@"\A[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\Z", RegexOptions.IgnoreCase);
        #endregion

        #region Properties
        private ObservableCollection<string> _cCRecepientsList;
        /// <summary>
        /// Holds trimmed addresses that OnEmailAddressChanged has accepted. It stays null when the
        /// parameterless constructor is used, because that constructor skips OnInitialised.
        /// </summary>
        private ObservableCollection<string> CCRecipientsList
        {
            get => _cCRecepientsList;
            set
            {
                _cCRecepientsList = value;
                RaisePropertyChanged(() => CCRecipientsList);
            }
        }

        private TechnicalDocumentCollectionViewModel _documentsList;
        public TechnicalDocumentCollectionViewModel DocumentsList
        {
            get => _documentsList;
            set
            {
                _documentsList = value;
                RaisePropertyChanged(() => DocumentsList);
            }
        }

        private bool _isEmailRadioVisible; // Only display the radio button when there is a valid email address
        private bool _isValidEmail = true;

        /// <summary>
        /// Delegate field whose type is declared on InvoiceComparatorViewModel. In this class it is
        /// only cleared, in Cleanup.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Data.InvoiceComparatorViewModel.UpdateCommandChanges UpdateAllCommandChanges;

        /// <summary>
        /// Email address to add
        /// </summary>
        private string _enterEmailAddress;
        /// <summary>
        /// The setter only stores the text and notifies. The validation rule for this property runs
        /// when OnEmailAddressChanged calls Validate.
        /// </summary>
        public string EnterEmailAddress
        {
            get { return _enterEmailAddress; }
            set { _enterEmailAddress = value; RaisePropertyChanged(() => EnterEmailAddress); }
        }

        #endregion

        #region CompanyDetails
        private SpecialisedObservableCollection<CompanyContactsResponseViewModel> _companyContactsList;
        public SpecialisedObservableCollection<CompanyContactsResponseViewModel> CompanyContactsList
        {
            get => _companyContactsList;
            set
            {
                _companyContactsList = value;
                RaisePropertyChanged(() => CompanyContactsList);
            }
        }

        private CompanyEntityDetails _company;
        public CompanyEntityDetails Company
        {
            get => _company;
            set
            {
                _company = value;
                RaisePropertyChanged(() => Company);
            }
        }

        #endregion

        #region IsEmailRadioVisible

        public bool IsEmailRadioVisible
        {
            get => _isEmailRadioVisible;
            set
            {
                _isEmailRadioVisible = value;
                RaisePropertyChanged(() => IsEmailRadioVisible);
            }
        }

        #endregion

        #region Commands
        private RelayCommand<string> _getCompanyDetailCommand;
        public RelayCommand<string> GetCompanyDetailCommand
        {
            get
            {
                // Created on first access. The command argument is the company id passed on to
                // GetCompanyDetail.
                return _getCompanyDetailCommand ?? (_getCompanyDetailCommand = new RelayCommand<string>(GetCompanyDetail));
            }
        }

        private RelayCommand _onEmailAddressChangedCommand;
        /// <summary>
        /// Email address validation rules check on added and removed
        /// </summary>
        public RelayCommand OnEmailAddressChangedCommand
        {
            get
            {
                // Created lazily, and created again on the next access after Cleanup has set the
                // field to null.
                return _onEmailAddressChangedCommand ?? (_onEmailAddressChangedCommand = new RelayCommand(OnEmailAddressChanged));
            }
        }
        #endregion
        #region Constructor
        public RFQSupplierDetailViewModel(RFQSupplierDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Wraps an existing entity and sets up the Cc list and validation. No documents or
            // contacts are loaded here.
            OnInitialised();
        }

        public RFQSupplierDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RFQSupplierDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Skips OnInitialised, so there is no Cc list, no change handler and no validation rule
        /// until another path sets them up.
        /// </summary>
        public RFQSupplierDetailViewModel()
        {
        }

        private void OnInitialised()
        {
            // The handler is attached before any address can be added, so every later add or
            // remove reaches RaiseParentCommandChanges.
            this.CCRecipientsList = new ObservableCollection<string>();
            this.CCRecipientsList.CollectionChanged += CCRecipientsList_CollectionChanged;
            this.AddValidationRules();
        }
        public RFQSupplierDetailViewModel(RFQSupplierDetail entity, INavigationContext context, List<TechnicalDocument> documents, List<CompanyContactsResponse> companyContacts, bool isStartMarkingDirty, List<PurchaseIncoTermResponse> incoList)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            if (this.DocumentsList == null)
            {
                this.DocumentsList = new TechnicalDocumentCollectionViewModel(this.NavigationContext);
            }
            if (documents != null && documents.Any())
            {
                // Each document gets its own SupportingDocumentViewModel, which shares this
                // wrapper's navigation context.
                this.DocumentsList.AddRange(documents.Select(y => new SupportingDocumentViewModel(this.NavigationContext, y, null)));
            }

            // First pass at visibility, from the supplier's own address only. SetCompanyContacts
            // can later turn it on but never off.
            this.IsEmailRadioVisible = this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.SupplierCompanyEmail);

            SetCompanyContacts(companyContacts);

            OnInitialised();

        }

        private void CCRecipientsList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (this.RaiseParentCommandChanges != null)
            {
                // Forwards list changes to the parent. It does nothing when no parent callback has
                // been set.
                this.RaiseParentCommandChanges();
            }
        }

        private void OnEmailAddressChanged()
        {
            // Validation runs before the add, so an invalid entry shows its message. The
            // mandatory-Cc rule is checked against the list as it was before this address is
            // added.
            this.Validate();
            // The add test trims the text, while the validation rule tests the text as typed.
            // Clearing the entry afterwards makes it ready for the next address.
            if (!string.IsNullOrWhiteSpace(EnterEmailAddress) && _emailRegex.IsMatch(EnterEmailAddress.Trim()))
            {
                CCRecipientsList.Add(EnterEmailAddress.Trim());
                EnterEmailAddress = null;
            }
        }

        #region Validation

        /// <summary>
        /// One rule covers the EnterEmailAddress property and has two outcomes. It applies only
        /// while email delivery is selected, and null means valid.
        /// </summary>
        private void AddValidationRules()
        {
            //Cc Email address validation
            ValidationRules.Add(
            GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => EnterEmailAddress),
            () =>
            {
                // A non-blank entry that fails the anchored pattern is reported first, before the
                // mandatory-Cc check is reached.
                if (IsEmailSelected && !string.IsNullOrWhiteSpace(EnterEmailAddress) && !_emailRegex.IsMatch(EnterEmailAddress))
                {
                    return "Entered email address is invalid.";
                }
                else if (IsEmailSelected && Entity != null && string.IsNullOrWhiteSpace(Entity.SupplierCompanyEmail) && (CCRecipientsList is null || !CCRecipientsList.Any()))
                {
                    // Reached when email is selected, the supplier has no address of its own and
                    // the Cc list is null or empty. At least one Cc address is then required.
                    return "Cc email is mandatory";
                }
                return null;
            });
        }
        #endregion

        #endregion

        #region Private Methods

        #region Company
        /// <summary>
        /// Loads the company with its paths into Company. The busy counter is raised here and
        /// always lowered in finally. A canceled request leaves Company unchanged.
        /// </summary>
        private async Task GetCompanyDetailId(string companyId)
        {
            this.AddIsBusy();
            try
            {
                // The previous token is released before a new one is created for this request.
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();
                this.Company = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyWithPaths(companyId, cancelToken);
            }
            catch (OperationCanceledException) { /*ignore because it is expected to occur http call canceled*/ }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        #endregion

        #region CompanyContacts

        /// <summary>
        /// Loads the contacts of the supplier company
        /// </summary>
        /// <param name="companyContacts">contacts to pick the supplier company's contacts from</param>
        private void SetCompanyContacts(List<CompanyContactsResponse> companyContacts)
        {
            if (companyContacts != null && companyContacts.Any())
            {
                // Stays true if the supplier already had its own address. Otherwise it turns true
                // only if a contact of the supplier company has a non-blank email. For example, a
                // blank supplier address and one matching contact with an email gives visible,
                // email selected and print off.
                this.IsEmailRadioVisible = !this.IsEmailRadioVisible ? companyContacts != null && companyContacts.Any(x => x.CmpId == this.Entity.SupplierCompanyId && !string.IsNullOrWhiteSpace(x.Email)) : true;

                // Email and print are set as opposites here. When contacts are null or empty this
                // block is skipped, and the default IsEmailSelected of true stays even if the
                // radio is hidden.
                this.IsEmailSelected = this.IsEmailRadioVisible;
                this.IsPrintSelected = !this.IsEmailRadioVisible;

                if (this.CompanyContactsList == null)
                {
                    this.CompanyContactsList = new SpecialisedObservableCollection<CompanyContactsResponseViewModel>();
                }

                foreach (CompanyContactsResponse item in companyContacts)
                {
                    // Only contacts belonging to the supplier company are kept. All others in the
                    // list passed in are ignored.
                    if (item.CmpId == this.Entity.SupplierCompanyId)
                    {
                        // The wrapper's entity is replaced with a copy that carries only CmpId and
                        // Email. Each contact starts unselected and reports selection changes
                        // through OnCompanyPropertyChange.
                        CompanyContactsResponseViewModel vm = new CompanyContactsResponseViewModel(item, this.NavigationContext)
                        {
                            ApplySelectionChanged = this.OnCompanyPropertyChange,
                            IsSelected = false,
                            Entity = new CompanyContactsResponse()
                            {
                                CmpId = item.CmpId,
                                Email = item.Email
                            }
                        };

                        this.CompanyContactsList.Add(vm);
                    }

                }
            }
        }


        /// <summary>
        /// On selection changed for contacts display how many items are select for company
        /// </summary>
        private void OnCompanyPropertyChange(object obj)
        {
            if (this.CompanyContactsList != null)
            {
                // Counts the selected contacts of the supplier company, or 0 when none is
                // selected. For example, three matching contacts with two of them selected sets
                // SelectedItemCount to 2.
                this.CompanyContactsList.SelectedItemCount = this.CompanyContactsList != null && this.CompanyContactsList.Any(x => x.CmpId == this.Entity.SupplierCompanyId && x.IsSelected) ? this.CompanyContactsList.Count(x => x.CmpId == this.Entity.SupplierCompanyId && x.IsSelected) : 0;
            }
        }
        #endregion

        #endregion
        #region Cleanup
        /// <summary>
        /// Undoes what the constructors set up: callbacks, the Cc handler, the documents, the
        /// contacts and the cached commands. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (this.UpdateAllCommandChanges != null)
            {
                this.UpdateAllCommandChanges = null;
            }

            // Cleared before the Cc list is emptied, so clearing it sends nothing back to the
            // parent.
            this.RaiseParentCommandChanges = null;

            if (this.Company != null)
            {
                this.Company = null;
            }

            if (this.CCRecipientsList != null)
            {
                // The handler is detached before Clear, so the Clear event does not reach this
                // instance.
                this.CCRecipientsList.CollectionChanged -= CCRecipientsList_CollectionChanged;
                this.CCRecipientsList.Clear();
                this.CCRecipientsList = null;
            }

            if (this.DocumentsList != null)
            {
                this.DocumentsList.Cleanup();
                this.DocumentsList = null;
            }

            if (_companyContactsList != null)
            {
                // Works on the backing field, so the contacts are cleaned up without raising a
                // PropertyChanged for CompanyContactsList.
                _companyContactsList.Cleanup();
                _companyContactsList = null;
            }

            // Dropping the cached commands makes their getters create new instances if they are
            // read after cleanup.
            _getCompanyDetailCommand = null;
            _onEmailAddressChangedCommand = null;
            base.Cleanup();
        }
        #endregion


        /// <summary>
        /// Read by the Cc validation rule. Setting it does not re-run validation, and it is not
        /// kept in step with IsPrintSelected by this setter.
        /// </summary>
        public bool IsEmailSelected
        {
            get { return _isEmailSelected; }
            set
            {
                _isEmailSelected = value;
                RaisePropertyChanged(() => IsEmailSelected);
            }
        }

        /// <summary>
        /// Independent of IsEmailSelected. Only SetCompanyContacts sets the two flags as opposites.
        /// </summary>
        public bool IsPrintSelected
        {
            get { return _isPrintSelected; }
            set
            {
                _isPrintSelected = value;
                RaisePropertyChanged(() => IsPrintSelected);
            }
        }

        /// <summary>
        /// Starts the company load and returns at once. The task is held only in a local variable
        /// and is never awaited.
        /// </summary>
        private void GetCompanyDetail(string companyId)
        {
            var task = GetCompanyDetailId(companyId);
        }
    }
}
