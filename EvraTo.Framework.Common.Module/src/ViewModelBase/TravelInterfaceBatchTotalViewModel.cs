/*
 * Exposes the Account and AmountTotal of a wrapped batch total entity for binding. Each setter
 * writes through to Entity, calls AddConditionalIsDirty only when the value really changes, and
 * raises a change notification either way.
 */
using System.Linq.Expressions;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class TravelInterfaceBatchTotalViewModel : BaseEntityWrapper<TravelInterfaceBatchTotal>
    {

		#region Property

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


		public decimal? AmountTotal
		{
			get => Entity?.AmountTotal;
			set
			{
				if (Entity != null)
				{
					// Equals on the boxed decimal? values treats two nulls as equal, but null
					// versus 0 counts as a change.
					if (!Equals(Entity.AmountTotal, value))
					{
						Entity.AmountTotal = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => AmountTotal);
				}
			}
		}
	  

        #endregion
    }
}
