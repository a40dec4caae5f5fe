/*
 * Wraps a vessel office type record for binding, with four string fields that write through to the
 * entity and a selection flag held by the view model itself. Field setters mark the wrapper dirty
 * only on a real change, yet they always notify while an entity exists. The selection flag never
 * touches the entity or the dirty state; instead it notifies listeners through
 * RaiseSelectionChange. Constructors differ only in whether the entity is supplied or created,
 * which they signal to the base through its third argument.
 */
using System;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselOfficeTypeEntityDetailsViewModel : BaseEntityWrapper<VesselOfficeTypeEntityDetails>
    {
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Set stores the value and raises PropertyChanged only when the value differs,
                // returning true in that case. Selecting an already selected item therefore does
                // not fire RaiseSelectionChange.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // The callback is optional; with none assigned, selection changes only notify
                    // bindings.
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
                    // The equality check keeps unchanged writes from flagging the record dirty.
                    // For example, assigning the current DepId again leaves the dirty state
                    // untouched but still raises PropertyChanged below.
                    if (!Equals(this.Entity.DepId, value))
                    {
                        this.Entity.DepId = value;
                        this.AddConditionalIsDirty();
                    }
					
                    this.RaisePropertyChanged(() => this.DepId);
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
        
        public VesselOfficeTypeEntityDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselOfficeTypeEntityDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        
        /// <summary>
        /// Calls the base parameterless constructor without an entity. If the base leaves Entity
        /// null, every field getter returns null and every setter does nothing.
        /// </summary>
        public VesselOfficeTypeEntityDetailsViewModel()
        {}
        
    }
}
