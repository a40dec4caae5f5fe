/*
 * Maps a landing-detail request entity's vessel id, escalation status and display flags straight
 * onto the wrapped MOCLandingDetailRequest for binding. Reads return the type's default and writes
 * are dropped while no entity is attached. A write that changes the stored value calls
 * AddConditionalIsDirty, and every write made while an entity is attached raises PropertyChanged.
 */
using System;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.ManagementOfChange;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// This view model wraps a landing-detail request. Its flags all read as false when no entity
    /// is attached, except IsTemporaryMOC.
    /// </summary>
    public class MOCLandingDetailRequestViewModel : BaseEntityWrapper<MOCLandingDetailRequest>
    {
        #region Properties
        /// <summary>
        /// object.Equals compares the two strings ordinally, so changing "ab" to "AB" marks the
        /// record dirty, while assigning "ab" again does not.
        /// </summary>
        public String VesselId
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
        /// An assignment that does not change the value still raises PropertyChanged, but it does
        /// not mark the record dirty.
        /// </summary>
        public string EscalationStatusId
        {
            get { return this.Entity != null ? this.Entity.EscalationStatusId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EscalationStatusId, value))
                    {
                        this.Entity.EscalationStatusId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<String>(() => this.EscalationStatusId);
                }
            }
        }
        /// <summary>
        /// A missing entity and an entity whose flag is false both read as false, so a binding
        /// cannot tell the two apart.
        /// </summary>
        public bool IsExpiredPermitDetail
        {
            get { return this.Entity != null ? this.Entity.IsExpiredPermitDetail : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsExpiredPermitDetail, value))
                    {
                        this.Entity.IsExpiredPermitDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Boolean>(() => this.IsExpiredPermitDetail);
                }
            }
        }
        /// <summary>
        /// Assigning false while the entity already holds false raises PropertyChanged but leaves
        /// the dirty flag untouched.
        /// </summary>
        public Boolean IsEscalation
        {
            get { return this.Entity != null ? this.Entity.IsEscalation : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsEscalation, value))
                    {
                        this.Entity.IsEscalation = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Boolean>(() => this.IsEscalation);
                }
            }
        }
        /// <summary>
        /// This property keeps the three-state value. Null stays separate from false, and a change
        /// between null and false still marks the record dirty.
        /// </summary>
        public bool? IsTemporaryMOC
        {
            // With no entity attached this reads as null, the same as an attached entity whose
            // value is null.
            get { return this.Entity != null ? this.Entity.IsTemporaryMOC : default(Boolean?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsTemporaryMOC, value))
                    {
                        this.Entity.IsTemporaryMOC = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Nullable<Boolean>>(() => this.IsTemporaryMOC);
                }
            }
        }
        /// <summary>
        /// The value is only stored on the entity; nothing in this class reads it to change any
        /// other property.
        /// </summary>
        public Boolean ShowStakeholderDetail
        {
            get { return this.Entity != null ? this.Entity.ShowStakeholderDetail : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShowStakeholderDetail, value))
                    {
                        this.Entity.ShowStakeholderDetail = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged<Boolean>(() => this.ShowStakeholderDetail);
                }
            }
        }
        #endregion      
    }
}
