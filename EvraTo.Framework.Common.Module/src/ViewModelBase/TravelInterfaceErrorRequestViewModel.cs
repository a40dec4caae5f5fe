/*
 * Wraps an error request entity holding a date range, a voucher and an account for binding. Each
 * setter is ignored when Entity is null. Otherwise it stores the value, calls
 * AddConditionalIsDirty only on a real change, and always raises the property's change
 * notification.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TravelInterfaceErrorRequestViewModel : BaseEntityWrapper<TravelInterfaceErrorRequest>
    {

		#region Property

		public DateTime? FromDate
		{
			get => Entity?.FromDate;
			set
			{
				if (Entity != null)
				{
					// Equals compares the full DateTime, so moving only the time of day, for
					// example from 09:00 to 10:00 on the same day, counts as a change.
					if (!Equals(Entity.FromDate, value))
					{
						Entity.FromDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FromDate);
				}
			}
		}


		public DateTime? ToDate
		{
			get => Entity?.ToDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ToDate, value))
					{
						Entity.ToDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ToDate);
				}
			}
		}


		public string Voucher
		{
			get => Entity?.Voucher;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Voucher, value))
					{
						Entity.Voucher = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Voucher);
				}
			}
		}


		public string Account
		{
			get => Entity?.Account;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Account, value))
					{
						Entity.Account = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Account);
				}
			}
		}
        #endregion
    }
}
