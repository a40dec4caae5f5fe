/*
 * Wraps a CatalogueHeaderDetail entity for data binding in the same pattern as the duration
 * wrapper. Each property reads from Entity and its setter writes through. The setter calls
 * AddConditionalIsDirty only when the new value differs, then raises change notification.
 * Properties keep no value of their own, so every read and write goes through Entity. While Entity
 * is null, getters return null or false and setters do nothing.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using CatalogueHeaderDetailTypes = EvraTo.Contracts.DtoClasses.CatalogueHeaderDetailTypes;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The two constructors taking an entity pass it to the base with false as the third argument.
    /// The two without one pass a freshly created CatalogueHeaderDetail with true. The shorter
    /// overload of each pair forwards isStartMarkingDirty as true, and all four pass true as the
    /// last argument. The parameterless constructor, marked for WCF, sets no entity itself.
    /// </summary>
    public class CatalogueHeaderDetailViewModel : BaseEntityWrapper<CatalogueHeaderDetail>
    {
        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CatalogueHeaderDetailViewModel(CatalogueHeaderDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public CatalogueHeaderDetailViewModel(CatalogueHeaderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CatalogueHeaderDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public CatalogueHeaderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new CatalogueHeaderDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>[For WCF]Default constructor.</summary>
        public CatalogueHeaderDetailViewModel()
        {
        }

        public string CatCatalogueUrl
        {
            get => Entity?.CatCatalogueUrl;
            set
            {
                // A write with no entity is discarded without notification, so values assigned
                // before an entity is present are lost.
                if (Entity == null) return;
                // object.Equals treats two nulls as equal and compares strings by content and
                // case. Assigning "ABC" over "ABC" does not mark the wrapper dirty, but "abc" over
                // "ABC" does.
                if (!Equals(Entity?.CatCatalogueUrl, value))
                {
                    Entity.CatCatalogueUrl = value;
                    AddConditionalIsDirty();
                }
                // Raised whether or not the value changed, so a binding that writes back an
                // identical value still triggers a refresh.
                RaisePropertyChanged(() => CatCatalogueUrl);
            }
        }
        public string CatEquipmentName
        {
            get => Entity?.CatEquipmentName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatEquipmentName, value))
                {
                    Entity.CatEquipmentName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatEquipmentName);
            }
        }
        public DateTime? CatFromDate
        {
            get => Entity?.CatFromDate;
            set
            {
                if (Entity == null) return;
                // The nullable dates are boxed for the comparison. Null over null is no change,
                // while a date over null, or a different time of day on the same date, is a
                // change.
                if (!Equals(Entity?.CatFromDate, value))
                {
                    Entity.CatFromDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatFromDate);
            }
        }
        public bool? CatGoToMarketPlace
        {
            // Left nullable with no default, so a missing entity and an unset flag both read as
            // null. The non-nullable flags below collapse a missing entity to false instead.
            get => Entity?.CatGoToMarketPlace;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatGoToMarketPlace, value))
                {
                    Entity.CatGoToMarketPlace = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatGoToMarketPlace);
            }
        }
        public string CatId
        {
            get => Entity?.CatId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatId, value))
                {
                    Entity.CatId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatId);
            }
        }
        public bool CatIsActive
        {
            // A missing entity reads as false, which cannot be told apart from a stored false.
            get => Entity?.CatIsActive ?? false;
            set
            {
                if (Entity == null) return;
                // Entity?.CatIsActive is a bool? here, so both sides are boxed; once the entity is
                // known to exist this is an ordinary true/false comparison.
                if (!Equals(Entity?.CatIsActive, value))
                {
                    Entity.CatIsActive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatIsActive);
            }
        }
        public bool CatIsContract
        {
            get => Entity?.CatIsContract ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatIsContract, value))
                {
                    Entity.CatIsContract = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatIsContract);
            }
        }
        public string CatMakerId
        {
            get => Entity?.CatMakerId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatMakerId, value))
                {
                    Entity.CatMakerId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatMakerId);
            }
        }
        public string CatModel
        {
            get => Entity?.CatModel;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatModel, value))
                {
                    Entity.CatModel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatModel);
            }
        }
        public string CatName
        {
            get => Entity?.CatName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatName, value))
                {
                    Entity.CatName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatName);
            }
        }
        /// <summary>
        /// Setting this id does not touch the PTOMCategory object below, and CatMakerId does not
        /// touch Ppmmaker; each pair is stored separately on the entity.
        /// </summary>
        public string CatPtomcategoryId
        {
            get => Entity?.CatPtomcategoryId;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatPtomcategoryId, value))
                {
                    Entity.CatPtomcategoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatPtomcategoryId);
            }
        }
        public bool CatReplicateToAllVessel
        {
            get => Entity?.CatReplicateToAllVessel ?? false;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatReplicateToAllVessel, value))
                {
                    Entity.CatReplicateToAllVessel = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatReplicateToAllVessel);
            }
        }
        public string CatSerial
        {
            get => Entity?.CatSerial;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatSerial, value))
                {
                    Entity.CatSerial = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatSerial);
            }
        }
        public DateTime? CatToDate
        {
            get => Entity?.CatToDate;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatToDate, value))
                {
                    Entity.CatToDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatToDate);
            }
        }
        public string CatType
        {
            get => Entity?.CatType;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.CatType, value))
                {
                    Entity.CatType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CatType);
            }
        }
        public CatalogueHeaderDetailTypes.Ppmmaker Ppmmaker
        {
            get => Entity?.Ppmmaker;
            set
            {
                if (Entity == null) return;
                // object.Equals defers to the type's own Equals. Without an override, only a
                // different instance counts as a change, even when every field matches. Assigning
                // null over an existing object always counts as a change.
                if (!Equals(Entity?.Ppmmaker, value))
                {
                    Entity.Ppmmaker = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Ppmmaker);
            }
        }
        public CatalogueHeaderDetailTypes.PTOMCategory PTOMCategory
        {
            get => Entity?.PTOMCategory;
            set
            {
                if (Entity == null) return;
                // The category object uses the same instance-based change test as Ppmmaker.
                if (!Equals(Entity?.PTOMCategory, value))
                {
                    Entity.PTOMCategory = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PTOMCategory);
            }
        }
        /// <summary>
        /// Currency and PortName are plain strings with the same write-through behaviour; nothing
        /// here validates them or ties Currency to a list of codes.
        /// </summary>
        public string Currency
        {
            get => Entity?.Currency;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.Currency, value))
                {
                    Entity.Currency = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Currency);
            }
        }
        public string PortName
        {
            get => Entity?.PortName;
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity?.PortName, value))
                {
                    Entity.PortName = value;
                    AddConditionalIsDirty();
                }
                // Only PortName is notified, since no other property in this class reads it.
                RaisePropertyChanged(() => PortName);
            }
        }
    }
}
