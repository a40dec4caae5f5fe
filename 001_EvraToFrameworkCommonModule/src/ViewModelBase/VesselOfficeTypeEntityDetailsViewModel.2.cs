using System;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a vessel office type record and adds a selection flag that lives only on the view
    /// model. Selecting never writes to the record or marks it dirty.
    /// </summary>
    public class VesselOfficeTypeEntityDetailsViewModel : BaseEntityWrapper<VesselOfficeTypeEntityDetails>
    {

        /// <summary>
        /// This is a public field, so any assignment replaces the previous handler. It may be null,
        /// which is why it is checked before each call.
        /// </summary>
        public Action RaiseSelectionChange;
        private bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set returns true only when the value actually changed, and it raises the
                // property change notice itself. The callback therefore fires once per real
                // change, not on repeated assignments of the same value.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    if (RaiseSelectionChange != null)
                    {
                        RaiseSelectionChange();
                    }
                }
           }
        }

        public string DepId
        {
            get
            {
                return this.Entity?.DepId;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Skipping equal values keeps the record clean when a binding writes back the
                    // value it just read.
                    if (!Equals(this.Entity.DepId, value))
                    {
                        this.Entity.DepId = value;
                        this.AddConditionalIsDirty();
                    }
					
                    // This is raised whenever a record is wrapped, even when nothing changed.
                    this.RaisePropertyChanged(() => this.DepId);
                }
            }
        }
        public bool? VotDeleted
        {
            get
            {
                return this.Entity?.VotDeleted;
            }
            set
            {
                if (this.Entity != null)
                {
                    // For nullable flags, null equals null but differs from false. Clearing a
                    // false value to null therefore marks the record dirty.
                    if (!Equals(this.Entity.VotDeleted, value))
                    {
                        this.Entity.VotDeleted = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VotDeleted);
                }
            }
        }
        public string VotDesc
        {
            get
            {
                return this.Entity?.VotDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VotDesc, value))
                    {
                        this.Entity.VotDesc = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VotDesc);
                }
            }
        }
        public string VotId
        {
            get
            {
                return this.Entity?.VotId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VotId, value))
                    {
                        this.Entity.VotId = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VotId);
                }
            }
        }
        public bool? VotPrimary
        {
            get
            {
                return this.Entity?.VotPrimary;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VotPrimary, value))
                    {
                        this.Entity.VotPrimary = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VotPrimary);
                }
            }
        }
        public int? VotSequence
        {
            get
            {
                return this.Entity?.VotSequence;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VotSequence, value))
                    {
                        this.Entity.VotSequence = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VotSequence);
                }
            }
        }
        public string VotUpdateBy
        {
            get
            {
                return this.Entity?.VotUpdateBy;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VotUpdateBy, value))
                    {
                        this.Entity.VotUpdateBy = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VotUpdateBy);
                }
            }
        }
        public DateTime VotUpdatedOn
        {
            get
            {
                // With no record wrapped this reads as DateTime.MinValue.
                return this.Entity?.VotUpdatedOn ?? default(DateTime);
            }
            set
            {
                if (this.Entity != null)
                {
                    // DateTime equality ignores Kind, so a value differing only in Kind is not
                    // stored.
                    if (!Equals(this.Entity.VotUpdatedOn, value))
                    {
                        this.Entity.VotUpdatedOn = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.VotUpdatedOn);
                }
            }
        }
        
        public VesselOfficeTypeEntityDetailsViewModel(VesselOfficeTypeEntityDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        
        public VesselOfficeTypeEntityDetailsViewModel(VesselOfficeTypeEntityDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        
        public VesselOfficeTypeEntityDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        
        /// <summary>
        /// This creates a new record; the third base argument is true only on this path.
        /// </summary>
        public VesselOfficeTypeEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselOfficeTypeEntityDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        
        /// <summary>
        /// This implicitly calls the base parameterless constructor, so no record, context or
        /// dirty-tracking flag is passed along.
        /// </summary>
        public VesselOfficeTypeEntityDetailsViewModel()
        {}
        
    }
}
