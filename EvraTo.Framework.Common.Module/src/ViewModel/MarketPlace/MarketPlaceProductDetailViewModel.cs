/*
 * Wraps a marketplace product detail entity so its lowercase fields can be bound through
 * PascalCase, change-notifying properties. Every property follows one pattern: the getter reads
 * the entity field and yields null when no entity is wrapped, and the setter does nothing without
 * an entity. When an entity is present, the setter writes and calls AddConditionalIsDirty only
 * when Object.Equals finds a different value, and raises PropertyChanged whether or not the value
 * changed. The class adds no state or behaviour beyond this mapping, so loading, saving and dirty
 * tracking rest on the BaseEntityWrapper base.
 */
using System;
using EvraTo.Framework.Common.Model.Marketplace;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.MarketPlace
{
    public class MarketPlaceProductDetailViewModel : BaseEntityWrapper<MarketPlaceProductDetail>
    {
        #region ENTITY PROPERTIES
        /// <summary>
        /// Nullable because the entity field is nullable; without an entity the getter also yields
        /// null, so null alone does not tell a missing id from a missing entity.
        /// </summary>
        public int? ProductId
        {
            get { return Entity?.productId; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals compares boxed nullable ints by value: setting 5 over 5 leaves
                    // the dirty state alone, while 5 over null or null over 5 marks it.
                    if (!Object.Equals(Entity.productId, value))
                    {
                        Entity.productId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value is unchanged, so a binding that pushed an equal
                    // value is still refreshed.
                    RaisePropertyChanged(() => ProductId);
                }
            }
        }

        public string Name
        {
            get { return Entity?.name; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.name, value))
                    {
                        Entity.name = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string ProductReferenceNo
        {
            get { return Entity?.productReferenceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.productReferenceNo, value))
                    {
                        Entity.productReferenceNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ProductReferenceNo);
                }
            }
        }

        /// <summary>
        /// Same null rules as ProductId: a null count from the entity and a missing entity both
        /// read as null.
        /// </summary>
        public int? OffersCount
        {
            get { return Entity?.offersCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.offersCount, value))
                    {
                        Entity.offersCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OffersCount);
                }
            }
        }

        public string Availability
        {
            get { return Entity?.availability; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.availability, value))
                    {
                        Entity.availability = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Availability);
                }
            }
        }

        /// <summary>
        /// Decimal equality ignores trailing zeros, so setting 10.50 over 10.5 counts as no change
        /// and does not mark the entity dirty.
        /// </summary>
        public decimal? EndingPrice
        {
            get { return Entity?.endingPrice; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.endingPrice, value))
                    {
                        Entity.endingPrice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndingPrice);
                }
            }
        }

        public string DrawingPosition
        {
            get { return Entity?.drawingPosition; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.drawingPosition, value))
                    {
                        Entity.drawingPosition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DrawingPosition);
                }
            }
        }

        /// <summary>
        /// Uom and MtmlUOM map to two separate entity fields and are set independently; changing
        /// one never touches the other.
        /// </summary>
        public string Uom
        {
            get { return Entity?.uom; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.uom, value))
                    {
                        Entity.uom = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Uom);
                }
            }
        }

        public string MtmlUOM
        {
            get { return Entity?.mtmlUOM; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.mtmlUOM, value))
                    {
                        Entity.mtmlUOM = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MtmlUOM);
                }
            }
        }

        /// <summary>
        /// Strings are compared by content with Object.Equals, so an empty string and null count as
        /// different values and switching between them marks the entity dirty.
        /// </summary>
        public string Gtin
        {
            get { return Entity?.gtin; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.gtin, value))
                    {
                        Entity.gtin = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Gtin);
                }
            }
        }

        public string Impa
        {
            get { return Entity?.impa; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.impa, value))
                    {
                        Entity.impa = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Impa);
                }
            }
        }
        #endregion ENTITY PROPERTIES
    }
}
