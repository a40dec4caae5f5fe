/*
 * Wraps a vessel cost centre record for editing. Each of its three string properties writes
 * through to the entity, marks it dirty only when the value changes, and raises a change
 * notification.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class VesselCostCentreDetailsViewModel : BaseEntityWrapper<VesselCostCentreDetails>
    {
        #region properties

        /// <summary>
        /// With no entity the getter returns null and the setter is ignored. Otherwise
        /// PropertyChanged is raised even when an equal value is assigned, but the record is marked
        /// dirty only on a difference.
        /// </summary>
        public string CostCentreId
        {
            get { return this.Entity != null ? this.Entity.CostCentreId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CostCentreId, value))
                    {
                        this.Entity.CostCentreId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CostCentreId);
                }
            }
        }
        public string CostCentreDescription
        {
            get { return this.Entity != null ? this.Entity.CostCentreDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CostCentreDescription, value))
                    {
                        this.Entity.CostCentreDescription = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CostCentreDescription);
                }
            }
        }
        /// <summary>
        /// Stored and tracked exactly like the other two properties; nothing in this class links it
        /// to CostCentreId.
        /// </summary>
        public string CcvId
        {
            get { return this.Entity != null ? this.Entity.CcvId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CcvId, value))
                    {
                        this.Entity.CcvId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.CcvId);
                }
            }
        }

        #endregion


    }

}
