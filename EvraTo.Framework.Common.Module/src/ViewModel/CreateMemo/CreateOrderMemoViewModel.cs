/*
 * Drives a screen that composes and saves a memo against a purchase order. Refresh reads the
 * CreateMemoParameter, builds a fresh memo model and validation rules, then calls
 * BindRecipientList. BindRecipientList fills the recipient choices according to whether the user
 * is in the office or on the vessel and what stage the order is at, then starts OnRecipientChanged
 * to load the chosen recipient's details. GetData loads the memo categories and, for office users,
 * the order notes in parallel. SaveAsync validates, copies the recipient onto the memo, saves it
 * and broadcasts success messages before closing. Refresh must run before saving, because
 * OrderMemo and the recipient stage list are created there.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using GetMemoRecipientDetailsRequest = EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing.GetMemoRecipientDetailsRequest;

namespace EvraTo.Framework.Common.Module.ViewModel.CreateMemo
{
    public partial class CreateOrderMemoViewModel : BaseNavigationViewModel
    {
        private Action _parentAction;
        private CreateMemoParameter _memoDetail;
        private string _repliedToMemoId;
        /// <summary>
        /// Order stages at which the extra recipients (Forwarder, None or PortAgent, and System)
        /// are offered. It is filled in Refresh, and BindRecipientList calls Contains on it, so
        /// Refresh must set it before BindRecipientList runs.
        /// </summary>
        private List<PurchaseOrderStage> _validOrderStagesForRecipient;
        /// <summary>
        /// Selects the office or vessel variant of the recipient list, the note type list and the
        /// order notes load. It is set from the parameter in Refresh and stays false on a fresh
        /// instance without one.
        /// </summary>
        private bool _isFromOffice;

        bool isEmailValidating;
        private string _reportRequestId;
        private OrderMemoDetailViewModel _orderMemo;
        private bool _isReplied;
        private string _supplierId;
        private SupplierOrderDetailViewModel _companyDetail;
        private bool _isNoneCommunicate;
        private List<RecipientType> _recipientList;
        private RecipientType? _selectedRecipient;
        private bool _isSupplierSelected;
        private MemoRecipientDetailViewModel _selectedRecipientDetails;
        private bool _isEmailCommunicate;
        private bool _isEmailAvailable;
        private string _communicationType;
        private string _enterEmailAddress;
        private ObservableCollection<string> _cCRecepientsList;
        private bool _includeOrderNotes;
        private bool _isPrintCommunicate;
        private OrderNoteTypeDetailsViewModel _selectedOrderNoteType;
        private SpecialisedObservableCollection<OrderNoteTypeDetailsViewModel> _orderNoteTypeList;
        private string _orderNotes;
        private RelayCommand<string> _communicationTypeChangedCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _onEmailAddressChangedCommand;
        /// <summary>
        /// The pattern comes from the key value of RegexType.EmailRegex and is matched
        /// case-insensitively. The same instance serves both the email validation rule and the
        /// check that moves an address into the CC list.
        /// </summary>
        Regex _emailRegex = new Regex(EnumsHelper.GetKeyValue<RegexType>(RegexType.EmailRegex), RegexOptions.IgnoreCase);
        /// <summary>
        /// Starts true, so the communication section shows until Refresh sets it from _isFromOffice
        /// or the designer branch hides it.
        /// </summary>
        private bool _isCommunicationVisible = true;

        #region Public Constructor

        public CreateOrderMemoViewModel()
            : base("Create Memo", "Create Memo", new ResourceIcon("PurchasingGeometry"))
        {
            // Created here rather than in Refresh, so the CC rule and OnEmailAddressChanged have a
            // list from construction until Cleanup.
            CCRecipientsList = new ObservableCollection<string>();

            //NOTE : Created For Designer To Work
            if (IsInDesignMode)
            {
                // Sample data for the designer only; at run time these collections and the memo
                // come from Refresh and GetData.
                OrderNoteTypeList = new SpecialisedObservableCollection<OrderNoteTypeDetailsViewModel>();
                OrderNoteTypeList.Add(new OrderNoteTypeDetailsViewModel(new OrderNoteTypeDetails { OntId = EvraTo.DataServices.Shared.Enumerations.Purchasing.OrderMemoType.DeliveryInformation.GetKeyValue(), OntName = "Delivery Information" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()));
                SelectedOrderNoteType = OrderNoteTypeList.FirstOrDefault();

                RecipientList = new List<RecipientType>();
                RecipientList.Add(RecipientType.Master);
                RecipientList.Add(RecipientType.Office);
                SelectedRecipient = RecipientList.FirstOrDefault();

                IsCommunicationVisible = false;
                OrderMemo = new OrderMemoDetailViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                OrderMemo.Title = "Requisition Authorized";
                OrderMemo.Category = EvraTo.DataServices.Shared.Enumerations.Purchasing.OrderMemoType.DeliveryInformation;
                OrderMemo.MemoDate = DateTime.MinValue;
                OrderMemo.From = "Vessel";
                OrderMemo.To = "Office";
                OrderMemo.Message = "Requisition Authorized by Jane Doe";
            }
        }

        #endregion Public Constructor

        #region Public Property

        public RelayCommand<string> CommunicationTypeChangedCommand
        {
            get
            {
                // Each command is created on first access and cached. Cleanup clears these fields,
                // so a later access builds a new command.
                return _communicationTypeChangedCommand ?? (_communicationTypeChangedCommand = new RelayCommand<string>(CommunicationTypeChanged));
            }
        }

        public RelayCommand SaveCommand
        {
            get
            {
                // CanSave gates the button; RaiseCommandChanges re-queries it whenever the memo or
                // the recipient selection changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public RelayCommand OnEmailAddressChangedCommand
        {
            get
            {
                return _onEmailAddressChangedCommand ?? (_onEmailAddressChangedCommand = new RelayCommand(OnEmailAddressChanged));
            }
        }

        #endregion Public Property

        #region Private Methods

        /// <summary>
        /// Builds the recipient choices in a fixed display order by inserting at set indexes, then
        /// selects the requested type if the list holds it. It starts the detail lookup without
        /// waiting and updates the dependent flags.
        /// </summary>
        private void BindRecipientList(PurchaseOrderStage orderStage, RecipientType? recipientType)
        {
            #region Office Is Logged In

            if (_isFromOffice)
            {
                if (RecipientList == null)
                {
                    // Created only when no list exists; an existing list is extended by the
                    // inserts below as it stands.
                    RecipientList = new List<RecipientType>
                    {
                        RecipientType.Broker,RecipientType.Master,RecipientType.RVShip,RecipientType.Office,RecipientType.Ship
                    };
                }

                #region Recipient Type Supplier

                if (recipientType == RecipientType.Supplier)
                {
                    // Supplier is added only for office users and lands fourth: Broker, Master,
                    // RVShip, Supplier, Office, Ship.
                    RecipientList.Insert(3, recipientType.Value);
                }

                #endregion Recipient Type Supplier

                #region Check If Current Purchase Order Stage Allowed To Recipient

                //Inserting At Index To Get Proper Alternating Sequence In ComboBox.
                if (_validOrderStagesForRecipient.Contains(orderStage))
                {
                    // Traced without a supplier, Forwarder at 0 gives six items. At Delivered,
                    // PortAgent at 1 gives Forwarder, PortAgent, Broker, Master, RVShip, Office,
                    // Ship. At any other valid stage, None at 3 gives Forwarder, Broker, Master,
                    // None, RVShip, Office, Ship.
                    RecipientList.Insert(0, RecipientType.Forwarder);

                    if (orderStage == PurchaseOrderStage.Delivered)
                    {
                        RecipientList.Insert(1, RecipientType.PortAgent);
                    }
                    else
                    {
                        RecipientList.Insert(3, RecipientType.None);
                    }

                    // The two earlier inserts leave at least seven items, so index 7 is always
                    // within range. Without a supplier, System is appended at the end; with one,
                    // there are eight items and System goes just before Ship.
                    RecipientList.Insert(7, RecipientType.System);
                }

                #endregion Check If Current Purchase Order Stage Allowed To Recipient
            }

            #endregion Office Is Logged In

            #region Vessel Is Logged In

            else
            {
                // The vessel list never holds Supplier, Broker or Ship, so a Supplier recipient
                // type from the parameter is not found below and the selection is cleared.
                if (RecipientList == null)
                {
                    RecipientList = new List<RecipientType>
                    {
                        RecipientType.Master,RecipientType.RVShip,RecipientType.Office
                    };
                }

                #region Check If Current Purchase Order Stage Allowed To Recipient

                //Inserting At Index To Get Proper Alternating Sequence In ComboBox.
                if (_validOrderStagesForRecipient.Contains(orderStage))
                {
                    // Traced: Master, RVShip, Office becomes Forwarder, Master, RVShip, Office,
                    // then Forwarder, Master, None, RVShip, Office, and finally System is
                    // appended.
                    RecipientList.Insert(0, RecipientType.Forwarder);
                    RecipientList.Insert(2, RecipientType.None);
                    RecipientList.Add(RecipientType.System);
                }

                #endregion Check If Current Purchase Order Stage Allowed To Recipient
            }

            #endregion Vessel Is Logged In

            #region Select Recipient

            // The requested type is kept only when the built list contains it. Otherwise no
            // recipient is selected and the Recipient rule reports it as blank.
            if (recipientType.HasValue &&
                RecipientList.Any(x => x == recipientType.Value))
            {
                _selectedRecipient = recipientType;
            }
            else
            {
                _selectedRecipient = default(RecipientType?);
            }
            // Raised explicitly because the backing field, not the property, was written above.
            RaisePropertyChanged(() => SelectedRecipient);
            // Task.WhenAll on a single task is not awaited here, so the detail lookup continues in
            // the background. Only its part before the first await has run when
            // OnMemoPropertyChanged executes next.
            Task.WhenAll(OnRecipientChanged());

            #endregion Select Recipient

            // Updates IsSupplierSelected and the save command from the selection just made.
            OnMemoPropertyChanged();
        }

        /// <summary>
        /// Loads the note types and the order notes in parallel under one busy marker and one
        /// cancellation token. A cancellation from either call is swallowed, and RemoveIsBusy runs
        /// on every exit, which keeps the busy count balanced.
        /// </summary>
        private async Task GetData(string accountingCompanyId, string orderNumber)
        {
            AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(GetMemoNoteTypeList(cancelToken),
                                   GetOrderNotes(accountingCompanyId, orderNumber, cancelToken));
            }
            catch (OperationCanceledException)
            {
                //Operation Cancelled, Just return
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Only office users get order notes; on the vessel this completes at once and OrderNotes
        /// is left as it is.
        /// </summary>
        private async Task GetOrderNotes(string accountingCompanyId, string orderNumber, CancellationToken cancelToken)
        {
            // If From Office Get Order Notes
            if (_isFromOffice)
            {
                OrderNotes = await VMService.DataService.PurchasingDataserviceAPI
                                .GetPurchaseOrderNotes(new GetPurchaseOrderNotesRequest { AccountingCompanyId = accountingCompanyId, OrderNumber = orderNumber }, cancelToken);
            }
        }

        /// <summary>
        /// At most one of the two flags ends up true. Any value other than Email or None leaves
        /// both false, while CommunicationType still records it.
        /// </summary>
        void CommunicationTypeChanged(string communicationType)
        {
            CommunicationType = communicationType;
            IsEmailCommunicate = IsNoneCommunicate = false;

            if (communicationType == Data.Enumerations.CommunicationType.Email.ToString())
            {
                IsEmailCommunicate = true;
            }
            else if (communicationType == Data.Enumerations.CommunicationType.None.ToString())
            {
                IsNoneCommunicate = true;
            }
        }

        /// <summary>
        /// True when the screen itself or the memo has unsaved edits.
        /// </summary>
        bool CanSave()
        {
            return IsDirty ||
                   (OrderMemo != null && OrderMemo.IsDirty);
        }

        private async Task SaveAsync()
        {
            // The single & runs both validations even when the memo fails, so errors appear on the
            // memo fields and on the screen's own rules together.
            if (OrderMemo.Validate() & Validate())
            {
                // Without loaded recipient details, the memo keeps whatever MemoToUserId,
                // CompanyId and To it already had.
                if (SelectedRecipientDetails != null)
                {
                    OrderMemo.MemoToUserId = SelectedRecipientDetails.UserIdentifier;
                    OrderMemo.CompanyId = SelectedRecipientDetails.CompanyIdentifier;
                    if (!string.IsNullOrWhiteSpace(SelectedRecipientDetails.FirstName) ||
                        !string.IsNullOrWhiteSpace(SelectedRecipientDetails.LastName))
                    {
                        // Example: FirstName "Alpha" with a blank LastName gives "Alpha " and Trim
                        // turns it into "Alpha". When both names are blank this block is skipped
                        // and To is left unchanged.
                        OrderMemo.To = ((!string.IsNullOrWhiteSpace(SelectedRecipientDetails.FirstName) ? SelectedRecipientDetails.FirstName : "") +
                                           " " +
                                           (!string.IsNullOrWhiteSpace(SelectedRecipientDetails.LastName) ? SelectedRecipientDetails.LastName : "")).Trim();
                    }
                }
                // The current token is released and replaced, so the save runs on a token of its
                // own.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                UpdateResponse<OrderMemoDetail> response = null;
                AddIsBusy();
                try
                {
                    // The response is only checked for null and the screen closes on success, so
                    // no refetched entity is requested.
                    var request = new SaveOrderMemoDetailRequest { Item = OrderMemo.Entity, RefetchAfterSave = false };
                    response = await VMService.DataService.PurchasingDataserviceAPI.SaveOrderMemoDetail(request, token);
                }
                catch (OperationCanceledException)
                {
                    //Operation Cancel
                }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled save leaves response null, so no message is sent and the screen
                // stays open.
                if (response != null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Memo saved successfully.");
                    // Broadcast on the default messenger under two tokens, for whatever listeners
                    // are registered for them.
                    Messenger.Default.Send<bool>(true, "SaveMemoSuccessToken");
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<bool>(true, "RefreshRequisitionLogToken");
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Runs the rules with isEmailValidating set, then moves a valid address, trimmed, into the
        /// CC list and clears the entry box. An empty or invalid entry stays in the box with its
        /// error. The same address can be added more than once.
        /// </summary>
        void OnEmailAddressChanged()
        {
            isEmailValidating = true;
            Validate();
            isEmailValidating = false;
            if (!string.IsNullOrWhiteSpace(EnterEmailAddress) && _emailRegex.IsMatch(EnterEmailAddress.Trim()))
            {
                CCRecipientsList.Add(EnterEmailAddress.Trim());
                EnterEmailAddress = null;
            }
        }

        /// <summary>
        /// Resets dirty tracking on the memo, the note type list and each of its items, the
        /// recipient details and the screen itself. With both the screen and the memo clean,
        /// CanSave returns false until something changes again.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (OrderMemo != null)
            {
                OrderMemo.ClearIsDirty();
            }
            if (OrderNoteTypeList != null)
            {
                OrderNoteTypeList.ClearIsDirty();
                if (OrderNoteTypeList.Any())
                {
                    foreach (var item in OrderNoteTypeList)
                    {
                        item.ClearIsDirty();
                    }
                }
            }
            if (SelectedRecipientDetails != null)
            {
                SelectedRecipientDetails.ClearIsDirty();
            }
            ClearIsDirty();
        }

        private void AddValidationRules()
        {
            // Cleared first because Refresh calls this on every refresh; without the clear, the
            // rules would be added again under the same property names.
            ValidationRules.Clear();

            ValidationRules.Add(ObservableObject.GetPropertyName(() => EnterEmailAddress), () =>
            {
                // Format is checked first. The mandatory check applies only to email communication
                // when the recipient has no email address and the CC list is empty; for example,
                // email chosen, a recipient without email and no CC entries gives "Recipient is
                // mandatory."
                if (!string.IsNullOrWhiteSpace(EnterEmailAddress) && !_emailRegex.IsMatch(EnterEmailAddress))
                {
                    return "Entered email address is invalid.";
                }
                else if (IsEmailCommunicate && !IsEmailAvailable && (CCRecipientsList == null || !CCRecipientsList.Any()))
                {
                    return "Recipient is mandatory.";
                }
                return null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedOrderNoteType), () =>
            {
                return SelectedOrderNoteType == null ? "Category cannot be blank." : null;
            });
            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedRecipient), () =>
            {
                return !SelectedRecipient.HasValue ? "Recipient cannot be blank." : null;
            });
        }

        /// <summary>
        /// A reply gets every returned type with the first one preselected. A new office memo gets
        /// every type with nothing preselected. A new vessel memo keeps only the types whose OntId
        /// matches an OrderNoteType key.
        /// </summary>
        private async Task GetMemoNoteTypeList(CancellationToken cancelToken)
        {
            var result = await VMService.DataService.PurchasingDataserviceAPI.GetMemoNoteTypeList(IsReplied, cancelToken);
            if (OrderNoteTypeList == null)
            {
                // Created lazily. Results are appended rather than replacing the list, so entries
                // already present stay.
                OrderNoteTypeList = new SpecialisedObservableCollection<OrderNoteTypeDetailsViewModel>();
            }
            if (IsReplied)
            {
                OrderNoteTypeList.AddRange(result.Select(x => new OrderNoteTypeDetailsViewModel(x, NavigationContext)).ToList());
                SelectedOrderNoteType = OrderNoteTypeList.FirstOrDefault();
            }
            else
            {
                //Note : Office Memo Note Type Requirement Is Different. So Filtering List At Viewmodel Level
                if (_isFromOffice)
                {
                    OrderNoteTypeList.AddRange(result.Select(x => new OrderNoteTypeDetailsViewModel(x, NavigationContext)).ToList());
                }
                else
                {
                    // The outer loop over the enum values sets the order, so matches appear in
                    // enum order rather than server order. Server items whose OntId matches no
                    // enum key are left out.
                    var noteTypes = EnumsHelper.GetValues<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.OrderNoteType>();
                    foreach (var noteType in noteTypes)
                    {
                        foreach (var item in result)
                        {
                            if (noteType.GetKeyValue() == item.OntId)
                            {
                                OrderNoteTypeList.Add(new OrderNoteTypeDetailsViewModel(item, NavigationContext));
                            }
                        }
                    }
                }
            }
        }

        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// Without a CreateMemoParameter, the memo starts empty, the stage defaults to
        /// CreatedOnVessel and no recipient is preselected. On a fresh instance the user is then
        /// treated as being on the vessel.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            PurchaseOrderStage orderStage = PurchaseOrderStage.CreatedOnVessel;
            RecipientType? recipientType = default(RecipientType?);
            _memoDetail = parameter as CreateMemoParameter;

            var orderMemoDetail = new OrderMemoDetail();
            if (_memoDetail != null)
            {
                orderMemoDetail.CoyId = _memoDetail.AccountingCompanyId;
                orderMemoDetail.OrderNumber = _memoDetail.OrderNumber;
                _isReplied = _memoDetail.IsReplied;
                recipientType = _memoDetail.RecipientType;
                orderStage = _memoDetail.OrderStage;
                _repliedToMemoId = _memoDetail.RepliedToMemoId;
                orderMemoDetail.RepliedToMemoId = _memoDetail.RepliedToMemoId;
                _parentAction = _memoDetail.ParentAction;
                SupplierId = _memoDetail.SupplierId;
                _isFromOffice = _memoDetail.IsFromOffice;
                // Raised by hand because the field, not the IsReplied property, was set above.
                RaisePropertyChanged(() => IsReplied);
                // The communication section follows _isFromOffice, so it shows only for office
                // users.
                IsCommunicationVisible = _isFromOffice;
            }

            // A new memo model replaces any previous one on every refresh.
            OrderMemo = new OrderMemoDetailViewModel(orderMemoDetail, NavigationContext);
            AddValidationRules();
            // Keeps the save command's enabled state in step with every edit of the memo.
            OrderMemo.PropertyChanged += OrderMemo_PropertyChanged;
            CompanyDetail = new SupplierOrderDetailViewModel(NavigationContext);

            // Communication starts as None. OnRecipientChanged switches it to email when the
            // recipient prefers email and has an address.
            _isNoneCommunicate = true;
            RaisePropertyChanged(() => IsNoneCommunicate);

            _validOrderStagesForRecipient = new List<PurchaseOrderStage>
            {
                PurchaseOrderStage.AuthorizedAboardVessel,
                PurchaseOrderStage.Ordered,
                PurchaseOrderStage.Delivered
            };

            BindRecipientList(orderStage, recipientType);

            // GetData is started without awaiting so Refresh returns at once; the note types and
            // order notes fill in when their calls complete.
            Task.WhenAll(GetData(OrderMemo.CoyId, OrderMemo.OrderNumber));

            base.Refresh(parameter);
        }

        /// <summary>
        /// Loads the details for the selected recipient and derives the communication mode from
        /// them; it does nothing when no recipient is selected. AddIsBusy is paired with exactly
        /// one RemoveIsBusy, in whichever branch runs.
        /// </summary>
        async Task OnRecipientChanged()
        {
            if (SelectedRecipient.HasValue)
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                MemoRecipientDetail result = null;

                AddIsBusy();

                if (SelectedRecipient.Value == RecipientType.Supplier)
                {
                    // Suppliers are looked up by the SupplierId from the parameter rather than by
                    // order.
                    var request = new CompanyInfoDetail { CmpId = SupplierId };
                    CompanyInfoDetail data = null;
                    try
                    {
                        data = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        //Operation Cancelled, Just return
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // When the supplier lookup is cancelled or returns nothing,
                    // SelectedRecipientDetails is cleared.
                    if (data != null)
                    {
                        // Example: CmpName "Alpha" with CntId "X1" gives the display name "Alpha
                        // (X1)". The preferred mode is Email only when the supplier has an email
                        // address.
                        var supplierDetail = new MemoRecipientDetail
                        {
                            FirstName = data.CmpName + " (" + data.CntId + ")",
                            Identifier = data.CmpId,
                            CompanyIdentifier = data.CmpId,
                            Address = data.CmpAddr,
                            Email = data.CmpEmail,
                            Fax = data.CmpFax,
                            PreferredModeOfCommunication = string.IsNullOrWhiteSpace(data.CmpEmail) ? null : EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CommunicationType.Email.ToString()
                        };
                        if (supplierDetail != null)
                        {
                            SelectedRecipientDetails = new MemoRecipientDetailViewModel(supplierDetail, NavigationContext);
                        }
                        else
                        {
                            SelectedRecipientDetails = null;
                        }
                    }
                    else
                    {
                        SelectedRecipientDetails = null;
                    }
                }
                else
                {
                    try
                    {
                        // Other recipients are looked up by type within the memo's company and
                        // order number.
                        result = await VMService.DataService.PurchasingDataserviceAPI.GetMemoRecipientDetails(new GetMemoRecipientDetailsRequest
                        {
                            RecipientType = SelectedRecipient.Value,
                            AccountingCompanyId = OrderMemo.CoyId,
                            OrderNumber = OrderMemo.OrderNumber,
                        }, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        //Operation Cancelled, Just return
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    if (result != null)
                    {
                        SelectedRecipientDetails = new MemoRecipientDetailViewModel(result, NavigationContext);
                    }
                    else
                    {
                        SelectedRecipientDetails = null;
                    }
                }

                if (SelectedRecipientDetails != null)
                {
                    // Email is chosen only when the recipient both prefers it and has an address;
                    // otherwise the mode is None. The fields are written directly and raised
                    // together below.
                    if (SelectedRecipientDetails.PreferredModeOfCommunication == Data.Enumerations.CommunicationType.Email.ToString() && !string.IsNullOrWhiteSpace(SelectedRecipientDetails.Email))
                    {
                        _isEmailCommunicate = true;
                        _isNoneCommunicate = false;
                    }
                    else
                    {
                        _isEmailCommunicate = false;
                        _isNoneCommunicate = true;
                    }
                }
                else
                {
                    // A cancelled lookup and an empty result both end here, so the alert also
                    // appears after a cancellation.
                    _isEmailCommunicate = false;
                    _isNoneCommunicate = true;
                    VMService.DialogService.Alert("Recipient details not found.");
                }
                RaisePropertyChanged(() => IsEmailCommunicate);
                RaisePropertyChanged(() => IsNoneCommunicate);
                // Feeds the email rule: when the recipient has no address, email communication
                // needs at least one CC entry.
                IsEmailAvailable = (SelectedRecipientDetails != null && !string.IsNullOrWhiteSpace(SelectedRecipientDetails.Email));
            }
        }

        /// <summary>
        /// IsSupplierSelected is true for Supplier, PortAgent, System, Forwarder and None. It is
        /// false when nothing is selected, because a null compares unequal to each of them.
        /// </summary>
        private void OnMemoPropertyChanged()
        {
            RaiseCommandChanges();

            IsSupplierSelected = SelectedRecipient == RecipientType.Supplier ||
                                 SelectedRecipient == RecipientType.PortAgent ||
                                 SelectedRecipient == RecipientType.System ||
                                 SelectedRecipient == RecipientType.Forwarder ||
                                 SelectedRecipient == RecipientType.None;
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Any edit of the memo re-evaluates the save command.
        /// </summary>
        private void OrderMemo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        public override void RaiseCommandChanges()
        {
            // The command exists only after SaveCommand has been read, so before then there is
            // nothing to re-query.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Cleans each child view model before dropping it and empties the lists. The cached
        /// commands are cleared so a later access rebuilds them, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (OrderMemo != null)
            {
                OrderMemo.Cleanup();
                OrderMemo = null;
            }
            if (_parentAction != null)
            {
                _parentAction = null;
            }
            if (_memoDetail != null)
            {
                _memoDetail.Cleanup();
                _memoDetail = null;
            }
            if (_validOrderStagesForRecipient != null)
            {
                _validOrderStagesForRecipient.Clear();
                _validOrderStagesForRecipient = null;
            }
            if (CompanyDetail != null)
            {
                CompanyDetail.Cleanup();
                CompanyDetail = null;
            }
            if (RecipientList != null)
            {
                RecipientList.Clear();
                RecipientList = null;
            }
            if (SelectedRecipientDetails != null)
            {
                SelectedRecipientDetails.Cleanup();
                SelectedRecipientDetails = null;
            }
            if (CCRecipientsList != null)
            {
                CCRecipientsList.Clear();
                CCRecipientsList = null;
            }
            if (SelectedOrderNoteType != null)
            {
                SelectedOrderNoteType.Cleanup();
                SelectedOrderNoteType = null;
            }
            if (OrderNoteTypeList != null)
            {
                OrderNoteTypeList.Cleanup();
                OrderNoteTypeList = null;
            }
            _communicationTypeChangedCommand = null;
            _saveCommand = null;
            _onEmailAddressChangedCommand = null;
            base.Cleanup();
        }

        #endregion Public Methods

        public OrderMemoDetailViewModel OrderMemo
        {
            get { return _orderMemo; }
            set
            {
                // Like every property here, the setter raises PropertyChanged even when the value
                // is unchanged.
                _orderMemo = value;
                RaisePropertyChanged(() => OrderMemo);
            }
        }

        public bool IsReplied
        {
            get { return _isReplied; }
            set
            {
                _isReplied = value;
                RaisePropertyChanged(() => IsReplied);
            }
        }

        public string SupplierId
        {
            get { return _supplierId; }
            set
            {
                _supplierId = value;
                RaisePropertyChanged(() => SupplierId);
            }
        }

        public SupplierOrderDetailViewModel CompanyDetail
        {
            get { return _companyDetail; }
            set
            {
                _companyDetail = value;
                RaisePropertyChanged(() => CompanyDetail);
            }
        }

        public bool IsNoneCommunicate
        {
            get { return _isNoneCommunicate; }
            set
            {
                _isNoneCommunicate = value;
                RaisePropertyChanged(() => IsNoneCommunicate);
            }
        }

        public List<RecipientType> RecipientList
        {
            get { return _recipientList; }
            set
            {
                _recipientList = value;
                RaisePropertyChanged(() => RecipientList);
            }
        }

        public RecipientType? SelectedRecipient
        {
            get { return _selectedRecipient; }
            set
            {
                _selectedRecipient = value;
                RaisePropertyChanged(() => SelectedRecipient);
            }
        }

        public bool IsSupplierSelected
        {
            get { return _isSupplierSelected; }
            set
            {
                _isSupplierSelected = value;
                RaisePropertyChanged(() => IsSupplierSelected);
            }
        }

        public MemoRecipientDetailViewModel SelectedRecipientDetails
        {
            get { return _selectedRecipientDetails; }
            set
            {
                _selectedRecipientDetails = value;
                RaisePropertyChanged(() => SelectedRecipientDetails);
            }
        }

        public bool IsEmailCommunicate
        {
            get { return _isEmailCommunicate; }
            set
            {
                _isEmailCommunicate = value;
                RaisePropertyChanged(() => IsEmailCommunicate);
            }
        }

        public bool IsEmailAvailable
        {
            get { return _isEmailAvailable; }
            set
            {
                _isEmailAvailable = value;
                RaisePropertyChanged(() => IsEmailAvailable);
            }
        }

        public string CommunicationType
        {
            get { return _communicationType; }
            set
            {
                _communicationType = value;
                RaisePropertyChanged(() => CommunicationType);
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

        public SpecialisedObservableCollection<OrderNoteTypeDetailsViewModel> OrderNoteTypeList
        {
            get { return _orderNoteTypeList; }
            set
            {
                _orderNoteTypeList = value;
                RaisePropertyChanged(() => OrderNoteTypeList);
            }
        }

        public string OrderNotes
        {
            get { return _orderNotes; }
            set
            {
                _orderNotes = value;
                RaisePropertyChanged(() => OrderNotes);
            }
        }

        public bool IsCommunicationVisible
        {
            get { return _isCommunicationVisible; }
            set
            {
                _isCommunicationVisible = value;
                RaisePropertyChanged(() => IsCommunicationVisible);
            }
        }

        public OrderNoteTypeDetailsViewModel SelectedOrderNoteType
        {
            get { return _selectedOrderNoteType; }
            set
            {
                _selectedOrderNoteType = value;
                RaisePropertyChanged(() => SelectedOrderNoteType);
            }
        }

        private void Save()
        {
            // The task is not awaited; SaveAsync reports its outcome itself through the dialog
            // service and the messenger.
            var task = SaveAsync();
        }

        public ObservableCollection<string> CCRecipientsList
        {
            get { return _cCRecepientsList; }
            set
            {
                _cCRecepientsList = value;
                RaisePropertyChanged(() => CCRecipientsList);
            }
        }
    }
}
