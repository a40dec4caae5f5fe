/*
 * Exposes each field of a wrapped VesselInspectionMenuItem entity as a bindable property by
 * forwarding reads and writes to the Entity object held by the base wrapper. When no entity is
 * set, every getter returns null for strings and 0 or false for numbers and flags, and every
 * setter ignores the write. A write that changes the stored value first updates the entity and
 * then calls AddConditionalIsDirty; a write of an equal value skips both steps. In either case the
 * property's change notification is raised last, so listeners already see the new entity value.
 * The constructors either wrap a given entity as existing (isNew false) or create a fresh entity
 * marked as new.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Using Directives

    using System;
    using System.Linq.Expressions;
    using EvraTo.DataServices.Shared.Contracts.Vessel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    #endregion

    /// <summary>
    /// ViewModel for the <see cref="VesselInspectionMenuItem"/> entity type
    /// </summary>
    public partial class VesselInspectionMenuItemViewModel : BaseEntityWrapper<VesselInspectionMenuItem>
    {
        #region Public Properties
    
        /// <summary>
        /// UI Binding for the InspectionId
        /// </summary>
        public String InspectionId
        {
            // With no entity the getter yields null instead of throwing, so a binding evaluated
            // before an entity is attached simply shows an empty value.
            get { return Entity != null ? Entity.InspectionId : null; }
            set
            {
                // Writes made while Entity is null are dropped with no notification, so a value
                // entered in the UI at that moment is lost rather than stored.
                if (Entity != null)
                {
                    // Object.Equals compares strings by content and case-sensitively: "ABC" over
                    // "ABC" skips the write and the dirty call, while "abc" over "ABC" counts as a
                    // change.
                    if (!Object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        // Reached only for a real change, and only after the entity already holds
                        // the new value.
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the value changed, so a binding that pushed an equal
                    // value still receives a refresh notification.
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        /// <summary>
        /// UI Binding for the InspectionTypeId
        /// </summary>
        public String InspectionTypeId
        {
            get { return Entity != null ? Entity.InspectionTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    // Null and the empty string are not equal to Object.Equals, so clearing a null
                    // InspectionTypeId to "" is treated as a change and reaches
                    // AddConditionalIsDirty.
                    if (!Object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        // Placing this inside the inequality check keeps repeated identical writes
                        // from the UI from being treated as edits.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }

        /// <summary>
        /// UI Binding for the InspectionTypeName
        /// </summary>
        public String InspectionTypeName
        {
            get { return Entity != null ? Entity.InspectionTypeName : null; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals(null, null) is true, so writing null over a null name performs
                    // no assignment and only raises the notification below.
                    if (!Object.Equals(Entity.InspectionTypeName, value))
                    {
                        Entity.InspectionTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionTypeName);
                }
            }
        }

        /// <summary>
        /// UI Binding for the Location
        /// </summary>
        public String Location
        {
            get { return Entity != null ? Entity.Location : null; }
            set
            {
                if (Entity != null)
                {
                    // Whitespace is significant in the comparison: "Dock" replaced by "Dock " is a
                    // change and is stored exactly as given, with no trimming here.
                    if (!Object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }

        /// <summary>
        /// UI Binding for the CompanyName
        /// </summary>
        public String CompanyName
        {
            get { return Entity != null ? Entity.CompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyName, value))
                    {
                        // The entity is modified in place, so any other holder of the same
                        // VesselInspectionMenuItem instance sees the new company name too.
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyName);
                }
            }
        }

        /// <summary>
        /// UI Binding for the VesselId
        /// </summary>
        public String VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        // The entity is updated before the notification at the end of the block,
                        // so handlers reading VesselId see the new value, not the old one.
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// UI Binding for the VesselAge
        /// </summary>
        public String VesselAge
        {
            // VesselAge is held as text, so nothing here parses or range-checks it; "12" and "012"
            // compare as different values and both mark a change.
            get { return Entity != null ? Entity.VesselAge : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselAge, value))
                    {
                        Entity.VesselAge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselAge);
                }
            }
        }

        /// <summary>
        /// UI Binding for the VesselType
        /// </summary>
        public String VesselType
        {
            get { return Entity != null ? Entity.VesselType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselType, value))
                    {
                        // The assignment and the dirty call happen together, so the entity and the
                        // change tracking stay in step for every property in this class.
                        Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselType);
                }
            }
        }

        /// <summary>
        /// UI Binding for the VesselName
        /// </summary>
        public String VesselName
        {
            get { return Entity != null ? Entity.VesselName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        /// <summary>
        /// UI Binding for the Overdue
        /// </summary>
        public Int32 Overdue
        {
            // Int32 properties fall back to default(Int32), which is 0, so a missing entity reads
            // the same as an item whose Overdue count is really 0.
            get { return Entity != null ? Entity.Overdue : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    // Both Int32 values are boxed before Object.Equals, which still compares them
                    // by value: writing 3 over 3 skips the dirty call, writing 4 over 3 takes it.
                    if (!Object.Equals(Entity.Overdue, value))
                    {
                        Entity.Overdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Overdue);
                }
            }
        }

        /// <summary>
        /// UI Binding for the Outstanding
        /// </summary>
        public Int32 Outstanding
        {
            get { return Entity != null ? Entity.Outstanding : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    // No range check is applied, so negative or any other Int32 values pass
                    // straight to the entity.
                    if (!Object.Equals(Entity.Outstanding, value))
                    {
                        Entity.Outstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Outstanding);
                }
            }
        }

        /// <summary>
        /// UI Binding for the Cleared
        /// </summary>
        public Int32 Cleared
        {
            get { return Entity != null ? Entity.Cleared : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Cleared, value))
                    {
                        // Only this one count changes; nothing in this setter adjusts Total or the
                        // other counts to keep them consistent.
                        Entity.Cleared = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Cleared);
                }
            }
        }

        /// <summary>
        /// UI Binding for the Total
        /// </summary>
        public Int32 Total
        {
            get { return Entity != null ? Entity.Total : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    // Total is stored as given; this setter does not recompute it from Overdue,
                    // Outstanding or Cleared, so any relation between them must be kept by the
                    // caller.
                    if (!Object.Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Total);
                }
            }
        }

        /// <summary>
        /// UI Binding for the OMAId
        /// </summary>
        public String OMAId
        {
            get { return Entity != null ? Entity.OMAId : null; }
            set
            {
                if (Entity != null)
                {
                    // OMAId follows the same string rules as the other text fields:
                    // case-sensitive, null differs from empty.
                    if (!Object.Equals(Entity.OMAId, value))
                    {
                        Entity.OMAId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OMAId);
                }
            }
        }

        /// <summary>
        /// UI Binding for the ActionCode
        /// </summary>
        public String ActionCode
        {
            get { return Entity != null ? Entity.ActionCode : null; }
            set
            {
                if (Entity != null)
                {
                    // An ActionCode differing only in letter case is treated as a new value and
                    // marks a change.
                    if (!Object.Equals(Entity.ActionCode, value))
                    {
                        Entity.ActionCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ActionCode);
                }
            }
        }

        /// <summary>
        /// UI Binding for the LinkedDefectCount
        /// </summary>
        public Int32 LinkedDefectCount
        {
            // With no entity attached the linked defect count reads 0, the same as an item with no
            // linked defects.
            get { return Entity != null ? Entity.LinkedDefectCount : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    // Writing the same count again, for example 2 over 2, leaves change tracking
                    // untouched but still notifies the binding.
                    if (!Object.Equals(Entity.LinkedDefectCount, value))
                    {
                        Entity.LinkedDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedDefectCount);
                }
            }
        }

        /// <summary>
        /// UI Binding for the IsRootAndDirectClauseMandatory
        /// </summary>
        public Boolean IsRootAndDirectClauseMandatory
        {
            // Boolean properties fall back to default(Boolean), which is false, when no entity is
            // set.
            get { return Entity != null ? Entity.IsRootAndDirectClauseMandatory : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    // Toggling true to false or back is a change; setting the flag to its current
                    // value is not.
                    if (!Object.Equals(Entity.IsRootAndDirectClauseMandatory, value))
                    {
                        Entity.IsRootAndDirectClauseMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsRootAndDirectClauseMandatory);
                }
            }
        }

        /// <summary>
        /// UI Binding for the TplId
        /// </summary>
        public String TplId
        {
            get { return Entity != null ? Entity.TplId : null; }
            set
            {
                if (Entity != null)
                {
                    // TplId is compared and stored as given; no format check or lookup is done
                    // here.
                    if (!Object.Equals(Entity.TplId, value))
                    {
                        Entity.TplId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TplId);
                }
            }
        }

        /// <summary>
        /// UI Binding for the Status
        /// </summary>
        public String Status
        {
            // This Status is the wrapped entity's own text and is read and written directly with
            // no translation.
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        // The new status replaces the old one in place; the previous value is not
                        // kept anywhere in this class.
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// UI Binding for the CompanyId
        /// </summary>
        public String CompanyId
        {
            get { return Entity != null ? Entity.CompanyId : null; }
            set
            {
                if (Entity != null)
                {
                    // CompanyId and CompanyName are separate fields; changing one here does not
                    // update the other.
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompanyId);
                }
            }
        }

        /// <summary>
        /// UI Binding for the TotalRecords
        /// </summary>
        public Int32 TotalRecords
        {
            // TotalRecords reads 0 when no entity is set, so a consumer cannot tell a missing
            // entity from an empty result by this value alone.
            get { return Entity != null ? Entity.TotalRecords : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        /// <summary>
        /// UI Binding for the IsInspectionOverdue
        /// </summary>
        public Boolean IsInspectionOverdue
        {
            get { return Entity != null ? Entity.IsInspectionOverdue : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    // IsInspectionOverdue is a separate flag from the Overdue count; setting one
                    // leaves the other as it was.
                    if (!Object.Equals(Entity.IsInspectionOverdue, value))
                    {
                        Entity.IsInspectionOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInspectionOverdue);
                }
            }
        }

        /// <summary>
        /// UI Binding for the RequiredDocumentTypes
        /// </summary>
        public String RequiredDocumentTypes
        {
            get { return Entity != null ? Entity.RequiredDocumentTypes : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RequiredDocumentTypes, value))
                    {
                        // RequiredDocumentTypes is a single string; any list structure inside it
                        // is neither parsed nor validated by this setter.
                        Entity.RequiredDocumentTypes = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredDocumentTypes);
                }
            }
        }

        /// <summary>
        /// UI Binding for the IsDeleted
        /// </summary>
        public Boolean IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(Boolean); }
            set
            {
                if (Entity != null)
                {
                    // Setting IsDeleted to true only changes the flag and goes through change
                    // tracking; nothing in this setter removes the item.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// UI Binding for the TotalFindingCount
        /// </summary>
        public Int32 TotalFindingCount
        {
            // TotalFindingCount reads 0 when no entity is attached.
            get { return Entity != null ? Entity.TotalFindingCount : default(Int32); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TotalFindingCount, value))
                    {
                        // This count is stored independently of LinkedDefectCount; neither setter
                        // updates the other.
                        Entity.TotalFindingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TotalFindingCount);
                }
            }
        }

        /// <summary>
        /// UI Binding for the InspectionRequiredDateTypeDetail
        /// </summary>
        public String InspectionRequiredDateTypeDetail
        {
            get { return Entity != null ? Entity.InspectionRequiredDateTypeDetail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.InspectionRequiredDateTypeDetail, value))
                    {
                        // As for every other property in this class, the dirty call follows the
                        // assignment and is skipped when Object.Equals finds the old and new
                        // values equal.
                        Entity.InspectionRequiredDateTypeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionRequiredDateTypeDetail);
                }
            }
        }

        #endregion

        #region Constructors
		
        /// <summary>
        /// Constructor for VesselInspectionMenuItem ViewModel.
        /// </summary>
        /// <param name="entity">Initialize ViewModel with this Entity</param>
        /// <param name="context">Context</param>        
        public VesselInspectionMenuItemViewModel(VesselInspectionMenuItem entity, INavigationContext context) : this(entity, context, isStartMarkingDirty: true) { }
        
        /// <summary>
        /// Constructor for VesselInspectionMenuItem ViewModel.
        /// </summary>
        /// <param name="entity">Initialize ViewModel with this Entity</param>
        /// <param name="context">Context</param>
        /// <param name="isStartMarkingDirty">Whether to mark ViewModel dirty when a change occurs.</param>
        public VesselInspectionMenuItemViewModel(VesselInspectionMenuItem entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true) { }
        
        
        /// <summary>
        /// Constructor for VesselInspectionMenuItem ViewModel.
        /// </summary>
        /// <param name="context">Context</param>
        public VesselInspectionMenuItemViewModel(INavigationContext context) : this(context, isStartMarkingDirty: true) { }

        /// <summary>
        /// Constructor for VesselInspectionMenuItem ViewModel.
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="isStartMarkingDirty">Whether to mark ViewModel dirty when a change occurs.</param>
        public VesselInspectionMenuItemViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new VesselInspectionMenuItem(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true) { }
        

        /// <summary>
        /// Default Constructor
        /// </summary>
        public VesselInspectionMenuItemViewModel() : base() {}

		#endregion
    }
}
