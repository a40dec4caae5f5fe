/*
 * Wraps a UniqueIdentifierSerialNumberDetailRequest entity, exposing OdsGasTypeId, VesselId and
 * EnzId as bindable properties that read from and write to it.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UniqueIdentifierSerialNumberDetailRequestViewModel : BaseEntityWrapper<UniqueIdentifierSerialNumberDetailRequest>
    {
        /// <summary>
        /// All three properties follow one pattern. Getters return null when no entity is wrapped,
        /// and setters do nothing while Entity is null. A differing value is stored and triggers
        /// AddConditionalIsDirty, while PropertyChanged is raised even for an equal value, so bound
        /// views refresh on every assignment.
        /// </summary>
        public string OdsGasTypeId
        {
            get
            {
                return Entity != null ? Entity.OdsGasTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OdsGasTypeId, value))
                    {
                        Entity.OdsGasTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OdsGasTypeId);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string EnzId
        {
            get
            {
                return Entity != null ? Entity.EnzId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EnzId, value))
                    {
                        Entity.EnzId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnzId);
                }
            }
        }

    }
}
