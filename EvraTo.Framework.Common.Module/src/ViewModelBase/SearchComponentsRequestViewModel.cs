/*
 * Wraps a SearchComponentsRequest so a view can bind to each of its search criteria through
 * change-notifying properties. Every getter reads straight from the wrapped Entity and falls back
 * to null, false or 0 when there is none. Every setter writes into Entity, calls
 * AddConditionalIsDirty only when the value actually differs, and then raises a change
 * notification for that property. Constructors either wrap a caller-supplied request or build an
 * empty one, and every one that takes a context ends in the same five-argument base constructor.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Declares no fields of its own; every property here is a pass-through to the wrapped request.
    /// </summary>
    public class SearchComponentsRequestViewModel : BaseEntityWrapper<SearchComponentsRequest>
    {
        #region VesselId (string)
        /// <summary>
        /// Sets and gets the VesselId property.
        /// </summary>
        public string VesselId
        {
            // Yields null when no request is wrapped rather than dereferencing a null Entity, so a
            // binding can read it before an entity is attached.
            get { return base.Entity == null ? null : Entity.VesselId; }
            set
            {
                // A null Entity makes the assignment a no-op: the value is discarded, nothing is
                // marked dirty and no notification is raised.
                if (base.Entity != null)
                {
                    // object.Equals on strings compares contents, so assigning "A1" over an
                    // existing "A1" skips both the write and the dirty mark; null over null is
                    // also treated as equal.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        base.AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners hear about every
                    // assignment made while an entity is wrapped, not only real changes.
                    base.RaisePropertyChanged(() => VesselId);
                }
            }
        }
        #endregion
        #region TopSystemAreaId (string)
        /// <summary>
        /// Sets and gets the TopSystemAreaId property.
        /// </summary>
        public string TopSystemAreaId
        {
            // This property follows the same pattern as VesselId; setting it makes no check
            // against SyatemAreaId or any other field.
            get { return base.Entity == null ? null : Entity.TopSystemAreaId; }
            set
            {
                if (base.Entity != null)
                {
                    // The string comparison is ordinal and case-sensitive, so changing "ab" to
                    // "AB" counts as a change, is stored and marks dirty.
                    if (!object.Equals(Entity.TopSystemAreaId, value))
                    {
                        Entity.TopSystemAreaId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => TopSystemAreaId);
                }
            }
        }
        #endregion
        #region SyatemAreaId (string)
        /// <summary>
        /// Sets and gets the SyatemAreaId property.
        /// </summary>
        public string SyatemAreaId
        {
            // The lambda passed to RaisePropertyChanged names this property itself, so the
            // notified name follows the property's own spelling, SyatemAreaId, and would change
            // with any rename of it.
            get { return base.Entity == null ? null : Entity.SyatemAreaId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.SyatemAreaId, value))
                    {
                        Entity.SyatemAreaId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => SyatemAreaId);
                }
            }
        }
        #endregion
        #region ComponentId (string)
        /// <summary>
        /// Sets and gets the ComponentId property.
        /// </summary>
        public string ComponentId
        {
            // This setter accepts any string without trimming or validation; a value of "  " is
            // compared and stored exactly as given.
            get { return base.Entity == null ? null : Entity.ComponentId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        #endregion
        #region ComponentName (string)
        /// <summary>
        /// Sets and gets the ComponentName property.
        /// </summary>
        public string ComponentName
        {
            // ComponentName is stored separately from ComponentId; setting one leaves the other
            // unchanged.
            get { return base.Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        #endregion
        #region IsFullTextSearch (bool)
        /// <summary>
        /// Sets and gets the IsFullTextSearch property.
        /// </summary>
        public bool IsFullTextSearch
        {
            // Without an entity this reads as false, which cannot be told apart from an attached
            // request whose flag is false.
            get { return base.Entity == null ? false : Entity.IsFullTextSearch; }
            set
            {
                if (base.Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares their values,
                    // so setting true over true neither writes nor marks dirty but still notifies.
                    if (!object.Equals(Entity.IsFullTextSearch, value))
                    {
                        Entity.IsFullTextSearch = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsFullTextSearch);
                }
            }
        }
        #endregion
        #region IsCritical (int)
        /// <summary>
        /// Sets and gets the IsCritical property.
        /// </summary>
        public int IsCritical
        {
            // Returns 0 both when no entity is wrapped and when the entity holds 0.
            get { return base.Entity == null ? 0 : Entity.IsCritical; }
            set
            {
                if (base.Entity != null)
                {
                    // Boxed ints compare by value: writing 1 over 0 updates Entity, marks dirty
                    // and notifies, while writing 0 over 0 only notifies.
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        #endregion
        #region ClassCode (string)
        /// <summary>
        /// Sets and gets the ClassCode property.
        /// </summary>
        public string ClassCode
        {
            // ClassCode and IsFullTextSearchForClassCode are separate properties; setting the text
            // does not change the flag, and the reverse holds too.
            get { return base.Entity == null ? null : Entity.ClassCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ClassCode);
                }
            }
        }
        #endregion
        #region IsFullTextSearchForClassCode (bool)
        /// <summary>
        /// Sets and gets the IsFullTextSearchForClassCode property.
        /// </summary>
        public bool IsFullTextSearchForClassCode
        {
            get { return base.Entity == null ? false : Entity.IsFullTextSearchForClassCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.IsFullTextSearchForClassCode, value))
                    {
                        Entity.IsFullTextSearchForClassCode = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsFullTextSearchForClassCode);
                }
            }
        }
        #endregion
        #region DesignerId (string)
        /// <summary>
        /// Sets and gets the DesignerId property.
        /// </summary>
        public string DesignerId
        {
            // An empty string and null are different values here, so replacing null with "" counts
            // as a change, is written to Entity and marks dirty.
            get { return base.Entity == null ? null : Entity.DesignerId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => DesignerId);
                }
            }
        }
        #endregion
        #region MakerId (string)
        /// <summary>
        /// Sets and gets the MakerId property.
        /// </summary>
        public string MakerId
        {
            // Each id setter works alone: setting MakerId leaves DesignerId and ModelId as they
            // were.
            get { return base.Entity == null ? null : Entity.MakerId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => MakerId);
                }
            }
        }
        #endregion
        #region ModelId (string)
        /// <summary>
        /// Sets and gets the ModelId property.
        /// </summary>
        public string ModelId
        {
            // With no entity attached, a bound field reading ModelId gets null and any edit to it
            // is dropped without notice.
            get { return base.Entity == null ? null : Entity.ModelId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.ModelId, value))
                    {
                        Entity.ModelId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ModelId);
                }
            }
        }
        #endregion
        #region IsAssigned (int)
        /// <summary>
        /// Sets and gets the IsAssigned property.
        /// </summary>
        public int IsAssigned
        {
            // Returns 0 with no entity. This setter stores the int as given, with no range check,
            // so -1 or 2 are kept unchanged.
            get { return base.Entity == null ? 0 : Entity.IsAssigned; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.IsAssigned, value))
                    {
                        Entity.IsAssigned = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsAssigned);
                }
            }
        }
        #endregion
        #region AlternativeNumber (string)
        /// <summary>
        /// Sets and gets the AlternativeNumber property.
        /// </summary>
        public string AlternativeNumber
        {
            // AlternativeNumber is a string, so "007" and "7" count as different values and
            // replacing one with the other marks dirty.
            get { return base.Entity == null ? null : Entity.AlternativeNumber; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }
        #endregion
        #region AlternateName (string)
        /// <summary>
        /// Sets and gets the AlternateName property.
        /// </summary>
        public string AlternateName
        {
            // AlternateName is kept apart from ComponentName; writing one does not copy into or
            // clear the other.
            get { return base.Entity == null ? null : Entity.AlternateName; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => AlternateName);
                }
            }
        }
        #endregion
        #region OnlyWithClassCode (int)
        /// <summary>
        /// Sets and gets the OnlyWithClassCode property.
        /// </summary>
        public int OnlyWithClassCode
        {
            // Like IsCritical and IsAssigned, this is an int rather than a bool, so values other
            // than 0 and 1 pass through this setter untouched.
            get { return base.Entity == null ? 0 : Entity.OnlyWithClassCode; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.OnlyWithClassCode, value))
                    {
                        Entity.OnlyWithClassCode = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => OnlyWithClassCode);
                }
            }
        }
        #endregion
        #region AlternateTreeTemplateId (string)
        /// <summary>
        /// Sets and gets the AlternateTreeTemplateId property.
        /// </summary>
        public string AlternateTreeTemplateId
        {
            // A null Entity yields null here too, the same as a request whose template id was
            // never set.
            get { return base.Entity == null ? null : Entity.AlternateTreeTemplateId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.AlternateTreeTemplateId, value))
                    {
                        Entity.AlternateTreeTemplateId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => AlternateTreeTemplateId);
                }
            }
        }
        #endregion
        #region ModuleId (string)
        /// <summary>
        /// Sets and gets the ModuleId property.
        /// </summary>
        public string ModuleId
        {
            // ModuleId follows the same read, compare, store, mark and notify steps; no default
            // value is filled in when it is null.
            get { return base.Entity == null ? null : Entity.ModuleId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.ModuleId, value))
                    {
                        Entity.ModuleId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ModuleId);
                }
            }
        }
        #endregion
        #region IsHDMComponentLinked (bool)
        /// <summary>
        /// Sets and gets the IsHDMComponentLinked property.
        /// </summary>
        public bool IsHDMComponentLinked
        {
            // Defaults to false with no entity. Assigning false then is silent, not even a
            // notification, because the null check comes before the change notice.
            get { return base.Entity == null ? false : Entity.IsHDMComponentLinked; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.IsHDMComponentLinked, value))
                    {
                        Entity.IsHDMComponentLinked = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => IsHDMComponentLinked);
                }
            }
        }
        #endregion
        #region AlternativeType (string)
        /// <summary>
        /// Sets and gets the AlternativeType property.
        /// </summary>
        public string AlternativeType
        {
            // AlternativeType is stored as free text; this setter does not check it against any
            // list of allowed values.
            get { return base.Entity == null ? null : Entity.AlternativeType; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.AlternativeType, value))
                    {
                        Entity.AlternativeType = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => AlternativeType);
                }
            }
        }
        #endregion
        #region EquipmentCategory (string)
        /// <summary>
        /// Sets and gets the EquipmentCategory property.
        /// </summary>
        public string EquipmentCategory
        {
            // As with the other strings, the setter marks dirty only on a real change but notifies
            // on every assignment while an entity is attached.
            get { return base.Entity == null ? null : Entity.EquipmentCategory; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentCategory, value))
                    {
                        Entity.EquipmentCategory = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => EquipmentCategory);
                }
            }
        }
        #endregion
        #region ConditionId (string)
        /// <summary>
        /// Sets and gets the ConditionId property.
        /// </summary>
        public string ConditionId
        {
            // This is the last criterion on the request; it follows the same read-through,
            // compare, store, mark and notify steps as every property above.
            get { return base.Entity == null ? null : Entity.ConditionId; }
            set
            {
                if (base.Entity != null)
                {
                    if (!object.Equals(Entity.ConditionId, value))
                    {
                        Entity.ConditionId = value;
                        base.AddConditionalIsDirty();
                    }
                    base.RaisePropertyChanged(() => ConditionId);
                }
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Delegates with isStartMarkingDirty set to true; the request passed in is handed on to
        /// the base as is.
        /// </summary>
        public SearchComponentsRequestViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.SearchComponentsRequest entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, whereas the constructor that creates its own
        /// request passes true; the last argument is true in both.
        /// </summary>
        public SearchComponentsRequestViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.SearchComponentsRequest entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates to the two-argument overload with isStartMarkingDirty true, which in turn
        /// builds a fresh SearchComponentsRequest.
        /// </summary>
        public SearchComponentsRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }



        /// <summary>
        /// A new, default-initialised SearchComponentsRequest is created per call, so two view
        /// models built this way never share a request object.
        /// </summary>
        public SearchComponentsRequestViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.PlannedMaintenance.SearchComponentsRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Supplies no request and no context at this level; while Entity is null, every getter
        /// above returns its default and every setter ignores the assignment.
        /// </summary>
        public SearchComponentsRequestViewModel()
        {
        }

        #endregion


    }
}
