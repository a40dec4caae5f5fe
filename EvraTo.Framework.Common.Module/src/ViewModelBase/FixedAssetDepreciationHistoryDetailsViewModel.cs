/*
 * Wraps a FixedAssetDepreciationHistoryDetails for binding and adds an Action label derived from
 * IsCommit. Settable properties forward to Entity: with none, reads return null or false and
 * writes are ignored. With one, a changed value is written and AddConditionalIsDirty is called,
 * and RaisePropertyChanged runs on every write. Action reads IsCommit each time it is asked and
 * has no setter.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FixedAssetDepreciationHistoryDetailsViewModel : BaseEntityWrapper<FixedAssetDepreciationHistoryDetails>
	{
		public string AccountingCompanyId
		{
			get
			{
				return Entity != null ? Entity.AccountingCompanyId : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.AccountingCompanyId != value)
					{					   
                        Entity.AccountingCompanyId = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AccountingCompanyId);
				}
			}
		}
		public DateTime? DepreciationDate
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.DepreciationDate;
			}
			set 
			{
				if (Entity != null)
				{
					// This is a nullable date comparison: two nulls are equal, null and a date
					// differ, and dates compare by ticks regardless of Kind.
					if (Entity.DepreciationDate != value)
					{					   
                        Entity.DepreciationDate = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => DepreciationDate);
				}
			}
		}
		public bool IsCommit
		{
			get
			{
				// Defaults to false when Entity is null, which Action then shows as a dry run.
				return Entity != null ? Entity.IsCommit : default(bool);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.IsCommit != value)
					{					   
                        Entity.IsCommit = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => IsCommit);
				}
			}
		}
		public string EIDID
		{
			get
			{
				return Entity != null ? Entity.EIDID : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.EIDID != value)
					{					   
                        Entity.EIDID = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => EIDID);
				}
			}
		}
		public string ProcessedBy
		{
			get
			{
				return Entity != null ? Entity.ProcessedBy : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.ProcessedBy != value)
					{					   
                        Entity.ProcessedBy = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProcessedBy);
				}
			}
		}
		public DateTime? ProcessedOn
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.ProcessedOn;
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.ProcessedOn != value)
					{					   
                        Entity.ProcessedOn = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ProcessedOn);
				}
			}
		}
        /// <summary>
        /// IsCommit true gives "Commit" and false gives "Dry Run". With no Entity, IsCommit reads
        /// false, so the label is "Dry Run". The IsCommit setter raises only its own name, not
        /// Action.
        /// </summary>
        public string Action
        {
            get
            {
                if (IsCommit)
                    return "Commit";
                else
                    return "Dry Run";
            }
        }
    }
   
}
