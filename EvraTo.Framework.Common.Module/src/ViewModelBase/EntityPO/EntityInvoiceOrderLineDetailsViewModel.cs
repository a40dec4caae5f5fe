/*
 * Adds the price, discount, subtotal and certificate fields of the order line, and loads the
 * line's auxiliary lookups. ShowAuxDetails is reached from the constructors through OnInitialised
 * and from ShowAuxDetailCommand. It sends the given line's EolId to the purchasing service, writes
 * the returned list to AuxiliaryList and then its count to AuxReadCount. Each call replaces the
 * previous cancellation token and keeps the busy counter raised while the request is awaited.
 * Cleanup in the other part of the class nulls the list and command fields.
 */
using System;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Framework.Resource.Enumerations;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntityPO
{
    /// <summary>
    /// View Model class for the Order Line details
    /// </summary>
    public partial class EntityInvoiceOrderLineDetailsViewModel : BaseEntityWrapper<EntityInvoiceOrderLineDetails>
    {
        #region Attributes

        /// <summary>
        /// Stays null until a fetch has finished, and is written through AuxiliaryList so bindings
        /// are notified.
        /// </summary>
        private List<Lookup> _auxiliaryList;

        private int _auxReadCount;

        private RelayCommand<EntityInvoiceOrderLineDetailsViewModel> _showAuxDetailCommand;

        #endregion

        #region Properties

        public decimal UnitPrice
        {
            // The int literal 0 converts to decimal, so a missing Entity reads as a zero price.
            get { return Entity != null ? Entity.UnitPrice : 0; }
            set
            {
                if (Entity != null)
                {
                    // Boxed decimals compare by value and ignore scale, so writing 1.00 over a
                    // stored 1.0 counts as no change: the entity keeps 1.0 and stays clean.
                    if (!object.Equals(Entity.UnitPrice, value))
                    {
                        Entity.UnitPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitPrice);
                }
            }
        }

        public decimal Discount
        {
            get { return Entity != null ? Entity.Discount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Discount, value))
                    {
                        Entity.Discount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Discount);
                }
            }
        }

        public decimal SubTotal
        {
            // SubTotal is stored as given, and nothing here derives it from UnitPrice and
            // Discount.
            get { return Entity != null ? Entity.SubTotal : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SubTotal, value))
                    {
                        Entity.SubTotal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SubTotal);
                }
            }
        }

        public bool? CertificateRequired
        {
            // Null here means either that there is no Entity or that the flag is unset.
            get { return Entity?.CertificateRequired; }
            set
            {
                if (Entity != null)
                {
                    // A null bool? boxes to null, so null over null is no change, while null over
                    // false is a change and marks the line dirty.
                    if (!object.Equals(Entity.CertificateRequired, value))
                    {
                        Entity.CertificateRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertificateRequired);
                }
            }
        }

        public RelayCommand<EntityInvoiceOrderLineDetailsViewModel> ShowAuxDetailCommand
        {
            get
            {
                // Built once on first read and reused afterwards.
                return _showAuxDetailCommand ?? (_showAuxDetailCommand = new RelayCommand<EntityInvoiceOrderLineDetailsViewModel>(ShowAuxDetails));
            }
        }
        /// <summary>
        /// This is async void because it is a command handler, so exceptions other than
        /// cancellation go unobserved by callers.
        /// </summary>
        private async void ShowAuxDetails(EntityInvoiceOrderLineDetailsViewModel orderLine)
        {
            // A null line changes nothing and leaves any earlier request running.
            if (orderLine != null)
            {
                // Any earlier lookup still running is cancelled first, so a rapid second click
                // replaces the first request instead of racing it.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    IPurchasingServiceCoreAPI purchasingService = VMService.DataService.PurchasingDataserviceAPI;
                    GetEntityAuxiliaryDetailByEolIdRequest request = new GetEntityAuxiliaryDetailByEolIdRequest();
                    request.EntityOrderLineId = orderLine.EolId;
                    // The lookup uses the passed line's EolId, but the result is stored on this
                    // view model, whichever line was passed.
                    AuxiliaryList = await purchasingService.GetEntityAuxiliaryDetailByEolId(request,token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy counter is lowered whatever the outcome of the request.
                    RemoveIsBusy();
                }
                // After a cancellation, AuxiliaryList and AuxReadCount keep their earlier values.
                if (AuxiliaryList != null)
                {
                    // For example, three returned lookups give an AuxReadCount of 3, and an empty
                    // list gives 0.
                    AuxReadCount = AuxiliaryList.Count;
                }
            }
        }

        #endregion
    }
}
