/*
 * Wraps a ClientVesselLookupDetail entity to expose its vessel identifier and name for binding.
 * Both properties read through to Entity and return null without one. Setters ignore writes when
 * no entity is attached, mark the wrapper dirty only on a real change, and always raise
 * PropertyChanged.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ClientVesselLookupDetailViewModel : BaseEntityWrapper<ClientVesselLookupDetail>
    {
        /// <summary>
        /// Passes isNew as false and validateOnPropertyChanged as true by position, in the same
        /// order the detail view model names them.
        /// </summary>
        public ClientVesselLookupDetailViewModel(ClientVesselLookupDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public ClientVesselLookupDetailViewModel(ClientVesselLookupDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        public string VesselIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselIdentifier : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselIdentifier, value) == false)
                    {
                        this.Entity.VesselIdentifier = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselIdentifier);
                }
            }
        }

        public string VesselName
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (object.Equals(this.Entity.VesselName, value) == false)
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }
    }
}
