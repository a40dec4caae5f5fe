/*
 * Exposes a FleetVessel record to a bound view through five properties, each reading from and
 * writing to the wrapped Entity supplied by BaseEntityWrapper. Every getter falls back to its
 * type's default while Entity is null, and every setter then drops the value without notifying. A
 * setter writes the entity and calls AddConditionalIsDirty only when object.Equals reports a
 * difference, but it raises PropertyChanged on every call that finds an entity, so re-assigning
 * the same value still notifies the view.
 */
using System;



namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FleetVesselViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.DtoClasses.FleetTypes.FleetVessel>
    {
        #region public Property
        /// <summary>
        /// Strings compare ordinally through object.Equals, so changing "a" to "A" counts as a
        /// change, while setting null over null does not.
        /// </summary>
        public string CoyId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.CoyId : default(string);
            }
            set
            {
                // With no entity the assignment is lost and no notification goes out, so values
                // set before an entity exists are not kept anywhere.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CoyId, value))
                    {
                        this.Entity.CoyId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CoyId);
                }
            }
        }
        public string FltId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.FltId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FltId, value))
                    {
                        this.Entity.FltId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FltId);
                }
            }
        }
        public string FlvId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.FlvId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FlvId, value))
                    {
                        this.Entity.FlvId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FlvId);
                }
            }
        }
        public string VesId
        {
            get
            {
                return (this.Entity != null) ? this.Entity.VesId : default(string);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesId);
                }
            }
        }
        /// <summary>
        /// Vessel is a reference type, so the check relies on Vessel's own Equals; handing back the
        /// same instance after editing its members counts as no change and skips
        /// AddConditionalIsDirty.
        /// </summary>
        public EvraTo.Contracts.DtoClasses.FleetTypes.FleetVesselTypes.Vessel Vessel
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Vessel : default(EvraTo.Contracts.DtoClasses.FleetTypes.FleetVesselTypes.Vessel);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Vessel, value))
                    {
                        this.Entity.Vessel = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Vessel);
                }
            }
        }
        #endregion
    }
}
