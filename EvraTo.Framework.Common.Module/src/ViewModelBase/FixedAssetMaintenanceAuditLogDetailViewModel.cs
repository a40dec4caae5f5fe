/*
 * Wraps a FixedAssetMaintenanceAuditLogDetail for binding and forwards four strings and two
 * nullable dates. With no Entity, reads return null and writes are dropped without notification.
 * With one, a differing value is stored and AddConditionalIsDirty is called. RaisePropertyChanged
 * follows every write regardless of change.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class FixedAssetMaintenanceAuditLogDetailViewModel : BaseEntityWrapper<FixedAssetMaintenanceAuditLogDetail>
	{

		public string ActionMessage
		{
			get
			{
				return Entity != null ? Entity.ActionMessage : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					// A value equal to the stored one leaves Entity untouched but still raises the
					// change for ActionMessage.
					if (Entity.ActionMessage != value)
					{					   
                        Entity.ActionMessage = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ActionMessage);
				}
			}
		}
		public string Event
		{
			get
			{
				return Entity != null ? Entity.Event : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					// Event text is compared ordinally and case-sensitively when deciding whether
					// to store the value.
					if (Entity.Event != value)
					{					   
                        Entity.Event = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Event);
				}
			}
		}
		public string UpdatedBy
		{
			get
			{
				return Entity != null ? Entity.UpdatedBy : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.UpdatedBy != value)
					{					   
                        Entity.UpdatedBy = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatedBy);
				}
			}
		}
		public string UpdatorRole
		{
			get
			{
				return Entity != null ? Entity.UpdatorRole : default(string);
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.UpdatorRole != value)
					{					   
                        Entity.UpdatorRole = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => UpdatorRole);
				}
			}
		}
		public DateTime? LogDate
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.LogDate;
			}
			set 
			{
				if (Entity != null)
				{
					// This is a lifted comparison on DateTime?: null against null is unchanged,
					// and dates compare by ticks only, so a value that differs only in Kind is not
					// stored.
					if (Entity.LogDate != value)
					{					   
                        Entity.LogDate = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LogDate);
				}
			}
		}
		/// <summary>
		/// Stored independently of LogDate: neither setter converts or updates the other, so the
		/// two can hold unrelated values.
		/// </summary>
		public DateTime? LogDateUTC
		{
			get
			{
				return Entity == null ? default(DateTime?) : Entity.LogDateUTC;
			}
			set 
			{
				if (Entity != null)
				{
					if (Entity.LogDateUTC != value)
					{					   
                        Entity.LogDateUTC = value;
                        this.AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => LogDateUTC);
				}
			}
		}
	}
}
