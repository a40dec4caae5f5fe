/*
 * Collects the delivery details for the shipment on the wizard's final step and copies them into
 * the shared shipment data. The constructor starts the delivery type and transport mode lookups in
 * parallel and builds a supplier-only company lookup whose callback stores the chosen supplier.
 * Picking a delivery type switches the supplier lookup and the required shipping amount on or off,
 * and two of the validations read those flags. The wizard sets DeliveryAddress from the loaded
 * order, and GoNext copies every selection into SharedData.ShipmentDetails.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Contracts.Custom.Purchasing;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.ConfirmShipment
{
    /// <summary>
    /// Last wizard step: delivery address, delivery type, transport mode and, for supplier
    /// shipments, supplier and shipping amount.
    /// </summary>
    public class EntityDeliveryAddressStepViewModel : WizardStepViewModel<EntityConfirmShipmentResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Lists are filled by assigning the fields directly, bypassing the setters, so no property
        /// change is raised when they arrive.
        /// </summary>
        private List<Lookup> _transportModeList;
        /// <summary>
        /// Holds the chosen transport mode id, which GoNext copies to TransportModeId; no
        /// validation requires it, so it may be null.
        /// </summary>
        private string _selectedTransportMode;

        /// <summary>
        /// Filled by GetDeliveryTypeAsync and stays null until that call returns or if it is
        /// cancelled.
        /// </summary>
        private List<PurchasingAttributeLookupCodeDetail> _deliveryTypes;
        private string _selectedDeliveryType;

        /// <summary>
        /// Starts false, so the amount is optional until the Supplier type is chosen; only the
        /// SelectedDeliveryType setter changes it.
        /// </summary>
        private bool _shippingAmountIsRequired;

        /// <summary>
        /// Besides showing the lookup, this flag decides whether the supplier validation rejects an
        /// empty selection.
        /// </summary>
        private bool _shippingCompanyLookupVisibility;
        private CompanyLookupControlViewModel _supplierLookup;
        private BaseScrollItem<CompanySearchResponse> _supplierLookupSelectedItem;
        private decimal? _shippingAmount;

        /// <summary>
        /// Set by the wizard from the order's SloDeliveryLocation once the header loads, and
        /// validated as non-blank.
        /// </summary>
        string _deliveryAddress;
        #endregion

        #region Properties
        public List<Lookup> TransportModeList
        {
            get
            {
                return _transportModeList;
            }
            set
            {
                this.Set(() => this.TransportModeList, ref _transportModeList, value);
            }
        }

        public string SelectedTransportMode
        {
            get
            {
                return _selectedTransportMode;
            }
            set
            {
                this.Set(() => this.SelectedTransportMode, ref _selectedTransportMode, value);
            }
        }

        public List<PurchasingAttributeLookupCodeDetail> DeliveryTypes
        {
            get
            {
                return _deliveryTypes;
            }
            set
            {
                this.Set(() => this.DeliveryTypes, ref _deliveryTypes, value);
            }
        }

        /// <summary>
        /// Holds a key string that is compared with the Supplier key from EnumsHelper, not with a
        /// display text.
        /// </summary>
        public string SelectedDeliveryType 
        {
            get
            {
                return _selectedDeliveryType;
            }
            set
            {
                // Dependent fields change only when the value actually changes, so re-selecting
                // the same type keeps the chosen supplier.
                if(this.Set(() => this.SelectedDeliveryType, ref _selectedDeliveryType, value))
                {
                    // Only the Supplier shipment type needs a supplier and an amount.
                    if(SelectedDeliveryType == EnumsHelper.GetKeyValue(EntityShipmentType.Supplier))
                    {
                        // For example, choosing the Supplier key sets both flags, so a missing
                        // supplier or a blank amount now fails validation.
                        ShippingAmountIsRequired = true;
                        ShippingCompanyLookupVisibility = true;
                    }
                    else
                    {
                        // With both flags false, the supplier and amount validations return null
                        // whatever those fields hold.
                        ShippingAmountIsRequired = false;
                        ShippingCompanyLookupVisibility = false;
                        // Leaving the Supplier type drops any chosen supplier so it is not saved
                        // with another type.
                        SupplierLookupSelectedItem = null;
                    }
                }
            }
        }

        public bool ShippingAmountIsRequired 
        {
            get
            {
                return _shippingAmountIsRequired;
            }
            set
            {
                this.Set(() => this.ShippingAmountIsRequired, ref _shippingAmountIsRequired, value);
            }
        }

        public bool ShippingCompanyLookupVisibility
        {
            get
            {
                return _shippingCompanyLookupVisibility;
            }
            set
            {
                this.Set(() => this.ShippingCompanyLookupVisibility, ref _shippingCompanyLookupVisibility, value);
            }
        }

        /// <summary>
        /// Created once in the constructor; Cleanup disposes it and sets it to null.
        /// </summary>
        public CompanyLookupControlViewModel SupplierLookup
        {
            get
            {
                return _supplierLookup;
            }
            set
            {
                this.Set(() => this.SupplierLookup, ref _supplierLookup, value);
            }
        }

        /// <summary>
        /// Written by the lookup's callback and cleared when the delivery type leaves Supplier;
        /// GoNext reads its CompanyId.
        /// </summary>
        public BaseScrollItem<CompanySearchResponse> SupplierLookupSelectedItem
        {
            get
            {
                return _supplierLookupSelectedItem;
            }
            set
            {
                this.Set(() => this.SupplierLookupSelectedItem, ref _supplierLookupSelectedItem, value);
            }
        }

        /// <summary>
        /// Nullable so that a blank amount can be told apart from zero, which the amount validation
        /// depends on.
        /// </summary>
        public decimal? ShippingAmount 
        {
            get
            {
                return _shippingAmount;
            }
            set
            {
                this.Set(() => this.ShippingAmount, ref _shippingAmount, value);
            }
        }

        /// <summary>
        /// Assigned through the property so that bindings and validation see the value the wizard
        /// sets.
        /// </summary>
        public string DeliveryAddress
        {
            get
            {
                return _deliveryAddress;
            }
            set
            {
                this.Set(() => this.DeliveryAddress, ref _deliveryAddress, value);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Both lookups use the token created here, so a later release of this step's token cancels
        /// any load still running.
        /// </summary>
        public EntityDeliveryAddressStepViewModel(Common.Services.INavigationContext context,
                                             EntityConfirmShipmentResponseViewModel sharedData, int stepNumber)
            : base(context, "Select Delivery Address", null, sharedData, stepNumber)
        {
            // Lookups start in the constructor; the task is not awaited, so the lists may still be
            // empty when the step first shows.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // Each load catches its own cancellation, so the combined task does not fault on
            // cancel.
            var task = Task.WhenAll(
                                GetDeliveryTypeAsync(token),
                                GetTransportModesAsync(token));

            // The parameters are set up before the lookup is constructed, and the lookup receives
            // them when it is created.
            var param = new CompanyLookupParameters();
            // The lookup is limited to supplier companies.
            param.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Supplier };
            param.ShowCredit = true;
            param.FetchActiveCompServType = true;

            // SupplierLookup_SelectedItemChanged is passed as the callback, which is how a
            // selection in the lookup reaches SupplierLookupSelectedItem.
            SupplierLookup = new CompanyLookupControlViewModel(this.NavigationContext, param, SupplierLookup_SelectedItemChanged, false);
        }

        #endregion

        #region Abstract Members

        /// <summary>
        /// The base validations are added first, and these four are added after them.
        /// </summary>
        public override void AddStepValidations()
        {
            base.AddStepValidations();

            // A whitespace-only address fails in the same way as an empty one.
            AddPropertyValidation(() => this.DeliveryAddress, () =>
            {
                if (string.IsNullOrWhiteSpace(this.DeliveryAddress))
                {
                    return "Delivery address is missing.";
                }

                return null;
            });

            // This fails until a delivery type is picked, because nothing in this class sets a
            // default type.
            AddPropertyValidation(() => this.SelectedDeliveryType, () =>
            {
                if (string.IsNullOrWhiteSpace(this.SelectedDeliveryType))
                {
                    return "Delivery type is mandatory.";
                }

                return null;
            });

            // Required only while the supplier lookup is shown, which is only for the Supplier
            // type.
            AddPropertyValidation(() => this.SupplierLookupSelectedItem, () =>
            {
                // For example, with the Supplier type and no supplier this returns the message;
                // with any other type and no supplier it returns null.
                if (this.SupplierLookupSelectedItem == null && ShippingCompanyLookupVisibility)
                {
                    return "Supplier is missing.";
                }

                return null;
            });

            AddPropertyValidation(() => this.ShippingAmount, () =>
            {
                // Zero passes; only a blank amount is rejected, and only when it is required.
                if (ShippingAmountIsRequired && !this.ShippingAmount.HasValue)
                {
                    // Example: the Supplier type with the amount box empty gives this message,
                    // while 0 is accepted.
                    return "Shipped amount cannot be blank.";
                }

                return null;
            });
        }

        /// <summary>
        /// Copies this step's values into the shared shipment header that Finish saves.
        /// </summary>
        public override void GoNext()
        {

            // If SharedData is null, nothing is copied, but base.GoNext still runs.
            if (this.SharedData != null)
            {
                // Created lazily, so a second GoNext overwrites the fields of the same object
                // instead of replacing it.
                if(this.SharedData.ShipmentDetails == null)
                {
                    this.SharedData.ShipmentDetails = new SalesShipmentHeaderDetails();
                }

                // The key string is stored unchanged, so it must match the form the save expects.
                this.SharedData.ShipmentDetails.ShipmentType = SelectedDeliveryType;
                this.SharedData.ShipmentDetails.DeliveryLocation = this.DeliveryAddress;
                // ShipAmount is copied even when not required, so an amount typed before switching
                // type away from Supplier is still sent.
                this.SharedData.ShipmentDetails.ShipAmount = ShippingAmount;
                // Null is stored when no transport mode was chosen.
                this.SharedData.ShipmentDetails.TransportModeId = SelectedTransportMode;
                // A missing or blank supplier company id is stored as null.
                this.SharedData.ShipmentDetails.ShipmentId = this.SupplierLookupSelectedItem != null && this.SupplierLookupSelectedItem.Entity != null && string.IsNullOrWhiteSpace(this.SupplierLookupSelectedItem.Entity.CompanyId) == false
                                                        ? this.SupplierLookupSelectedItem.Entity.CompanyId : null;

            }

            // Runs after the copy, so the shared data already holds this step's values when the
            // base moves on.
            base.GoNext();
        }

        #endregion

        #region Functions
        /// <summary>
        /// If the call is cancelled, the list keeps its earlier value, which is null on the first
        /// load.
        /// </summary>
        private async Task GetTransportModesAsync(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // The result goes to the field, not the property, so the view only sees it if it
                // reads the list later.
                _transportModeList = await
                    VMService.DataService
                    .PurchasingDataserviceAPI.GetTransportModes(token);
            }
            catch (System.OperationCanceledException) { }

            // Outside a finally, so an exception other than cancellation leaves the busy count
            // raised.
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the DELIVERYTYPE lookup for the delivery type dropdown.
        /// </summary>
        private async Task GetDeliveryTypeAsync(CancellationToken token)
        {
            // The busy count is raised before the call and always lowered in the finally block,
            // unlike GetTransportModesAsync.
            AddIsBusy();
            try
            {
                // Requests only the DELIVERYTYPE lookup code; the returned list feeds
                // DeliveryTypes unchanged.
                _deliveryTypes = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(new GetPurchAttributeByLookupCodeRequest()
                {
                    LookupCodeList = new List<PurchAttributeLookupCode>() { PurchAttributeLookupCode.DELIVERYTYPE }
                }, token);
            }
            catch (System.OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Assigns through the property, so the change is raised and the supplier validation can
        /// react.
        /// </summary>
        private void SupplierLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            SupplierLookupSelectedItem = selectedItem;
        }

        #endregion

        /// <summary>
        /// Each member is released and then set to null, so calling Cleanup again skips what was
        /// already cleaned.
        /// </summary>
        public override void Cleanup()
        {

            // Clear empties the list instance, including for anything else still holding it.
            if(_transportModeList != null)
            {
                _transportModeList.Clear();
                _transportModeList = null;
            }

            if (_deliveryTypes != null)
            {
                _deliveryTypes.Clear();
                _deliveryTypes = null;
            }

            if (_supplierLookup != null)
            {
                // The lookup control is cleaned up before the reference is dropped, so its own
                // resources are released too.
                _supplierLookup.Cleanup();
                _supplierLookup = null;
            }
            if (_supplierLookupSelectedItem != null)
            {
                // The selected item is cleaned up as well, since it is a separate object from the
                // lookup.
                _supplierLookupSelectedItem.Cleanup();
                _supplierLookupSelectedItem = null;
            }


            // The base cleanup runs last, after this step's own members are released.
            base.Cleanup();
        }
    }
}
