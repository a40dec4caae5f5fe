/*
 * Presents a LoadDisPortOperation's vessel, port and cargo description strings as bindable
 * properties backed directly by the wrapped entity. A setter updates the entity and calls
 * AddConditionalIsDirty only when the value differs, then notifies listeners in either case. A
 * null entity makes reads return null and writes vanish.
 */
#nullable disable
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class LoadDisPortOperationViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.LoadDisPortOperation>
    {
        #region Properties
        public string VesselId
        {
            get => this.Entity?.VesselId;
            set
            {
                // With no entity, the assignment is lost silently, with no dirty mark and no
                // notification.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string PortId
        {
            get => this.Entity?.PortId;
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.PortId, value))
                    {
                        this.Entity.PortId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PortId);
                }
            }
        }

        public string CargoDescription
        {
            get => this.Entity?.CargoDescription;
            set
            {
                if (this.Entity != null)
                {
                    // A null and an empty CargoDescription are different values here, so replacing
                    // null with "" marks the entity dirty.
                    if (!object.Equals(this.Entity.CargoDescription, value))
                    {
                        this.Entity.CargoDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CargoDescription);
                }
            }
        }

        #endregion

        #region Constructors
        public LoadDisPortOperationViewModel(LoadDisPortOperation entity, INavigationContext context) : this(entity, context, true) { }
        public LoadDisPortOperationViewModel(LoadDisPortOperation entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty) { }

        public LoadDisPortOperationViewModel(INavigationContext context) : this(context, true) { }
        /// <summary>
        /// Builds a new LoadDisPortOperation and passes true as the base's third argument;
        /// entity-taking overloads pass false, and both two-argument forms default
        /// isStartMarkingDirty to true.
        /// </summary>
        public LoadDisPortOperationViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new LoadDisPortOperation(), context, true, isStartMarkingDirty) { }

        /// <summary>
        /// Hands no entity to the base, leaving the properties inert unless one is set there.
        /// </summary>
        public LoadDisPortOperationViewModel()
        {

        }
        #endregion

    }
}
