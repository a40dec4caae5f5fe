/*
 * Drives a screen that composes a memo on a purchase order, saves it through the purchasing data
 * service and can email it. Refresh reads a CreateMemoParameter, builds the memo model and starts
 * GetData. GetData loads note categories, existing order notes and a marketplace flag in parallel,
 * then BindRecipientList assembles the recipient choices from the order stage. OnRecipientChanged
 * fetches the chosen recipient's contact details and records whether it has an email. Save makes
 * category and recipient mandatory, validates, fills the memo entity and email parameters, saves,
 * broadcasts the change and closes. Dirty flags gate the save command.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CreateMemo
{
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Constants;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Model.Purchasing;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
    using EvraTo.Framework.Common.ModuleNavigation.Common;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// The view model class used for managing the Create Memo screen.
    /// </summary>
    public partial class CreateMemoViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Action used for calling the parent view model references.
        /// </summary>
        private Action _parentAction;

        /// <summary>
        /// Identify Email Regex.
        /// </summary>
        private Regex _emailRegex = new Regex(@"\A[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\Z", RegexOptions.IgnoreCase);

        /// <summary>
        /// Holds the order input tag for while creating new memo it from supplier mail.
        /// </summary>
        private CreateMemoParameter _memoDetail;

        /// <summary>
        /// Boolean value to hold the MarketPlace order.
        /// </summary>
        private bool _isOrderFromBelvito;

        /// <summary>
        /// Boolean value to hold the IsReplied while creating new memo.
        /// </summary>
        private bool _isReplied;

        /// <summary>
        /// Hold the supplier user id for reply memo creation.
        /// </summary>
        private string _supplierId;

        /// <summary>
        /// Holds the Id of replied memo.
        /// </summary>
        private string _repliedToMemoId;

        /// <summary>
        /// Holds the order stages for enabling recipient.
        /// </summary>
        private List<PurchaseOrderStage> _validOrderStagesForRecipient;

        /// <summary>
        /// Holds the recipient list.
        /// </summary>
        private List<RecipientType> _recipientList;

        /// <summary>
        /// Holds the value against which recipient should get preselected.
        /// </summary>
        private RecipientType? _selectedRecipient;

        /// <summary>
        /// Holds order note type list.
        /// </summary>
        private SpecialisedObservableCollection<OrderNoteTypeDetailsViewModel> _orderNoteTypeList;

        /// <summary>
        /// Holds selected order note type.
        /// </summary>
        private OrderNoteTypeDetailsViewModel _selectedOrderNoteType;

        /// <summary>
        /// Holds all the selected recipient details.
        /// </summary>
        private MemoRecipientDetailViewModel _selectedRecipientDetails;

        /// <summary>
        /// Boolean property to hold value of include order notes.
        /// </summary>
        private bool _includeOrderNotes;

        /// <summary>
        /// Holds the CC recepients list.
        /// </summary>
        private ObservableCollection<string> _cCRecepientsList;

        /// <summary>
        /// Holds the recepient email address.
        /// </summary>
        private string _enterEmailAddress;

        /// <summary>
        /// Holds order notes.
        /// </summary>
        private string _orderNotes;

        /// <summary>
        /// Boolean value to check if selected recipient has an email available or not.
        /// </summary>
        private bool _isEmailAvailable;

        /// <summary>
        /// holds the selected supplier details.
        /// </summary>
        private SupplierOrderDetailViewModel _companyDetail;

        /// <summary>
        /// Boolean value to determine whether the memo recipient is supplier or not.
        /// </summary>
        private bool _isSupplierSelected;

        /// <summary>
        /// Holds the order number detail.
        /// </summary>
        private OrderNoteDetailsViewModel _orderNoteDetail;

        /// <summary>
        /// Holds isSaveCommandClick.
        /// </summary>
        private bool _isSaveCommandClick;

        /// <summary>
        /// Boolean value to determine whether the memo request is to create return of goods.
        /// </summary>
        private bool _isReturnOfGoods;

        /// <summary>
        /// Boolean value to determine whether to the order note type control is disabled or not.
        /// </summary>
        private bool _isDisabledOrderNoteType;

        #endregion

        #region Commands

        /// <summary>
        /// Gets the Command to execute Save.
        /// </summary>
        /// <value>Command to execute Save.</value>
        private RelayCommand _saveCommand;

        /// <summary>
        /// Gets the SaveCommand.
        /// </summary>
        /// <value>The SaveCommand.</value>
        public RelayCommand SaveCommand
        {
            // The command is created on first access and kept in the field. RelayCommand asks
            // CanSave whenever the view re-queries it, and RaiseCommandChanges forces that
            // re-query after edits. Cleanup nulls the field, so a later access builds a fresh
            // command.
            get
            {
                return _saveCommand
                    ?? (_saveCommand =
                    new RelayCommand(
                        Save,
                        CanSave));
            }
        }

        /// <summary>
        /// Get OnEmailAddressChangedCommand.
        /// </summary>
        /// <value><see cref="RelayCommand"/>Value of the command.</value>
        private RelayCommand _onEmailAddressChangedCommand;

        /// <summary>
        /// Gets the OnEmailAddressChangedCommand.
        /// </summary>
        /// <value>The OnEmailAddressChangedCommand.</value>
        public RelayCommand OnEmailAddressChangedCommand
        {
            // Created lazily like SaveCommand, but it has no can-execute check, so it always runs
            // OnEmailAddressChanged.
            get
            {
                return _onEmailAddressChangedCommand
                    ?? (_onEmailAddressChangedCommand =
                    new RelayCommand(OnEmailAddressChanged));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateMemoViewModel"/> class.
        /// </summary>
        public CreateMemoViewModel()
            : base("Create Memo", "Create Memo", new ResourceIcon("PurchasingGeometry"))
        {
            // Both collections are created before the design-mode check, so at run time they exist
            // when Refresh, OnEmailAddressChanged or SaveAsync use them.
            OrderNoteTypeList = new SpecialisedObservableCollection<OrderNoteTypeDetailsViewModel>();
            CCRecipientsList = new ObservableCollection<string>();

            // At run time the constructor stops here. Everything below only fills sample data for
            // the designer; the real data arrives through Refresh.
            if (!IsInDesignMode)
            {
                return;
            }

            OrderNoteDetail = new OrderNoteDetailsViewModel(NavigationContext)
            {
                CoyId = "1202",
                OrdOrderNo = "90003",
            };

            // The design-time recipients are a subset of the list that BindRecipientList builds at
            // run time.
            RecipientList = new List<RecipientType>()
            {
                RecipientType.DP,
                RecipientType.DCO,
                RecipientType.CAP,
                RecipientType.DC,
                RecipientType.CPO,
            };

            SelectedRecipient = RecipientList.FirstOrDefault();

            OrderNoteDetail.OntId = EnumsHelper.GetKeyValue(OrderMemoType.Memo);
            OrderNoteDetail.MorTitle = "Create Memo";
            OrderNoteDetail.MorMessage = "Design time data for Create Memo";

            OrderNotes = "Test order notes.";

            OrderNoteTypeList = new SpecialisedObservableCollection<OrderNoteTypeDetailsViewModel>()
            {
                new OrderNoteTypeDetailsViewModel() { OntId = EnumsHelper.GetKeyValue(OrderMemoType.Memo), OntName = "Order Note Type 1", OntReplyRequested = 1 },
            };

            SelectedOrderNoteType = OrderNoteTypeList.FirstOrDefault();

            EnterEmailAddress = "team@company.example";
            // Shows one CC entry in the designer, as OnEmailAddressChanged would after a valid
            // entry.
            CCRecipientsList.Add(EnterEmailAddress);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add validation rules on properties.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => EnterEmailAddress), () =>
            {
                if (!string.IsNullOrWhiteSpace(EnterEmailAddress) && !_emailRegex.IsMatch(EnterEmailAddress))
                {
                    return "Entered email address is invalid.";
                }

                return null;
            });

            // Category and recipient become mandatory only after Save has set _isSaveCommandClick,
            // so no errors show while the form is being filled in. Nothing in this class resets
            // the flag, so later edits keep these rules active.
            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedOrderNoteType), () =>
            {
                return SelectedOrderNoteType == null && _isSaveCommandClick ? "Category is mandatory." : null;
            });

            ValidationRules.Add(ObservableObject.GetPropertyName(() => SelectedRecipient), () =>
            {
                return !SelectedRecipient.HasValue && _isSaveCommandClick ? "Recipient is mandatory." : null;
            });
        }

        /// <summary>
        /// When enter email address changed.
        /// </summary>
        private void OnEmailAddressChanged()
        {
            // Validation runs first, so an invalid entry shows the rule's message and stays in the
            // box for correction.
            Validate();

            // A valid address is trimmed, appended to the CC list, and the box is cleared for the
            // next entry. No duplicate check is made, so an address already in the list is
            // appended again.
            if (!string.IsNullOrWhiteSpace(EnterEmailAddress) && _emailRegex.IsMatch(EnterEmailAddress.Trim()))
            {
                CCRecipientsList.Add(EnterEmailAddress.Trim());
                EnterEmailAddress = null;
            }
        }

        /// <summary>
        /// Get data from service.
        /// </summary>
        /// <param name="accountingCompanyId">Holds the accounting company id</param>
        /// <param name="orderNumber">Holds the order number.</param>
        /// <param name="orderStage">Holds the order stage.</param>
        /// <param name="recipientType">Holds the recipient type.</param>
        /// <returns><see cref="Task"/>Asynchronous task.</returns>
        private async Task GetData(string accountingCompanyId, string orderNumber, PurchaseOrderStage orderStage, RecipientType? recipientType)
        {
            // The busy indicator is raised once for all three loads. It is lowered only after they
            // have all finished, failed or been cancelled.
            AddIsBusy();
            // All three loads share this token. Unlike OnRecipientChanged and SaveAsync, this
            // method does not release an earlier token first.
            var cancelToken = CreateCurrentCancelationToken();
 
            try
            {
                // The three loads run in parallel. The recipient list is built only after all of
                // them complete, because it depends on the marketplace flag that
                // GetIsOrderFromBelvito sets.
                await Task.WhenAll(GetMemoNoteTypeList(cancelToken), GetOrderNotes(accountingCompanyId, orderNumber, cancelToken), GetIsOrderFromBelvito(accountingCompanyId, orderNumber, cancelToken));
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception)
            {
                // Cancellation ends the loads silently. Any other failure from one of them shows a
                // single alert; this includes an error from GetOrderNotes, which has no handler of
                // its own. In both cases execution continues below.
                VMService.DialogService.Alert("Memo details could not be loaded.");
            }

            // The busy indicator drops before the recipient list is bound. OnRecipientChanged
            // raises its own busy indicator for the detail lookup.
            RemoveIsBusy();

            // Binding runs even after a failed or cancelled load, so the recipient choices still
            // appear. In that case the marketplace flag stays at its previous value.
            BindRecipientList(orderStage, recipientType);
        }

        /// <summary>
        /// Bind recipient list.
        /// </summary>
        /// <param name="orderStage">Holds the order stage.</param>
        /// <param name="recipientType">Holds the recipient type.</param>
        private void BindRecipientList(PurchaseOrderStage orderStage, RecipientType? recipientType)
        {
            // The default list is built only when none exists yet. Each later step inserts into it
            // in place by position, so the indices below refer to the list as it stands after the
            // previous inserts.
            if (RecipientList == null)
            {
                RecipientList = new List<RecipientType>()
                {
                    RecipientType.SpecificFunctionalDepartmentEnquiry,
                    RecipientType.DCO,
                    RecipientType.DP,
                    RecipientType.CAP,
                    RecipientType.DC,
                    RecipientType.CPO,
                    RecipientType.BackOfficeStaff,
                    RecipientType.ManagingDirector,
                    RecipientType.CEO,
                    RecipientType.HRManager,
                };
            }

            // A supplier recipient is placed fourth. For example, the ten defaults become
            // SpecificFunctionalDepartmentEnquiry, DCO, DP, Supplier, CAP and so on, eleven
            // entries in all.
            if (recipientType.HasValue && recipientType == RecipientType.Supplier)
            {
                RecipientList.Insert(3, recipientType.Value);
            }

            // Client, Super or Vendor, and ThirdParty are offered only at the stages in
            // _validOrderStagesForRecipient: WaitingForDelivery, WaitingForInvoice and Closed.
            // Tracing WaitingForDelivery without a supplier: Client goes to index 0, Vendor to 4
            // right after DP, and ThirdParty to 8 ahead of BackOfficeStaff. For Closed, Super goes
            // to index 2, right after SpecificFunctionalDepartmentEnquiry.
            if (_validOrderStagesForRecipient.Contains(orderStage))
            {
                RecipientList.Insert(0, RecipientType.Client);
                if (orderStage == PurchaseOrderStage.Closed)
                {
                    RecipientList.Insert(2, RecipientType.Super);
                }
                else
                {
                    RecipientList.Insert(4, RecipientType.Vendor);
                }

                RecipientList.Insert(8, RecipientType.ThirdParty);
            }

            // The marketplace buyer is appended after every positional insert. Whether it appears
            // depends on the flag that GetIsOrderFromBelvito sets during GetData.
            if (_isOrderFromBelvito)
            {
                RecipientList.Add(RecipientType.MarketPlaceBuyer);
            }

            // The requested recipient is preselected only if it ended up in the list; otherwise
            // nothing is selected. The field is written directly, so one notification is raised
            // below once the final choice is known.
            if (recipientType.HasValue && RecipientList.Any(x => x == recipientType))
            {
                _selectedRecipient = recipientType;
            }
            else
            {
                _selectedRecipient = null;
            }

            // A return-of-goods memo is addressed to Vendor, which overrides the choice made just
            // above.
            if (IsReturnOfGoods)
            {
                _selectedRecipient = RecipientType.Vendor;
            }

            RaisePropertyChanged(() => SelectedRecipient);

            // OnRecipientChanged is started without being awaited, so OnMemoPropertyChanged runs
            // while the detail lookup may still be in progress. OnMemoPropertyChanged reads only
            // SelectedRecipient, which is already final.
            OnRecipientChanged();
            OnMemoPropertyChanged();
        }

        /// <summary>
        /// Get the order note type list.
        /// </summary>
        /// <param name="cancelToken">Holds the cancel token.</param>
        /// <returns><see cref="Task"/>Asynchronous task.</returns>
        private async Task GetMemoNoteTypeList(CancellationToken cancelToken)
        {
            // Stays null when the call is cancelled, and the category list is then left as it is.
            List<OrderNoteTypeDetails> result = null;

            try
            {
                // The reply flag set in Refresh is sent with the request, so it has to be known
                // before GetData starts.
                result = await VMService.DataService.PurchasingDataserviceAPI.GetMemoNoteTypeList(
                  IsReplied,
                  cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // New categories are appended to the existing collection rather than replacing it. For
            // a reply, the first category is preselected. For return of goods, the category whose
            // OntId equals Constant.ReturnOfGoods is taken instead, or none if no category has
            // that id. When both flags are set, the later assignment wins.
            if (result != null && result.Any())
            {
                OrderNoteTypeList.AddRange(result.Select(x => new OrderNoteTypeDetailsViewModel(x, NavigationContext)).ToList());

                if (IsReplied)
                {
                    _selectedOrderNoteType = OrderNoteTypeList.FirstOrDefault();
                }

                if (IsReturnOfGoods)
                {
                    _selectedOrderNoteType = OrderNoteTypeList.FirstOrDefault(x => x.OntId == Constant.ReturnOfGoods);
                }

                // In either case the category picker is locked. The notification is raised here
                // because the selection was written to the field directly.
                if (IsReplied || IsReturnOfGoods)
                {
                    IsDisabledOrderNoteType = (IsReplied || IsReturnOfGoods);
                    RaisePropertyChanged(() => SelectedOrderNoteType);
                }
            }
        }

        /// <summary>
        /// Get the respective order notes.
        /// </summary>
        /// <param name="accountingCompanyId">Holds the accounting company id</param>
        /// <param name="orderNumber">Holds the order number.</param>
        /// <param name="cancelToken">Holds the cancel token.</param>
        /// <returns><see cref="Task"/>Asynchronous task.</returns>
        private async Task GetOrderNotes(string accountingCompanyId, string orderNumber, CancellationToken cancelToken)
        {
            // This call has no handler of its own, so a cancellation or failure propagates to the
            // catch blocks in GetData.
            OrderNotes = await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderNotes(new GetPurchaseOrderNotesRequest()
            {
                AccountingCompanyId = accountingCompanyId,
                OrderNumber = orderNumber,
            }, cancelToken);

            if (!string.IsNullOrWhiteSpace(OrderNotes))
            {
                // Each run of four "¶" marks in the stored notes is shown as four spaces.
                OrderNotes = OrderNotes.Replace("¶¶¶¶", "    ");
            }
        }

        /// <summary>
        /// Check whether the order is created from the belvito or not.
        /// </summary>
        /// <param name="accountingCompanyId">Holds the accounting company id</param>
        /// <param name="orderNumber">Holds the order number.</param>
        /// <param name="cancelToken">Holds the cancel token.</param>
        /// <returns><see cref="Task"/>Asynchronous task.</returns>
        private async Task GetIsOrderFromBelvito(string accountingCompanyId, string orderNumber, CancellationToken cancelToken)
        {
            // Without both identifiers no lookup is made, and the flag keeps its current value,
            // which is false unless an earlier call set it.
            if (!string.IsNullOrWhiteSpace(accountingCompanyId) && !string.IsNullOrWhiteSpace(orderNumber))
            {
                _isOrderFromBelvito = await VMService.DataService.PurchasingDataserviceAPI.CheckMarketPlaceForOrder(new EvraTo.DataServices.Shared.Contracts.Purchasing.PurchaseOrderIdentifier()
                {
                    AccountingCompanyId = accountingCompanyId,
                    OrderNumber = orderNumber,
                }, cancelToken);
            }
        }

        /// <summary>
        /// On order note/memo property changed.
        /// </summary>
        private void OnMemoPropertyChanged()
        {
            // The save command is re-queried first. IsSupplierSelected is true only for Supplier,
            // Super, ThirdParty, Client and Vendor, and false when nothing is selected.
            RaiseCommandChanges();
            IsSupplierSelected = SelectedRecipient == RecipientType.Supplier || SelectedRecipient == RecipientType.Super || SelectedRecipient == RecipientType.ThirdParty || SelectedRecipient == RecipientType.Client || SelectedRecipient == RecipientType.Vendor;
        }

        /// <summary>
        /// On recipient changed.
        /// </summary>
        /// <returns><see cref="Task"/>Asynchronous task.</returns>
        private async Task OnRecipientChanged()
        {
            // With no recipient selected, nothing is fetched, and the existing details and email
            // flag are left untouched.
            if (SelectedRecipient.HasValue)
            {
                // Releasing the previous token before creating a new one ties each lookup to the
                // latest selection. Busy is raised once here and lowered in the finally block of
                // the branch that makes the call.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                EvraTo.DataServices.Shared.Contracts.Purchasing.MemoRecipientDetail result = null;
                AddIsBusy();

                // Suppliers are looked up by the SupplierId taken from CreateMemoParameter, not by
                // the order.
                if (SelectedRecipient.Value == RecipientType.Supplier)
                {
                    var request = new EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail()
                    {
                        CmpId = SupplierId,
                    };

                    EvraTo.Framework.Common.Model.Purchasing.CompanyInfoDetail data = null;
                    try
                    {
                        data = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // If the supplier lookup returns nothing, the recipient details are cleared.
                    if (data != null)
                    {
                        // The company data is mapped into a recipient record. FirstName combines
                        // the company name and contact id, so a name of "Harbour Supplies" with
                        // contact "17" becomes "Harbour Supplies (17)". Email is set as the
                        // preferred mode only when an email address exists; otherwise the mode
                        // stays null.
                        var supplierDetail = new EvraTo.DataServices.Shared.Contracts.Purchasing.MemoRecipientDetail()
                        {
                            FirstName = data.CmpName + " (" + data.CntId + ")",
                            Identifier = data.CmpId,
                            CompanyIdentifier = data.CmpId,
                            Address = data.CmpAddr,
                            Email = data.CmpEmail,
                            Fax = data.CmpFax,
                            PreferredModeOfCommunication = string.IsNullOrWhiteSpace(data.CmpEmail) == true ? null : CommunicationType.Email.ToString(),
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
                else if (SelectedRecipient.Value == RecipientType.ManagingDirector || SelectedRecipient.Value == RecipientType.CEO)
                {
                    // Managing Director and CEO are resolved through a position key rather than
                    // the order. Only the first user returned for that position is used.
                    string vlk_id = null;
                    if (SelectedRecipient.Value == RecipientType.CEO)
                    {
                        vlk_id = EnumsHelper.GetKeyValue(OfficeKeyUserPosition.CEO);
                    }
                    else if (SelectedRecipient.Value == RecipientType.ManagingDirector)
                    {
                        vlk_id = EnumsHelper.GetKeyValue(OfficeKeyUserPosition.ManagingDirector);
                    }

                    if (!string.IsNullOrWhiteSpace(vlk_id))
                    {
                        List<EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing.OfficeKeyUserDetails> officeKeyUserDetails = new List<EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing.OfficeKeyUserDetails>();

                        try
                        {
                            officeKeyUserDetails = await VMService.DataService.VesselPMSService.GetOfficeKeyUserDetails(vlk_id, cancelToken);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // A null or empty result clears the recipient details. This includes a
                        // cancelled call, which leaves the list as initialised, empty.
                        if (officeKeyUserDetails != null && officeKeyUserDetails.Any())
                        {
                            var UserDetail = officeKeyUserDetails.FirstOrDefault();
                            var supplierDetail = new EvraTo.DataServices.Shared.Contracts.Purchasing.MemoRecipientDetail()
                            {
                                FirstName = UserDetail.FirstName,
                                LastName = UserDetail.LastName,
                                Email = UserDetail.Email,
                                Fax = UserDetail.Fax,
                            };

                            if (supplierDetail != null)
                            {
                                SelectedRecipientDetails = new MemoRecipientDetailViewModel(supplierDetail, NavigationContext);
                            }
                        }
                        else
                        {
                            SelectedRecipientDetails = null;
                        }
                    }
                }
                else
                {
                    // All other recipient types are resolved from the company id and order number
                    // held in OrderNoteDetail.
                    try
                    {
                        result = await VMService.DataService.PurchasingDataserviceAPI.GetMemoRecipientDetails(new GetMemoRecipientDetailsRequest()
                        {
                            RecipientType = SelectedRecipient.Value,
                            AccountingCompanyId = OrderNoteDetail.CoyId,
                            OrderNumber = OrderNoteDetail.OrdOrderNo,
                        }, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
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

                // Every branch ends here. Missing details trigger one alert, and IsEmailAvailable
                // records whether the chosen recipient can be emailed. SaveAsync uses that flag to
                // decide whether to issue the memo.
                if (SelectedRecipientDetails == null)
                {
                    VMService.DialogService.Alert("Recipient details not found.");
                }

                IsEmailAvailable = SelectedRecipientDetails != null && !string.IsNullOrWhiteSpace(SelectedRecipientDetails.Email);
            }
        }

        /// <summary>
        /// Handle closing event to dirty flags.
        /// </summary>
        /// <param name="sender">Thr sender of event raised.</param>
        /// <param name="e">The event associated with the event.</param>
        private void CreateMemoViewModel_Closing(object sender, EventArgs e)
        {
            // Dirty flags of this view model and every owned one are cleared before the parent
            // callback supplied through CreateMemoParameter runs.
            ClearAllIsDirty();
            if (_parentAction != null)
            {
                _parentAction();
            }
        }

        /// <summary>
        /// Clear dirty flag for view models associated with.
        /// </summary>
        private void ClearAllIsDirty()
        {
            // Clears the flags on the memo model, the category collection, each category and the
            // recipient details, then on this view model. Null members are skipped.
            if (OrderNoteDetail != null)
            {
                OrderNoteDetail.ClearIsDirty();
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

        /// <summary>
        /// When Save Action Buttin is invoked.
        /// </summary>
        /// <returns>If it can execute.</returns>
        private bool CanSave()
        {
            // Save is enabled once either this view model or the memo model has changed.
            // OrderNotesPropertyChanged and OnMemoPropertyChanged trigger the re-check.
            return IsDirty || (OrderNoteDetail != null && OrderNoteDetail.IsDirty);
        }

        /// <summary>
        /// When Save Action Button is invoked.
        /// </summary>
        private void Save()
        {
            // The flag is set before validation so the mandatory category and recipient rules
            // apply. SaveAsync is started without being awaited, so its exceptions are not
            // observed here.
            _isSaveCommandClick = true;
            SaveAsync();
        }

        /// <summary>
        /// Save Memo.
        /// </summary>
        /// <returns><see cref="Task"/>Asynchronous task.</returns>
        private async Task SaveAsync()
        {
            // Nothing happens when validation fails, so the rule messages are the only feedback.
            if (Validate())
            {
                if (SelectedRecipientDetails != null)
                {
                    if (SelectedRecipientDetails != null)
                    {
                        // The recipient identifiers are copied onto the entity. The display name
                        // joins the non-blank names with a space and is then trimmed, so FirstName
                        // "Purchasing" with no last name becomes "Purchasing". When both names are
                        // blank, the entity's existing MorTo is kept.
                        OrderNoteDetail.Entity.MorToUserId = SelectedRecipientDetails.UserIdentifier;
                        OrderNoteDetail.Entity.MorToCompanyId = SelectedRecipientDetails.CompanyIdentifier;
                        if (!string.IsNullOrWhiteSpace(SelectedRecipientDetails.FirstName) || !string.IsNullOrWhiteSpace(SelectedRecipientDetails.LastName))
                        {
                            OrderNoteDetail.Entity.MorTo = ((!string.IsNullOrWhiteSpace(SelectedRecipientDetails.FirstName) ? SelectedRecipientDetails.FirstName : string.Empty) + " " + (!string.IsNullOrWhiteSpace(SelectedRecipientDetails.LastName) ? SelectedRecipientDetails.LastName : string.Empty)).Trim();
                        }

                        // The category id and reply-requested flag come from the selected
                        // category; a missing reply flag becomes its type's default.
                        OrderNoteDetail.Entity.OntId = SelectedOrderNoteType.Entity.OntId;
                        OrderNoteDetail.Entity.OntReplyRequested = SelectedOrderNoteType.Entity.OntReplyRequested.GetValueOrDefault();
                    }

                    EvraTo.DataServices.Shared.Contracts.Purchasing.MemoEmailParameters emailParams = null;

                    // Email parameters are built only when there is a primary address or at least
                    // one CC address. Otherwise EmailParameters stays null and the user is told
                    // the memo is only recorded.
                    if (IsEmailAvailable || (CCRecipientsList != null && CCRecipientsList.Any()))
                    {
                        emailParams = new EvraTo.DataServices.Shared.Contracts.Purchasing.MemoEmailParameters();

                        if (emailParams.Recipients == null)
                        {
                            emailParams.Recipients = new List<string>();
                        }

                        if (emailParams.CcRecipients == null)
                        {
                            emailParams.CcRecipients = new List<string>();
                        }

                        // The primary list holds at most the recipient's email. The CC list is
                        // replaced by a copy of the entered addresses, so later edits to
                        // CCRecipientsList do not change this request.
                        if (SelectedRecipientDetails != null && !string.IsNullOrWhiteSpace(SelectedRecipientDetails.Email))
                        {
                            emailParams.Recipients.Add(SelectedRecipientDetails.Email);
                        }

                        if (CCRecipientsList != null && CCRecipientsList.Any())
                        {
                            emailParams.CcRecipients = CCRecipientsList.ToList();
                        }

                        // The office is a fixed value. DisableNotes is the inverse of the
                        // checkbox, so unticking IncludeOrderNotes sets it to true.
                        emailParams.Office = "Glasgow";
                        emailParams.DisableNotes = !IncludeOrderNotes;
                    }
                    else
                    {
                        VMService.DialogService.Alert("The memo has been recorded but not issued.");
                    }

                    // The title is trimmed onto the entity. The entity is also marked to be
                    // reloaded after saving and linked to the memo being replied to, if there is
                    // one.
                    OrderNoteDetail.Entity.MorTitle = OrderNoteDetail.MorTitle.Trim();

                    OrderNoteDetail.Entity.EmailParameters = emailParams;
                    OrderNoteDetail.Entity.RefetchAfterSave = true;
                    OrderNoteDetail.Entity.RepliedToMemoId = _repliedToMemoId;

                    // Any earlier lookup's token is released before the save gets a token of its
                    // own.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    AddIsBusy();
                    var result = false;
                    try
                    {
                        result = await VMService.DataService.PurchasingDataserviceAPI.SaveMemoOrderNote(OrderNoteDetail.Entity, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    // Dirty flags are cleared and the busy indicator is lowered whether the save
                    // succeeded, failed or was cancelled. A cancelled save leaves result false.
                    ClearIsDirty();
                    RemoveIsBusy();
                    OrderNoteDetail.ClearIsDirty();

                    // On success, all dirty flags are cleared before the caller's callback runs.
                    // An entity-changed message is then sent to Messenger subscribers. It carries
                    // only the company and order number, marks the purchase order as updated, and
                    // includes the navigation context id or an empty string.
                    if (result)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Memo created successfully.");
                        if (_memoDetail != null && _memoDetail.OnMemoSentAction != null)
                        {
                            ClearAllIsDirty();
                            _memoDetail.OnMemoSentAction();
                        }

                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                            new Messaging.EntityChangedMessage<PurchorderEntity>(
                                new PurchorderEntity
                                {
                                    CoyId = OrderNoteDetail.CoyId,
                                    OrdOrderNo = OrderNoteDetail.OrdOrderNo,
                                },
                                Messaging.ChangeTypes.PropertyUpdated,
                                NavigationContext != null ? NavigationContext.ID : string.Empty));
                    }

                    // The screen closes whether or not the save returned true.
                    Close();
                }
                else
                {
                    // Reached when validation passes but no recipient details were loaded.
                    VMService.DialogService.Alert("Recipient details not found.");
                }
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Raise the command changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The field is null before the command is first requested, and then there is nothing
            // to re-query.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Refresh the view model.
        /// </summary>
        /// <param name="parameter">Refresh parameter.</param>
        protected override void Refresh(object parameter)
        {
            // Without a CreateMemoParameter the memo starts on an empty order, with the default
            // order stage and no preset recipient.
            RecipientType? recipientType = null;
            PurchaseOrderStage orderStage = default(PurchaseOrderStage);
            _memoDetail = parameter as CreateMemoParameter;
            OrderNoteDetails orderNoteDetails = new OrderNoteDetails();

            if (_memoDetail != null)
            {
                orderNoteDetails.CoyId = _memoDetail.AccountingCompanyId;
                orderNoteDetails.OrdOrderNo = _memoDetail.OrderNumber;
                // These values are written to fields directly, so the IsReplied notification is
                // raised by hand below.
                _isReplied = _memoDetail.IsReplied;
                recipientType = _memoDetail.RecipientType;
                orderStage = _memoDetail.OrderStage;
                _repliedToMemoId = _memoDetail.RepliedToMemoId;
                _parentAction = _memoDetail.ParentAction;
                SupplierId = _memoDetail.SupplierId;
                IsReturnOfGoods = _memoDetail.IsReturnOfGoods;
                RaisePropertyChanged(() => IsReplied);

                // A supplier id switches the screen caption from creating to sending a memo.
                if (!string.IsNullOrWhiteSpace(_memoDetail.SupplierId))
                {
                    Title = "Send Memo";
                    Description = "Send Memo";
                }
            }

            // The memo model is rebuilt on every refresh, and its property changes re-query the
            // save command.
            OrderNoteDetail = new OrderNoteDetailsViewModel(orderNoteDetails, NavigationContext);
            OrderNoteDetail.PropertyChanged += OrderNotesPropertyChanged;
            CompanyDetail = new SupplierOrderDetailViewModel();
            // This list has to exist before GetData runs, because BindRecipientList reads it.
            _validOrderStagesForRecipient = new List<PurchaseOrderStage>() { PurchaseOrderStage.WaitingForDelivery, PurchaseOrderStage.WaitingForInvoice, PurchaseOrderStage.Closed };
            // GetData is not awaited, so Refresh returns while loading continues. The Closed
            // handler attached here is removed in Cleanup.
            GetData(OrderNoteDetail.CoyId, OrderNoteDetail.OrdOrderNo, orderStage, recipientType);
            Closed += this.CreateMemoViewModel_Closing;
        }

        /// <summary>
        /// Cleans up model to release ative resources.
        /// </summary>
        public override void Cleanup()
        {
            // Releases owned view models, lists and handlers. The memo model's handler is detached
            // before that model is cleaned up, so its notifications stop reaching this instance.
            _saveCommand = null;

            if (RecipientList != null)
            {
                RecipientList.Clear();
                RecipientList = null;
            }

            if (OrderNoteTypeList != null)
            {
                OrderNoteTypeList.CleanupItems();
                OrderNoteTypeList.Cleanup();
                OrderNoteTypeList = null;
            }

            if (SelectedOrderNoteType != null)
            {
                SelectedOrderNoteType.Cleanup();
                SelectedOrderNoteType = null;
            }

            if (SelectedRecipientDetails != null)
            {
                SelectedRecipientDetails.Cleanup();
                SelectedRecipientDetails = null;
            }

            // Setting SelectedRecipient to null only raises a notification; it does not start a
            // lookup.
            if (SelectedRecipient.HasValue)
            {
                SelectedRecipient = null;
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

            if (OrderNoteDetail != null)
            {
                OrderNoteDetail.PropertyChanged -= OrderNotesPropertyChanged;
                OrderNoteDetail.Cleanup();
                OrderNoteDetail = null;
            }

            _parentAction = null;
            _onEmailAddressChangedCommand = null;

            if (CCRecipientsList != null)
            {
                CCRecipientsList.Clear();
                CCRecipientsList = null;
            }

            if (_memoDetail != null)
            {
                _memoDetail.Cleanup();
                _memoDetail = null;
            }

            // The Closed handler is removed before base cleanup, matching the subscription made in
            // Refresh.
            this.Closed -= this.CreateMemoViewModel_Closing;
            base.Cleanup();
        }

        #endregion

        /// <summary>
        /// This property and the ones below store the value and raise a notification every time,
        /// even when the value is unchanged. None of them starts a reload on its own.
        /// </summary>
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
            // Assigning a recipient through this property does not fetch its details.
            // BindRecipientList calls OnRecipientChanged itself after writing the field.
            get { return _selectedRecipient; }
            set
            {
                _selectedRecipient = value;
                RaisePropertyChanged(() => SelectedRecipient);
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

        public MemoRecipientDetailViewModel SelectedRecipientDetails
        {
            get { return _selectedRecipientDetails; }
            set
            {
                _selectedRecipientDetails = value;
                RaisePropertyChanged(() => SelectedRecipientDetails);
            }
        }

        public bool IncludeOrderNotes
        {
            // Read by SaveAsync: when false, the email parameters ask for the order notes to be
            // left out.
            get { return _includeOrderNotes; }
            set
            {
                _includeOrderNotes = value;
                RaisePropertyChanged(() => IncludeOrderNotes);
            }
        }

        public string EnterEmailAddress
        {
            // Bound to the CC input box. OnEmailAddressChanged moves valid entries into
            // CCRecipientsList and clears this value.
            get { return _enterEmailAddress; }
            set
            {
                _enterEmailAddress = value;
                RaisePropertyChanged(() => EnterEmailAddress);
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

        public bool IsEmailAvailable
        {
            // Set at the end of OnRecipientChanged. It is true only when recipient details with a
            // non-blank email exist.
            get { return _isEmailAvailable; }
            set
            {
                _isEmailAvailable = value;
                RaisePropertyChanged(() => IsEmailAvailable);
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

        public bool IsSupplierSelected
        {
            get { return _isSupplierSelected; }
            set
            {
                _isSupplierSelected = value;
                RaisePropertyChanged(() => IsSupplierSelected);
            }
        }

        public OrderNoteDetailsViewModel OrderNoteDetail
        {
            get { return _orderNoteDetail; }
            set
            {
                _orderNoteDetail = value;
                RaisePropertyChanged(() => OrderNoteDetail);
            }
        }

        public bool IsReturnOfGoods
        {
            // When true, GetMemoNoteTypeList preselects and locks the return-of-goods category and
            // BindRecipientList forces Vendor. Refresh sets it before GetData so those loads see
            // it.
            get { return _isReturnOfGoods; }
            set
            {
                _isReturnOfGoods = value;
                RaisePropertyChanged(() => IsReturnOfGoods);
            }
        }

        public bool IsDisabledOrderNoteType
        {
            get { return _isDisabledOrderNoteType; }
            set
            {
                _isDisabledOrderNoteType = value;
                RaisePropertyChanged(() => IsDisabledOrderNoteType);
            }
        }

        public OrderNoteTypeDetailsViewModel SelectedOrderNoteType
        {
            // Checked by the mandatory category rule and read by SaveAsync for the entity's
            // category id and reply flag.
            get { return _selectedOrderNoteType; }
            set
            {
                _selectedOrderNoteType = value;
                RaisePropertyChanged(() => SelectedOrderNoteType);
            }
        }

        public ObservableCollection<string> CCRecipientsList
        {
            // Addresses accumulate here in the order they are entered and are copied into the
            // email's CC list on save.
            get { return _cCRecepientsList; }
            set
            {
                _cCRecepientsList = value;
                RaisePropertyChanged(() => CCRecipientsList);
            }
        }

        /// <summary>
        /// An edit to the memo refreshes whether it can be sent.
        /// </summary>
        private void OrderNotesPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the memo model re-queries the save command, so editing the
            // title or message can enable Save.
            RaiseCommandChanges();
        }
    }
}
