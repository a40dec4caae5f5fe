/*
 * Exposes one shipping order line to bindings through two kinds of properties: the identifiers and
 * text, which are read from and written to the wrapped Entity, and the product details, which live
 * only in this view model. The Entity-backed setters mark the record dirty only on a real change.
 * The product properties go through Set and never touch Entity or the dirty flag, so filling them
 * in after a lookup leaves a loaded line clean.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders
{
    /// <summary>
    /// The order line's identifiers and text, and the product details looked up for the line.
    /// </summary>
    public partial class ShippingOrderLineResponseViewModel
    {
        public string SorId
        {
            get { return Entity?.SorId; }
            // With no Entity the assigned value is dropped and no PropertyChanged is raised. With
            // an Entity the event is raised even when the value is unchanged, and the other five
            // Entity-backed properties repeat this pattern.
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares the strings by value and treats null as equal to
                    // null, so assigning the SorId already stored, or null over null, skips
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.SorId, value))
                    {
                        Entity.SorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorId);
                }
            }
        }

        public string CoyId
        {
            get { return Entity?.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }

        public string SloOrderNo
        {
            get { return Entity?.SloOrderNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SloOrderNo, value))
                    {
                        Entity.SloOrderNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SloOrderNo);
                }
            }
        }

        public string EpiId
        {
            get { return Entity?.EpiId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EpiId, value))
                    {
                        Entity.EpiId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EpiId);
                }
            }
        }

        public string EppId
        {
            get { return Entity?.EppId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EppId, value))
                    {
                        Entity.EppId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EppId);
                }
            }
        }

        public string SorText
        {
            get { return Entity?.SorText; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SorText, value))
                    {
                        Entity.SorText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SorText);
                }
            }
        }

        /// <summary>
        /// ProductName, ProductCategory, ReferenceNumber and UnitId keep their values in this
        /// object's own fields, so they are never written into Entity and stay as they are if
        /// Entity is replaced.
        /// </summary>
        public string ProductName
        {
            get { return _productName; }
            set { Set(() => ProductName, ref _productName, value); }
        }

        public string ProductCategory
        {
            get { return _productCategory; }
            set { Set(() => ProductCategory, ref _productCategory, value); }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { Set(() => ReferenceNumber, ref _referenceNumber, value); }
        }

        public string UnitId
        {
            get { return _unitId; }
            set { Set(() => UnitId, ref _unitId, value); }
        }
    }
}
