/*
 * Adds two nullable fields of a JSAComponentDetail to its wrapper. Reads return null while no
 * entity is attached. Writes go to the entity and call AddConditionalIsDirty only when the value
 * differs, then notify bindings.
 */
using System;

using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSAComponentDetailViewModel : BaseEntityWrapper<JSAComponentDetail>
    {
        public bool? IsCritical
        {
            get { return this.Entity == null ? null : this.Entity.IsCritical; }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed nullables by value, so null against null,
                    // or the same date, counts as unchanged and skips the dirty call.
                    if (!object.Equals(this.Entity.IsCritical, value))
                    {
                        this.Entity.IsCritical = value;
                        this.AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged; with no entity the whole setter
                    // does nothing, including this notification.
                    this.RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }

        public DateTime? ReportWorkDoneDate
        {
            get { return this.Entity == null ? null : this.Entity.ReportWorkDoneDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportWorkDoneDate, value))
                    {
                        this.Entity.ReportWorkDoneDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportWorkDoneDate);
                }
            }
        }
    }
}
