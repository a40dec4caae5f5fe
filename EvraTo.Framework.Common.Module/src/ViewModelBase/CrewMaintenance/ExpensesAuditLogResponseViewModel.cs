using System;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    /// <summary>
    /// ExpensesAuditLogResponseViewModel wraps Model ExpensesAuditLogResponse with indicate-changes, validation.
    /// </summary>

    public partial class ExpensesAuditLogResponseViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.CrewExpenses.ExpensesAuditLogResponse>
    {

        private DateTime? _createdOnFilter;


        public System.DateTime? CreatedOn { get { return (this.Entity == null) ? new System.DateTime?() : this.Entity.CreatedOn; } set { if(this.Entity != null) { if(!Object.Equals(this.Entity.CreatedOn, value)) {this.Entity.CreatedOn = value;this.AddConditionalIsDirty(); }this.RaisePropertyChanged(() => CreatedOn); } } }

      
        private void OnInitialised()
        {
            if (this.Entity != null && CreatedOn.HasValue)
            {
                // Only the date part is kept so filtering matches whole days. No filter is set
                // when CreatedOn has no value.
                CreatedOnFilter = CreatedOn.Value.Date;
                RaisePropertyChanged(() => CreatedOnFilter);
            }
        }

    }
}
