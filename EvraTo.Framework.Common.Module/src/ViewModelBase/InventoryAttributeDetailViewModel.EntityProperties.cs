/*
 * Exposes the identifiers, attribute name and value, data type, deletion flag and unit of an
 * InventoryAttributeDetail as bindable properties that write through to the entity. Each setter
 * stores a differing value and calls AddConditionalIsDirty, then raises property-changed whenever
 * an entity exists. With no entity, the value is dropped silently. The constructor that takes a
 * unit string chains here with isStartMarkingDirty false. It then composes AttributeValueWithUnit
 * once from AttributeValue and UnitName.
 */
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one attribute of an inventory item. Entity-backed fields write through and mark the
    /// entity dirty. AttributeValueWithUnit is display text kept on the wrapper only.
    /// </summary>
    public partial class InventoryAttributeDetailViewModel : BaseEntityWrapper<InventoryAttributeDetail>
    {
        #region Properties

        /// <summary>
        /// String identifiers read null without an entity. Equals compares them by value, so
        /// assigning the same text again leaves the dirty state alone but still notifies.
        /// </summary>
        public string PiaId
        {
            get
            {
                return Entity?.PiaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PiaId, value))
                    {
                        Entity.PiaId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised for unchanged values too, so a binding that reassigns the same text
                    // still refreshes.
                    RaisePropertyChanged(() => PiaId);
                }
            }
        }

        public string VesId
        {
            get
            {
                return Entity?.VesId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string VivId
        {
            get
            {
                return Entity?.VivId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VivId, value))
                    {
                        Entity.VivId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VivId);
                }
            }
        }

        public string AttributeId
        {
            get
            {
                return Entity?.AttributeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeId, value))
                    {
                        Entity.AttributeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeId);
                }
            }
        }

        /// <summary>
        /// AttributeName and AttributeValue follow the same write-through pattern.
        /// AttributeValueWithUnit is composed from AttributeValue only in the unit constructor, so
        /// a later change to the value does not update that display text.
        /// </summary>
        public string AttributeName
        {
            get
            {
                return Entity?.AttributeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeName, value))
                    {
                        Entity.AttributeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeName);
                }
            }
        }

        public string AttributeValue
        {
            get
            {
                return Entity?.AttributeValue;
            }
            set
            {
                if (Entity != null)
                {
                    // Values compare as plain strings, so "12" and "12.0" count as different and
                    // the change marks the entity dirty.
                    if (!Equals(Entity.AttributeValue, value))
                    {
                        Entity.AttributeValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeValue);
                }
            }
        }

        public int DataType
        {
            get
            {
                // Reads 0 without an entity, which cannot be told apart from a stored 0.
                return Entity?.DataType ?? 0;
            }
            set
            {
                if (Entity != null)
                {
                    // The ints are boxed for Equals, so 3 against 3 counts as equal, and 3 against
                    // 4 stores the value and marks the entity dirty.
                    if (!Equals(Entity.DataType, value))
                    {
                        Entity.DataType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DataType);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                // Unlike the selection flags on other wrappers, this IsDeleted lives on the
                // entity, so setting it marks the entity dirty.
                return Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// UnitId and UnitName are stored separately, and changing one never updates the other.
        /// </summary>
        public string UnitId
        {
            get
            {
                return Entity?.UnitId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitId);
                }
            }
        }

        /// <summary>
        /// This is the text appended after a space when the display string is built. For example,
        /// value 12 with unit bar gives "12 bar", while a blank unit name leaves just "12".
        /// </summary>
        public string UnitName
        {
            get
            {
                return Entity?.UnitName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UnitName, value))
                    {
                        Entity.UnitName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UnitName);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true. The unit-string constructor instead chains to the
        /// three-argument overload with false.
        /// </summary>
        public InventoryAttributeDetailViewModel(InventoryAttributeDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. Only the context-only overload below creates a new
        /// InventoryAttributeDetail.
        /// </summary>
        public InventoryAttributeDetailViewModel(InventoryAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains with isStartMarkingDirty true to the overload that creates a fresh
        /// InventoryAttributeDetail.
        /// </summary>
        public InventoryAttributeDetailViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// The only overload here that passes true as the third base argument, matching the fact
        /// that it supplies a new entity itself.
        /// </summary>
        public InventoryAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new InventoryAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Runs no setup of its own, so Entity comes only from the base parameterless constructor.
        /// </summary>
        public InventoryAttributeDetailViewModel() { }

        /// <summary>
        /// Backed by _attributeValueWithUnit in the other partial rather than the entity. It keeps
        /// the text the unit constructor composed until something assigns it again.
        /// </summary>
        public string AttributeValueWithUnit
        {
            get
            {
                return _attributeValueWithUnit;
            }
            set
            {
                // Held on the wrapper only, so assigning it never calls AddConditionalIsDirty.
                Set(() => AttributeValueWithUnit, ref _attributeValueWithUnit, value);
            }
        }
        #endregion
    }
}
