/*
 * Presents a crew service entry (vessel, rank, contract length and dates) for binding, with each
 * property passing straight through to the wrapped CrewDebriefingServicePreview. It follows the
 * same wrapper pattern as the detail view model, but has no hooks, callbacks, constructor logic or
 * validation rules of its own. Every value is therefore stored exactly as assigned.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase {
    /// <summary>
    /// Declares no constructor, so the entity comes from the base class. While Entity is null,
    /// every getter returns null and every setter is ignored.
    /// </summary>
    public class CrewDebriefingServicePreviewViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Crew.CrewDebriefingServicePreview> {
        /// <summary>
        /// Setters write through to the entity, mark it dirty only on a real change, and notify on
        /// every assignment while an entity exists.
        /// </summary>
        public string SetId { get { return base.Entity != null ? base.Entity.SetId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.SetId, value)) { base.Entity.SetId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => SetId); } } }
        public string VesselId { get { return base.Entity != null ? base.Entity.VesselId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.VesselId, value)) { base.Entity.VesselId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } } }
        public string VesselName { get { return base.Entity != null ? base.Entity.VesselName : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.VesselName, value)) { base.Entity.VesselName = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselName); } } }
        public string RankId { get { return base.Entity != null ? base.Entity.RankId : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.RankId, value)) { base.Entity.RankId = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => RankId); } } }
        public string RankDescription { get { return base.Entity != null ? base.Entity.RankDescription : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.RankDescription, value)) { base.Entity.RankDescription = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => RankDescription); } } }
        public string RankShortDescription { get { return base.Entity != null ? base.Entity.RankShortDescription : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.RankShortDescription, value)) { base.Entity.RankShortDescription = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => RankShortDescription); } } }
        /// <summary>
        /// Stored as given: the number is not checked against ContractLengthUnit or converted
        /// between units here.
        /// </summary>
        public System.Nullable<int> ContractDays { get { return base.Entity != null ? base.Entity.ContractDays : default(System.Nullable<int>); } set { if (base.Entity != null) { if (!object.Equals(base.Entity.ContractDays, value)) { base.Entity.ContractDays = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => ContractDays); } } }
        public string ContractLengthUnit { get { return base.Entity != null ? base.Entity.ContractLengthUnit : null; } set { if (base.Entity != null) { if (!object.Equals(base.Entity.ContractLengthUnit, value)) { base.Entity.ContractLengthUnit = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => ContractLengthUnit); } } }
        /// <summary>
        /// Unlike CrcDate in the detail view model, these dates keep their time and Kind untouched,
        /// and no rule relates StartDate to EndDate here.
        /// </summary>
        public System.Nullable<System.DateTime> StartDate { get { return base.Entity != null ? base.Entity.StartDate : default(System.Nullable<System.DateTime>); } set { if (base.Entity != null) { if (!object.Equals(base.Entity.StartDate, value)) { base.Entity.StartDate = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => StartDate); } } }
        public System.Nullable<System.DateTime> EndDate { get { return base.Entity != null ? base.Entity.EndDate : default(System.Nullable<System.DateTime>); } set { if (base.Entity != null) { if (!object.Equals(base.Entity.EndDate, value)) { base.Entity.EndDate = value; base.AddConditionalIsDirty(); } RaisePropertyChanged(() => EndDate); } } }
    }
}
