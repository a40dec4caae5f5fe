/*
 * Exposes a ScheduleTaskDocument entity to the view layer through BaseEntityWrapper, with
 * constructors that either adopt a given entity or create an empty one. Each property reads
 * straight from the wrapped entity and falls back to null or false when no entity is set. Each
 * setter writes through to the entity and calls AddConditionalIsDirty only when the value differs
 * by Object.Equals. While an entity exists, a setter raises PropertyChanged even for an unchanged
 * value; with no entity, setters do nothing at all.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ScheduleTaskDocumentViewModel : BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskDocument>
    {
        #region Constructor Block.
        /// <summary>
        /// The two-argument overloads default isStartMarkingDirty to true.
        /// </summary>
        public ScheduleTaskDocumentViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskDocument entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true) {
        }
        
        public ScheduleTaskDocumentViewModel(EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskDocument entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) {
        }
        
        public ScheduleTaskDocumentViewModel(EvraTo.Framework.Common.Services.INavigationContext context) : this(context, true) {
        }

        /// <summary>
        /// Builds a new empty entity; unlike the entity-taking overload, this passes true as the
        /// third base argument.
        /// </summary>
        public ScheduleTaskDocumentViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTaskDocument(), context, true, isStartMarkingDirty, true) {
        }

        /// <summary>
        /// Runs only the base parameterless constructor and assigns no entity here. If Entity stays
        /// null, every getter below returns null or false and every setter is ignored.
        /// </summary>
        public ScheduleTaskDocumentViewModel()
        {
        }
        #endregion
    }

    #region Property Block.
    public partial class ScheduleTaskDocumentViewModel{
        

        public System.String StdId{
            get
            {
                // The null check lets bindings read the property before an entity is attached
                // without a NullReferenceException.
                return base.Entity != null ? base.Entity.StdId : null;
            }
            set
            {
                // With no entity the assignment is dropped and no PropertyChanged is raised, so
                // the view keeps showing the fallback value.
                if (base.Entity != null)
                {
                    // Object.Equals compares strings by value and treats two nulls as equal.
                    // Assigning null over null, or "A" over "A", therefore skips the dirty mark.
                    if (!System.Object.Equals(base.Entity.StdId, value))
                    {
                        base.Entity.StdId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification fires even when the value was unchanged, so bound views re-read
                    // after every assignment while an entity exists.
                    RaisePropertyChanged(() => this.StdId);
                }
            }		
        }
        
        
        

        public System.String PstId{
            get
            {
                return base.Entity != null ? base.Entity.PstId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.PstId, value))
                    {
                        base.Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }		
        }
        
        
        

        public System.String MlaId{
            get
            {
                return base.Entity != null ? base.Entity.MlaId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.MlaId, value))
                    {
                        base.Entity.MlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaId);
                }
            }		
        }
        
        
        

        public System.String Title{
            get
            {
                return base.Entity != null ? base.Entity.Title : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    if (!System.Object.Equals(base.Entity.Title, value))
                    {
                        base.Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Title);
                }
            }		
        }
        
        
        

        public System.Boolean IsDeleted{
            get
            {
                // The fallback is false rather than null because the property is a non-nullable
                // Boolean.
                return base.Entity != null ? base.Entity.IsDeleted : false ;
            }
            set
            {
                if (base.Entity != null)
                {
                    // The Boolean values are boxed for Object.Equals, which still compares them by
                    // value. Setting true over true leaves the dirty state untouched but still
                    // notifies.
                    if (!System.Object.Equals(base.Entity.IsDeleted, value))
                    {
                        base.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }		
        }
        
        
        

        /// <summary>
        /// The path is stored exactly as given; nothing here validates, trims or normalises it.
        /// </summary>
        public System.String FilePath{
            get
            {
                return base.Entity != null ? base.Entity.FilePath : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // A path differing only in letter case counts as a change, because string
                    // equality here is ordinal and case-sensitive.
                    if (!System.Object.Equals(base.Entity.FilePath, value))
                    {
                        base.Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FilePath);
                }
            }		
        }
        
        
        

        public System.String EttId{
            get
            {
                return base.Entity != null ? base.Entity.EttId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // The same write-through rule applies: only a real change reaches
                    // AddConditionalIsDirty, while notification follows any assignment.
                    if (!System.Object.Equals(base.Entity.EttId, value))
                    {
                        base.Entity.EttId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.EttId);
                }
            }		
        }
        
        
        

        public System.String ThbId{
            get
            {
                return base.Entity != null ? base.Entity.ThbId : null;
            }
            set
            {
                if (base.Entity != null)
                {
                    // Setting an empty string over null counts as a change, since Object.Equals
                    // treats null and empty as different values.
                    if (!System.Object.Equals(base.Entity.ThbId, value))
                    {
                        base.Entity.ThbId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ThbId);
                }
            }		
        }
        
        
        

        public System.Boolean TransferToOffice{
            get
            {
                return base.Entity != null ? base.Entity.TransferToOffice : false ;
            }
            set
            {
                if (base.Entity != null)
                {
                    // This follows the IsDeleted pattern. An unchanged true or false triggers
                    // notification but no dirty mark.
                    if (!System.Object.Equals(base.Entity.TransferToOffice, value))
                    {
                        base.Entity.TransferToOffice = value;
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised after the entity is updated, so handlers reading
                    // TransferToOffice see the new value.
                    RaisePropertyChanged(() => this.TransferToOffice);
                }
            }		
        }
        
        
    }
    #endregion
}
