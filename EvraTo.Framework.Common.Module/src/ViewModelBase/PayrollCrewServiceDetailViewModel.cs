/*
 * Exposes a PayrollCrewServiceDetail entity as bindable properties, pairing each property with a
 * field on the wrapped entity. Getters return null or false while no entity is wrapped. Setters do
 * nothing in that case; otherwise they write the value, mark the wrapper dirty only when the value
 * changed, and raise a change notification. Status is a read-only label derived from StatusId.
 */
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PayrollCrewServiceDetailViewModel : BaseEntityWrapper<PayrollCrewServiceDetail>
    {
        /// <summary>
        /// Every setter follows one pattern: object.Equals compares the old and new values, so
        /// setting a property to its current value leaves the dirty state untouched but still
        /// raises PropertyChanged. With a null Entity the assignment is dropped silently and no
        /// notification is sent.
        /// </summary>
        public string CrewId { get { return Entity == null ? null : Entity.CrewId; } set { if (Entity != null) { if (!object.Equals(Entity.CrewId, value)) { Entity.CrewId = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => CrewId); } } } 
        public string SetId { get { return Entity == null ? null : Entity.SetId; } set { if (Entity != null) { if (!object.Equals(Entity.SetId, value)) { Entity.SetId = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => SetId); } } } 
        public string RankId { get { return Entity == null ? null : Entity.RankId; } set { if (Entity != null) { if (!object.Equals(Entity.RankId, value)) { Entity.RankId = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => RankId); } } } 
        public string RankShortCode { get { return Entity == null ? null : Entity.RankShortCode; } set { if (Entity != null) { if (!object.Equals(Entity.RankShortCode, value)) { Entity.RankShortCode = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => RankShortCode); } } } 
        public string RankDescription { get { return Entity == null ? null : Entity.RankDescription; } set { if (Entity != null) { if (!object.Equals(Entity.RankDescription, value)) { Entity.RankDescription = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => RankDescription); } } } 
        /// <summary>
        /// Dates stay nullable end to end, so clearing a date in the UI stores null on the entity
        /// rather than a default date.
        /// </summary>
        public Nullable<System.DateTime> StartDate { get { return Entity == null ? null : Entity.StartDate; } set { if (Entity != null) { if (!object.Equals(Entity.StartDate, value)) { Entity.StartDate = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => StartDate); } } } 
        public Nullable<System.DateTime> EndDate { get { return Entity == null ? null : Entity.EndDate; } set { if (Entity != null) { if (!object.Equals(Entity.EndDate, value)) { Entity.EndDate = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => EndDate); } } } 
        /// <summary>
        /// Bool properties fall back to false without an entity, which a binding cannot tell apart
        /// from a real false value.
        /// </summary>
        public bool IsActiveStatus { get { return Entity == null ? false : Entity.IsActiveStatus; } set { if (Entity != null) { if (!object.Equals(Entity.IsActiveStatus, value)) { Entity.IsActiveStatus = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => IsActiveStatus); } } } 
        public string StatusId { get { return Entity == null ? null : Entity.StatusId; } set { if (Entity != null) { if (!object.Equals(Entity.StatusId, value)) { Entity.StatusId = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => StatusId); } } } 
        /// <summary>
        /// The nullable float is boxed before comparison, so null and null count as equal and a set
        /// from null to null does not mark the wrapper dirty.
        /// </summary>
        public Nullable<float> OnboardDays { get { return Entity == null ? null : Entity.OnboardDays; } set { if (Entity != null) { if (!object.Equals(Entity.OnboardDays, value)) { Entity.OnboardDays = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => OnboardDays); } } } 
        public string VesselId { get { return Entity == null ? null : Entity.VesselId; } set { if (Entity != null) { if (!object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => VesselId); } } } 
        public bool IsOverDue { get { return Entity == null ? false : Entity.IsOverDue; } set { if (Entity != null) { if (!object.Equals(Entity.IsOverDue, value)) { Entity.IsOverDue = value; AddConditionalIsDirty(); }; RaisePropertyChanged(() => IsOverDue); } } } 

        /// <summary>
        /// Status has no setter and is recomputed from StatusId on every read.
        /// </summary>
        public string Status
        {
            get
            {
                // The CrewStatus enumeration turns the stored key in StatusId into its display
                // item.
                return EnumsHelper.GetEnumItemFromKeyValue(typeof(CrewStatus), StatusId);
            }
        }

        /// <summary>
        /// The entity and navigation context go straight to the base wrapper. This constructor sets
        /// no field or property of its own.
        /// </summary>
        public PayrollCrewServiceDetailViewModel(PayrollCrewServiceDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
