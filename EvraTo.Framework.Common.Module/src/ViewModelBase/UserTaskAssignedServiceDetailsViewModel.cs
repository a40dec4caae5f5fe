/*
 * Wraps a UserTaskAssignedServiceDetails entity so an assigned service's joining date, contract
 * length and unit, office names, vessel and status ids can be bound. Each setter does nothing
 * without an entity. Otherwise it writes and calls AddConditionalIsDirty only when the static
 * Equals finds a different value, and it raises PropertyChanged regardless. The getters for the
 * non-nullable DateTime and int properties fall back to defaults when Entity is null, so a view
 * bound before an entity exists reads zero values instead of failing.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class UserTaskAssignedServiceDetailsViewModel : BaseEntityWrapper<UserTaskAssignedServiceDetails>
    {
        #region Properties

        public DateTime JoiningDate
        {
            // With no entity this yields default(DateTime), which is DateTime.MinValue rather than
            // null, because the property is non-nullable.
            get { return Entity == null ? default(DateTime) : Entity.JoiningDate; }
            set
            {
                if (Entity == null) return;

                // The comparison is by ticks, so a joining date that differs only in DateTimeKind
                // is treated as unchanged and keeps its stored Kind.
                if (!Equals(Entity.JoiningDate, value))
                {
                    Entity.JoiningDate = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => JoiningDate);
            }
        }

        public int ContractLength
        {
            // The number carries no unit of its own; ContractLengthUnit is a separate string, and
            // each has its own change check and dirty marking.
            get { return Entity == null ? 0 : Entity.ContractLength; }
            set
            {
                if (Entity == null) return;

                // Both sides box to int, so Equals compares values: setting 12 over 12 skips
                // AddConditionalIsDirty but still raises PropertyChanged.
                if (!Equals(Entity.ContractLength, value))
                {
                    Entity.ContractLength = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ContractLength);
            }
        }

        public string ContractLengthUnit
        {
            get { return Entity?.ContractLengthUnit; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ContractLengthUnit, value))
                {
                    Entity.ContractLengthUnit = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ContractLengthUnit);
            }
        }


        public string PlanningStatusId
        {
            get { return Entity?.PlanningStatusId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PlanningStatusId, value))
                {
                    Entity.PlanningStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PlanningStatusId);
            }
        }

        public string TechOfficeName
        {
            get { return Entity?.TechOfficeName; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.TechOfficeName, value))
                {
                    Entity.TechOfficeName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => TechOfficeName);
            }
        }

        public string MobilisationOfficeName
        {
            get { return Entity?.MobilisationOfficeName; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.MobilisationOfficeName, value))
                {
                    Entity.MobilisationOfficeName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MobilisationOfficeName);
            }
        }

        public string VesselId
        {
            get { return Entity?.VesselId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.VesselId, value))
                {
                    Entity.VesselId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => VesselId);
            }
        }

        public int ServiceActiveStatusId
        {
            // Entity?. lifts the int to int? so that ?? can supply 0 when there is no entity. The
            // result matches the ternary used by ContractLength.
            get { return Entity?.ServiceActiveStatusId ?? 0; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.ServiceActiveStatusId, value))
                {
                    Entity.ServiceActiveStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ServiceActiveStatusId);
            }
        }

        public string CrewStatusId
        {
            get { return Entity?.CrewStatusId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.CrewStatusId, value))
                {
                    Entity.CrewStatusId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CrewStatusId);
            }
        }

        #endregion
    }
}
