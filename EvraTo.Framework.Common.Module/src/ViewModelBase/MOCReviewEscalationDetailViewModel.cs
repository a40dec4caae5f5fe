/*
 * Maps review escalation fields straight onto a wrapped MOCReviewEscalationDetail entity for
 * binding. Each setter writes to the entity and calls AddConditionalIsDirty only when the value
 * really changes. PropertyChanged is raised on every write made while an entity is attached.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.ManagementOfChange;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This view model holds review escalation details. Every property reads as null when no entity
    /// is attached, and writes are ignored in that case.
    /// </summary>
    public class MOCReviewEscalationDetailViewModel : BaseEntityWrapper<MOCReviewEscalationDetail>
    {
        #region Properties
        /// <summary>
        /// Each property compares and dirties independently, so changing ModId has no effect on the
        /// other ids.
        /// </summary>
        public string ModId
        {
            get { return this.Entity != null ? this.Entity.ModId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares strings ordinally, so a change of case alone, such as
                    // "ab" to "AB", counts as a change and marks the record dirty.
                    if (!object.Equals(this.Entity.ModId, value))
                    {
                        this.Entity.ModId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.ModId);
                }
            }
        }
        public string MedId
        {
            get { return this.Entity != null ? this.Entity.MedId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MedId, value))
                    {
                        this.Entity.MedId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.MedId);
                }
            }
        }
        public string VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.VesselId);
                }
            }
        }
        /// <summary>
        /// MoaIdStatus and MoaIdEscalationType are separate entity members. Each is compared and
        /// marked dirty on its own.
        /// </summary>
        public string MoaIdStatus
        {
            get { return this.Entity != null ? this.Entity.MoaIdStatus : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MoaIdStatus, value))
                    {
                        this.Entity.MoaIdStatus = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.MoaIdStatus);
                }
            }
        }
        /// <summary>
        /// The comparison uses object.Equals, so a null comment and an empty comment count as
        /// different and switching between them marks the record dirty.
        /// </summary>
        public string Comment
        {
            get { return this.Entity != null ? this.Entity.Comment : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Comment, value))
                    {
                        this.Entity.Comment = value;
                        this.AddConditionalIsDirty();
                    }
                    // The notice is raised after the entity holds the new text, so a handler that
                    // reads Comment sees the updated value.
                    this.RaisePropertyChanged<String>(() => this.Comment);
                }
            }
        }
        public string MoaIdEscalationType
        {
            get { return this.Entity != null ? this.Entity.MoaIdEscalationType : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.MoaIdEscalationType, value))
                    {
                        this.Entity.MoaIdEscalationType = value;
                        this.AddConditionalIsDirty();
                    }
                    // As with the other setters, this notice is raised even when the assigned
                    // value equals the stored one.
                    this.RaisePropertyChanged<String>(() => this.MoaIdEscalationType);
                }
            }
        }
        #endregion
    }
}
