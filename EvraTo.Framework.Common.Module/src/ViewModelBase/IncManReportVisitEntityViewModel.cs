/*
 * Exposes each column of an IncManReportVisitDetails record as a bindable property that delegates
 * to the wrapped Entity from BaseEntityWrapper. Every property follows one pattern. The getter
 * falls back to the type's default when no entity is wrapped. The setter writes through, marks the
 * wrapper dirty only on a real change, and raises change notification. A setter called while
 * Entity is null is ignored entirely, with no dirty mark and no notification. The class declares
 * no methods of its own, so loading and saving come from the base wrapper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The generic argument fixes Entity to IncManReportVisitDetails, and each property below
    /// mirrors one member of that record under the same name and type.
    /// </summary>
    public class IncManReportVisitEntityViewModel :
        BaseEntityWrapper<IncManReportVisitDetails>
    {
        #region Properties
        public String ImrId
        {
            get { return this.Entity != null ? this.Entity.ImrId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals compares by value, so assigning the current value again (for
                    // example, the same ID string) skips AddConditionalIsDirty and leaves the
                    // dirty state as it was.
                    if (!Object.Equals(this.Entity.ImrId, value))
                    {
                        this.Entity.ImrId = value; 
                        this.AddConditionalIsDirty();
                    }
                    // Notification is raised even when the value did not change, so bound views
                    // refresh on every assignment as long as an entity is present.
                    RaisePropertyChanged(() => ImrId);
                }
            }
        }
        /// <summary>
        /// Nullable flag with three distinct states; moving from null to false counts as a change
        /// and marks the wrapper dirty.
        /// </summary>
        public Boolean? ImvDeleted
        {
            get { return this.Entity != null ? this.Entity.ImvDeleted : default(Boolean?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ImvDeleted, value))
                    {
                        this.Entity.ImvDeleted = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImvDeleted);
                }
            }
        }
        public String ImvId
        {
            get { return this.Entity != null ? this.Entity.ImvId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ImvId, value))
                    {
                        this.Entity.ImvId = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImvId);
                }
            }
        }
        public String ImvUpdateBy
        {
            get { return this.Entity != null ? this.Entity.ImvUpdateBy : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ImvUpdateBy, value))
                    {
                        this.Entity.ImvUpdateBy = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImvUpdateBy);
                }
            }
        }
        public DateTime? ImvUpdatedOn
        {
            get { return this.Entity != null ? this.Entity.ImvUpdatedOn : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ImvUpdatedOn, value))
                    {
                        this.Entity.ImvUpdatedOn = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImvUpdatedOn);
                }
            }
        }
        public Int16? ImvVisitNo
        {
            get { return this.Entity != null ? this.Entity.ImvVisitNo : default(Int16?); }
            set
            {
                if (this.Entity != null)
                {
                    // Both nullable operands are boxed before comparison. For example, 3 against 3
                    // compares equal and marks nothing, while null against 3 differs and marks
                    // dirty.
                    if (!Object.Equals(this.Entity.ImvVisitNo, value))
                    {
                        this.Entity.ImvVisitNo = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImvVisitNo);
                }
            }
        }
        public DateTime? ImvVisitOn
        {
            get { return this.Entity != null ? this.Entity.ImvVisitOn : default(DateTime?); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ImvVisitOn, value))
                    {
                        this.Entity.ImvVisitOn = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ImvVisitOn);
                }
            }
        }
        public Guid Rowguid
        {
            get { return this.Entity != null ? this.Entity.Rowguid : default(Guid); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Rowguid, value))
                    {
                        this.Entity.Rowguid = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rowguid);
                }
            }
        }
        /// <summary>
        /// Object.Equals defers to the entity type's own Equals, so assigning another report object
        /// that compares equal to the current one does not mark the wrapper dirty.
        /// </summary>
        public IncManReportEntity IncManReport
        {
            get { return this.Entity != null ? this.Entity.IncManReport : default(IncManReportEntity); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IncManReport, value))
                    {
                        this.Entity.IncManReport = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncManReport);
                }
            }
        }
        /// <summary>
        /// Unlike the nullable members, this getter yields false when no entity is wrapped, so a
        /// missing entity reads the same as an explicit false.
        /// </summary>
        public bool ByPassAutoAuditing
        {
            get { return this.Entity != null ? this.Entity.ByPassAutoAuditing : default(bool); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.ByPassAutoAuditing, value))
                    {
                        this.Entity.ByPassAutoAuditing = value; 
                        this.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ByPassAutoAuditing);
                }
            }
        }
        #endregion

        #region Methods

        #endregion

    }
}
