/*
 * Wraps a ComplianceVesselDetailResponse entity with three pass-through properties that read the
 * entity and write back only when one is present. Without an entity, VesselSetupId reads 0 and
 * both notification values read null. Each setter flags the object dirty only when Object.Equals
 * finds a change (assigning null over null leaves it clean), yet still raises the change
 * notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew.Generated
{
    /// <summary>
    /// ComplianceVesselDetailResponseViewModel wraps Model ComplianceVesselDetailResponse with indicate-changes, validation.
    /// </summary>
    public partial class ComplianceVesselDetailResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.DataServiceContracts.Custom.Crew.ComplianceVesselDetailResponse>
    {
        public long VesselSetupId { get { return (this.Entity == null) ? 0 : this.Entity.VesselSetupId; } set { if(this.Entity != null) { if(!Object.Equals(this.Entity.VesselSetupId, value)) {this.Entity.VesselSetupId = value;this.AddConditionalIsDirty(); }this.RaisePropertyChanged(() => VesselSetupId); } } }
        public int? LmsNotification1 { get { return (this.Entity == null) ? default(int?) : this.Entity.LmsNotification1; } set { if(this.Entity != null) { if(!Object.Equals(this.Entity.LmsNotification1, value)) {this.Entity.LmsNotification1 = value;this.AddConditionalIsDirty(); }this.RaisePropertyChanged(() => LmsNotification1); } } }
        public int? LmsNotification2 { get { return (this.Entity == null) ? default(int?) : this.Entity.LmsNotification2; } set { if(this.Entity != null) { if(!Object.Equals(this.Entity.LmsNotification2, value)) {this.Entity.LmsNotification2 = value;this.AddConditionalIsDirty(); }this.RaisePropertyChanged(() => LmsNotification2); } } }

    }
}
