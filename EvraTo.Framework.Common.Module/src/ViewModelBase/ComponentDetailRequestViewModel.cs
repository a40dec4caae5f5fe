/*
 * Wraps a ComponentDetailRequest in a bindable view model whose properties read from and write
 * into the wrapped Entity. Each setter ignores writes while Entity is null and copies a differing
 * value into Entity. It calls AddConditionalIsDirty only after a real change and raises
 * PropertyChanged whenever Entity is not null. The constructors either wrap a supplied request or
 * create an empty one, with isStartMarkingDirty defaulting to true.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq.Expressions;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Contracts.Custom.PlannedMaintenance;

    public class ComponentDetailRequestViewModel : BaseEntityWrapper<ComponentDetailRequest>
    {
        public string SystemAreaId
        {
            get
            {
                return this.Entity?.SystemAreaId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.SystemAreaId, value) == false)
                    {
                        this.Entity.SystemAreaId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }
                      
        public bool IsActive
        {
            get
            {
                // With no entity the flag reads false, so a binding cannot tell a missing entity
                // apart from one whose flag is false.
                return this.Entity?.IsActive ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals boxes both bools and compares their values, so setting true
                    // over true leaves both the entity and the dirty state untouched.
                    if (Object.Equals(this.Entity.IsActive, value) == false)
                    {
                        this.Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notification fires even for an unchanged value, the same as for the
                    // string properties.
                    this.RaisePropertyChanged(() => this.IsActive);
                }
            }
        }
                      
        public string TypeId
        {
            get
            {
                return this.Entity?.TypeId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.TypeId, value) == false)
                    {
                        this.Entity.TypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.TypeId);
                }
            }
        }
                      
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.VesselId, value) == false)
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
                      
        public bool IsReceived
        {
            get
            {
                // Follows the same rule as IsActive: a null Entity reads as false, and writes to
                // it are dropped without any notification.
                return this.Entity?.IsReceived ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (Object.Equals(this.Entity.IsReceived, value) == false)
                    {
                        this.Entity.IsReceived = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.IsReceived);
                }
            }
        }
                      

        /// <summary>
        /// Wraps a request supplied by the caller, with isStartMarkingDirty set to true; the
        /// chained constructor passes false as the third base argument.
        /// </summary>
        public ComponentDetailRequestViewModel(ComponentDetailRequest entity, INavigationContext context) 
            : this(entity, context, true)
        {
        }

        public ComponentDetailRequestViewModel(ComponentDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ComponentDetailRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates the request itself and passes true as the third base argument. Apart from where
        /// the entity comes from, this is the only difference from the entity-taking path.
        /// </summary>
        public ComponentDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComponentDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        // important for XAML designer
        public ComponentDetailRequestViewModel()
        {
        }
    }
}
