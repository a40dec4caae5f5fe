/*
 * Wraps a vessel engine specification for editing. The maker, type, power and power unit values
 * each write through to the entity. The record is marked dirty only on a real change, and
 * PropertyChanged is raised whenever an entity exists.
 */
using System;
using System.Linq.Expressions;
using Telerik.Windows.Controls;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using Telerik.Windows.Data;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselEngineSpecificationViewModel : BaseEntityWrapper<EvraTo.DataServices.Shared.Contracts.Vessel.VesselEngineSpecification>
    {
        #region properties

        /// <summary>
        /// With no entity, the getter returns null and the setter does nothing. With one, an equal
        /// value still raises PropertyChanged but leaves the dirty state alone.
        /// </summary>
        public string Maker
        {
            get { return this.Entity != null ? this.Entity.Maker : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Maker, value))
                    {
                        this.Entity.Maker = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Maker);
                }
            }
        }
        public string EngineType
        {
            get { return this.Entity != null ? this.Entity.EngineType : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EngineType, value))
                    {
                        this.Entity.EngineType = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EngineType);
                }
            }
        }
        /// <summary>
        /// Nullable, and null when there is no entity. object.Equals compares the boxed values, so
        /// null over null or 1200 over 1200 counts as unchanged and does not mark the record dirty.
        /// </summary>
        public int? EnginePower
        {
            get { return this.Entity != null ? this.Entity.EnginePower : default(int?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EnginePower, value))
                    {
                        this.Entity.EnginePower = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EnginePower);
                }
            }
        }
        /// <summary>
        /// Held as a separate string; nothing here checks it against EnginePower, so either can be
        /// set without the other.
        /// </summary>
        public string EnginePowerUnit
        {
            get { return this.Entity != null ? this.Entity.EnginePowerUnit : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EnginePowerUnit, value))
                    {
                        this.Entity.EnginePowerUnit = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EnginePowerUnit);
                }
            }
        }

        #endregion
    }
}
