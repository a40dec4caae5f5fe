/*
 * Exposes the Date of an InsuranceClaimLogs entry for binding: it returns null without an Entity,
 * writes and calls AddConditionalIsDirty only when the new value differs, and raises
 * PropertyChanged on each set that finds an entity.
 */
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InsuranceClaimLogsViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.Insurance.InsuranceClaimLogs>
    {
        #region public Property
        public DateTime? Date
        {
            get
            {
                return (this.Entity != null) ? this.Entity.Date : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.Date, value))
                    {
                        this.Entity.Date = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.Date);
                }
            }
        }
        #endregion
    }
}
