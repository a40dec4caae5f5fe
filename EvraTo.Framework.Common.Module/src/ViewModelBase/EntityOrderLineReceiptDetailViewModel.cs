/*
 * Wraps an EntityOrderLineReceiptDetail entity so a view can bind to it. Each property reads a
 * field of the wrapped Entity and writes it back through one guarded setter pattern.
 * DiscountedUnitPrice is worked out from UnitPrice and DiscountPrice each time it is read.
 * ShowAuxDetailCommand runs ShowAuxDetails, which fetches lookup entries for a line's EolId from
 * the purchasing data service, stores them in AuxiliaryList and copies their count into
 * AuxReadCount. Cleanup drops the list and the command before handing over to the base cleanup.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System.Linq.Expressions;
using EvraTo.Framework.Common.DataServices.CoreApiServices;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EntityOrderLineReceiptDetailViewModel : BaseEntityWrapper<EntityOrderLineReceiptDetail>
    {
        /// <summary>
        /// Backing store for AuxiliaryList. ShowAuxDetails replaces it wholesale, and Cleanup
        /// empties it and sets it to null.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        /// <summary>
        /// Changed only after a load that leaves AuxiliaryList non-null, so otherwise it keeps the
        /// last count it was given.
        /// </summary>
        private int _auxReadCount;

        /// <summary>
        /// Built lazily by ShowAuxDetailCommand. Cleanup sets it to null, so the next read of the
        /// command builds a new one.
        /// </summary>
        private RelayCommand<EntityOrderLineReceiptDetailViewModel> _showAuxDetailCommand;
        
        /// <summary>
        /// DiscountPrice acts as a percentage. UnitPrice 200 with DiscountPrice 15 gives 200 - 200
        /// * 15 / 100 = 170. With no discount the result is UnitPrice, and with no UnitPrice it is
        /// 0 whatever the discount.
        /// </summary>
        public decimal DiscountedUnitPrice => UnitPrice.HasValue 
            ? (DiscountPrice.HasValue 
                ? UnitPrice.Value - (UnitPrice.Value * DiscountPrice.Value / 100) 
                : UnitPrice.Value)
                : decimal.Zero;
                
        /// <summary>
        /// ShowAuxDetails sends this value as EntityOrderLineId when it loads the auxiliary
        /// entries.
        /// </summary>
        public string EolId
        {
            get => Entity?.EolId;
            // With no Entity the value is dropped and no notification is raised. With an Entity
            // the change notification fires on every set, but only a real change marks the wrapper
            // dirty.
            set
            {
                if (Entity == null) { return; }
                // Equals(object, object) compares strings by content, so setting the same text
                // again does not mark the wrapper dirty.
                if (!Equals(Entity.EolId, value))
                {
                    this.Entity.EolId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EolId);
            }
        }

        public string RovId
        {
            get => Entity?.RovId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.RovId, value))
                {
                    this.Entity.RovId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => RovId);
            }
        }

        public int LineNumber
        {
            get => Entity?.LineNumber ?? 0;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.LineNumber, value))
                {
                    this.Entity.LineNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineNumber);
            }
        }

        public string PartName
        {
            get => Entity?.PartName;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.PartName, value))
                {
                    this.Entity.PartName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PartName);
            }
        }

        public string MakerRefNumber
        {
            get => Entity?.MakerRefNumber;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MakerRefNumber, value))
                {
                    this.Entity.MakerRefNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MakerRefNumber);
            }
        }

        public string MunId
        {
            get => Entity?.MunId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.MunId, value))
                {
                    this.Entity.MunId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => MunId);
            }
        }

        public string LineStatusId
        {
            get => Entity?.LineStatusId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.LineStatusId, value))
                {
                    this.Entity.LineStatusId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineStatusId);
            }
        }

        public string LineStatusDesc
        {
            get => Entity?.LineStatusDesc;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.LineStatusDesc, value))
                {
                    this.Entity.LineStatusDesc = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => LineStatusDesc);
            }
        }

        public string AccId
        {
            get => Entity?.AccId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.AccId, value))
                {
                    this.Entity.AccId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccId);
            }
        }

        public string AccDescription
        {
            get => Entity?.AccDescription;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.AccDescription, value))
                {
                    this.Entity.AccDescription = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AccDescription);
            }
        }

        public int? OrderedQuantity
        {
            // Null here can mean either that there is no Entity or that the entity holds no
            // quantity.
            get => Entity?.OrderedQuantity;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.OrderedQuantity, value))
                {
                    this.Entity.OrderedQuantity = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OrderedQuantity);
            }
        }

        public int? ReceivedQuantity
        {
            get => Entity?.ReceivedQuantity;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.ReceivedQuantity, value))
                {
                    this.Entity.ReceivedQuantity = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReceivedQuantity);
            }
        }

        public DateTime? ReceivedDate
        {
            get => Entity?.ReceivedDate;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.ReceivedDate, value))
                {
                    this.Entity.ReceivedDate = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReceivedDate);
            }
        }

        /// <summary>
        /// Feeds DiscountedUnitPrice; when this is null the discounted price is 0.
        /// </summary>
        public decimal? UnitPrice
        {
            get => Entity?.UnitPrice;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.UnitPrice, value))
                {
                    this.Entity.UnitPrice = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UnitPrice);
            }
        }

        /// <summary>
        /// Read as a percentage of UnitPrice by DiscountedUnitPrice, not as an amount to subtract.
        /// </summary>
        public decimal? DiscountPrice
        {
            get => Entity?.DiscountPrice;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.DiscountPrice, value))
                {
                    this.Entity.DiscountPrice = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DiscountPrice);
            }
        }

        public decimal? ReceivedValue
        {
            get => Entity?.ReceivedValue;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.ReceivedValue, value))
                {
                    this.Entity.ReceivedValue = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ReceivedValue);
            }
        }

        /// <summary>
        /// For this reference type the comparison uses AuxiliaryDetail's own Equals, which is
        /// reference identity unless that type overrides it.
        /// </summary>
        public AuxiliaryDetail AuxiliaryDetail
        {
            get => Entity?.AuxiliaryDetail;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.AuxiliaryDetail, value))
                {
                    this.Entity.AuxiliaryDetail = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => AuxiliaryDetail);
            }
        }

        public string GRNIVoucher
        {
            get => Entity?.GRNIVoucher;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.GRNIVoucher, value))
                {
                    this.Entity.GRNIVoucher = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => GRNIVoucher);
            }
        }

        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.Currency, value))
                {
                    this.Entity.Currency = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => Currency);
            }
        }

        public int QuantityAlreadyInvoiced
        {
            // Returns 0 when there is no Entity, the same as a line with nothing invoiced yet.
            get => Entity?.QuantityAlreadyInvoiced ?? 0;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.QuantityAlreadyInvoiced, value))
                {
                    this.Entity.QuantityAlreadyInvoiced = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => QuantityAlreadyInvoiced);
            }
        }

        public string EpiId
        {
            get => Entity?.EpiId;
            set
            {
                if (Entity == null) { return; }
                if (!Equals(Entity.EpiId, value))
                {
                    this.Entity.EpiId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => EpiId);
            }
        }

        /// <summary>
        /// Built on first read and cached. The command parameter is the line to load, which may be
        /// a different view model from this one, but the results always go into this instance's
        /// AuxiliaryList.
        /// </summary>
        public RelayCommand<EntityOrderLineReceiptDetailViewModel> ShowAuxDetailCommand => _showAuxDetailCommand ??
                                                                                           (_showAuxDetailCommand =
                                                                                               new RelayCommand
                                                                                                   <EntityOrderLineReceiptDetailViewModel
                                                                                                   >(ShowAuxDetails));
        /// <summary>
        /// Loads the auxiliary accounting entries for the given line into AuxiliaryList and records
        /// how many were read. It is async void because it is a command handler, so nothing awaits
        /// it; a cancelled or failed request is therefore caught here rather than escaping to the
        /// caller's synchronization context.
        /// </summary>
        private async void ShowAuxDetails(EntityOrderLineReceiptDetailViewModel orderLine)
        {
            // A null parameter returns before the token or the busy state is touched, so nothing
            // needs undoing.
            if (orderLine == null) return;
            // The previous token is released before a new one is created, because the new token
            // then becomes the current one for this request.
            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            // From here RemoveIsBusy must run on every path that returns normally, or the busy
            // indicator stays on. A cancelled or failed request is caught below so that it falls
            // through to RemoveIsBusy.
            AddIsBusy();
            try
            {
                var purchasingDataserviceApiResponse = VMService.DataService.PurchasingDataserviceAPI;
                var purchasingDataserviceApiResponseRequest = new GetEntityAuxiliaryDetailByEolIdRequest()
                {
                    EntityOrderLineId = orderLine.EolId,
                };
                // The token goes to the service call. Awaiting it means the code below resumes on
                // the captured context.
                var purchasingDataserviceApiResponseResponse = await purchasingDataserviceApiResponse.GetEntityAuxiliaryDetailByEolId(purchasingDataserviceApiResponseRequest, token);
                // Replaces the whole list instead of merging into it, and raises the AuxiliaryList
                // change through the setter.
                AuxiliaryList
                    = purchasingDataserviceApiResponseResponse;
            }
            catch (OperationCanceledException)
            {
                // Ignore    
            }
            catch (Exception)
            {
                // The request failed; AuxiliaryList keeps its earlier contents.
            }
            // Reached after success and after either caught exception, so the busy state is
            // balanced on all of those paths.
            RemoveIsBusy();

            // After a failed request this counts the earlier list. If no list was ever loaded,
            // AuxReadCount keeps its old value.
            if (AuxiliaryList != null)
            {
                AuxReadCount = AuxiliaryList.Count;
            }
        }

        /// <summary>
        /// Clearing the list before dropping it also empties any binding or caller that still holds
        /// the same List instance. This class's own state is released before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if(_auxiliaryList != null){
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }
            // Forces ShowAuxDetailCommand to build a new command if it is read again after
            // cleanup.
            _showAuxDetailCommand = null;
            base.Cleanup();
        }

        /// <summary>
        /// Not backed by the entity, so setting it never marks the wrapper dirty.
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get { return _auxiliaryList; }
            set
            {
                _auxiliaryList = value;
                // Raised on every set, even when the same list instance is assigned again.
                RaisePropertyChanged(() => AuxiliaryList);
            }
        }

        /// <summary>
        /// Set from AuxiliaryList.Count at the end of ShowAuxDetails. Like AuxiliaryList, it does
        /// not change the dirty state.
        /// </summary>
        public int AuxReadCount
        {
            get { return _auxReadCount; }
            set
            {
                _auxReadCount = value;
                RaisePropertyChanged(() => AuxReadCount);
            }
        }
    }
}
