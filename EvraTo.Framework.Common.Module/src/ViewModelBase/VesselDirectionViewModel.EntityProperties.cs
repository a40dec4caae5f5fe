/*
 * Wraps a VesselDirection object as an editable, bindable view model. Each property reads from the
 * wrapped Entity, and each setter writes back only on a real change, then calls
 * AddConditionalIsDirty and RaisePropertyChanged. The constructors all reach the four-argument
 * base constructor, either around a given entity or around a newly created one. An Equals overload
 * compares two wrappers by Id.
 */
using System;
using System.Linq.Expressions;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselDirectionViewModel :BaseEntityWrapper<EvraTo.Contracts.DtoClasses.VesselDirection>
    {
        


        #region Model
        public System.String Description
        {
            // Returns null rather than throwing when no entity is wrapped.
            get { return this.Entity == null ? null : this.Entity.Description; }
            set
            {
                // With no entity the setter drops the value and raises no notification.
                if (this.Entity != null)
                {
                    // Equals here binds to the static object.Equals, so equal strings count as
                    // unchanged: setting "abc" over "abc" skips the write and
                    // AddConditionalIsDirty, yet the notification below still runs.
                    if (!Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        public System.String Id
        {
            get { return this.Entity == null ? null : this.Entity.Id; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Id, value))
                    {
                        this.Entity.Id = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Id);
                }
            }
        }

        #endregion


        #region Constructors

        /// <summary>
        /// Short form that sets isStartMarkingDirty to true.
        /// </summary>
        public VesselDirectionViewModel(EvraTo.Contracts.DtoClasses.VesselDirection entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public VesselDirectionViewModel(EvraTo.Contracts.DtoClasses.VesselDirection entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
        }

        public VesselDirectionViewModel(INavigationContext context) : this(context, true)
        {
        }

        public VesselDirectionViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Contracts.DtoClasses.VesselDirection(), context, true, isStartMarkingDirty)
        {
        }

        public VesselDirectionViewModel() { }


        #endregion

        public bool Equals(VesselDirectionViewModel vm)
        {

            // vm must be non-null because its Id is read directly; two wrappers whose Id values
            // are both null compare equal.
            return object.Equals(vm.Id, Id);

        }
    }
}
