/*
 * Wraps an invoice comparator entity for editing. The constructor copies the entity's values into
 * backing fields. Each property setter stores a changed value, writes it back to the entity and
 * then invokes the optional UpdateAllCommandChanges callback. A change to goods value, freight,
 * VAT or any of the three taxes also recomputes TotalAmount as the rounded sum of those six parts,
 * and that result goes through the TotalAmount setter as well. RaiseEntityChangeMessage lets a
 * caller broadcast the invoice on the default messenger, tagged with the navigation context ID.
 */
using System;
using System.Collections.Generic;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
	public class InvoiceComparatorViewModel : BaseWrapper<InvoiceComparatorEntity>
	{
        #region Properties

        /// <summary>
        /// These fields start as copies of the entity's values, and the setters keep each field and
        /// its entity column in step.
        /// </summary>
        string _vesselName;
        string _supplierName;
        string _currency;
        decimal? _goodsValue;
        decimal? _freight;
        decimal? _vat;
        decimal? _tax1;
        decimal? _tax2;
        decimal? _tax3;
        decimal? _totalAmount;
        DateTime? _invoiceDate;

        #endregion


        /// <summary>
        /// Optional callback invoked after every property change that Set accepts. Each setter
        /// checks it for null, so it may be left unassigned.
        /// </summary>
        public delegate void UpdateCommandChanges();
        public UpdateCommandChanges UpdateAllCommandChanges;

        /// <summary>
        /// Fields are copied directly rather than through the setters, so construction raises no
        /// PropertyChanged, writes nothing back and does not recompute TotalAmount. A stored total
        /// that differs from the parts stays until one of the parts changes.
        /// </summary>
        public InvoiceComparatorViewModel(InvoiceComparatorEntity entity, INavigationContext navigationContext)
            : base(entity, navigationContext)
        {
            _vesselName = entity.VesselName;
            _supplierName = entity.SupplierName;
            _currency = entity.Currency;
            _goodsValue = entity.GoodsValue;
            _freight = entity.Freight;
            _vat = entity.Vat;
            _tax1 = entity.Tax1;
            _tax2 = entity.Tax2;
            _tax3 = entity.Tax3;
            _totalAmount = entity.TotalAmount;
            _invoiceDate = entity.InvoiceDate;
        }

        #region Properties

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                // Set returns false when the value equals the current one, so an unchanged value
                // neither touches the entity nor invokes the callback.
                if (Set<string>(() => VesselName, ref _vesselName, value))
                {
                    Entity.VesselName = value;
                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public string SupplierName
        {
            get { return _supplierName; }
            set
            {
                if (Set<string>(() => SupplierName, ref _supplierName, value))
                {
                    Entity.SupplierName = value;
                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public string Currency
        {
            get { return _currency; }
            set
            {
                if (Set<string>(() => Currency, ref _currency, value))
                {
                    Entity.Currency = value;

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public decimal? GoodsValue
        {
            get { return _goodsValue; }
            set
            {
                // The entity gets the new part before TotalAmount is recomputed. The total's
                // setter may already fire the callback once before this setter fires it again, so
                // one edit can invoke the callback twice.
                if (Set<decimal?>(() => GoodsValue, ref _goodsValue, value))
                {
                    Entity.GoodsValue = value;
                    OnTaxGoodsFreightChange();

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public decimal? Freight
        {
            get { return _freight; }
            set
            {
                if (Set<decimal?>(() => Freight, ref _freight, value))
                {
                    Entity.Freight = value;
                    OnTaxGoodsFreightChange();

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public decimal? Vat
        {
            get { return _vat; }
            set
            {
                if (Set<decimal?>(() => Vat, ref _vat, value))
                {
                    Entity.Vat = value;
                    OnTaxGoodsFreightChange();

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public decimal? Tax1
        {
            get { return _tax1; }
            set
            {
                if (Set<decimal?>(() => Tax1, ref _tax1, value))
                {
                    Entity.Tax1 = value;
                    OnTaxGoodsFreightChange();

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public decimal? Tax2
        {
            get { return _tax2; }
            set
            {
                if (Set<decimal?>(() => Tax2, ref _tax2, value))
                {
                    Entity.Tax2 = value;
                    OnTaxGoodsFreightChange();

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public decimal? Tax3
        {
            get { return _tax3; }
            set
            {
                if (Set<decimal?>(() => Tax3, ref _tax3, value))
                {
                    Entity.Tax3 = value;
                    OnTaxGoodsFreightChange();

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public decimal? TotalAmount
        {
            get { return _totalAmount; }
            set
            {
                // A direct assignment is kept as given, with no check against the parts. The next
                // change to any of the six parts overwrites it with their sum.
                if (Set<decimal?>(() => TotalAmount, ref _totalAmount, value))
                {
                    Entity.TotalAmount = value;

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        public DateTime? InvoiceDate
        {
            get {return _invoiceDate; }
            set
            {
                if (Set<DateTime?>(() => InvoiceDate, ref _invoiceDate, value))
                {
                    Entity.InvoiceDate = value;

                    if (UpdateAllCommandChanges != null)
                    {
                        UpdateAllCommandChanges();
                    }
                }
            }
        }

        /// <summary>
        /// Tells the listeners in this navigation context that this invoice changed.
        /// </summary>
        public void RaiseEntityChangeMessage(EvraTo.Framework.Common.Messaging.ChangeTypes changeType)
        {
            // A null NavigationContext sends an empty string as the context ID instead of failing.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EvraTo.Framework.Common.Messaging.EntityChangedMessage<InvoiceComparatorViewModel>(this, changeType, NavigationContext?.ID ?? string.Empty));
        }

        private void OnTaxGoodsFreightChange()
        {
            // Each part is rounded to two places before summing, a null part counts as zero, and
            // the sum is rounded again. Math.Round on decimal rounds halves to even, so GoodsValue
            // 100.004 becomes 100.00, Freight 10.005 becomes 10.00 and Vat 2.015 becomes 2.02;
            // with the taxes null, TotalAmount becomes 112.02.
            TotalAmount = Math.Round(
                          Math.Round(GoodsValue.GetValueOrDefault(), 2) +
                          Math.Round(Freight.GetValueOrDefault(), 2) +
                          Math.Round(Vat.GetValueOrDefault(), 2) +
                          Math.Round(Tax1.GetValueOrDefault(), 2) +
                          Math.Round(Tax2.GetValueOrDefault(), 2) +
                          Math.Round(Tax3.GetValueOrDefault(), 2), 2);
        }

        #endregion

    }
}
