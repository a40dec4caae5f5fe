/*
 * Wraps an error response entity and sorts it into exactly one of three display states: amended,
 * not an error, or error. The entity-backed properties use write-through setters with dirty
 * tracking. IsAmended, IsError and IsNotError live in private fields, set once by the
 * navigation-context constructor from Amended and Status. That constructor runs the entity-first
 * constructor, then normalizes ErrorDate, then classifies. Later edits to Amended or Status do not
 * recompute the flags.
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
    public partial class TravelInterfaceErrorResponseViewModel : BaseEntityWrapper<TravelInterfaceErrorResponse>
    {
		#region #Field Definition

		/// <summary>
		/// Backing fields for the three state flags. Their setters never call
		/// AddConditionalIsDirty, so changing a flag does not touch the entity's dirty state.
		/// </summary>
		private bool _isAmended;
		private bool _isError;

		private bool _isNotError;
		#endregion


		#region Property

		public DateTime? ErrorDate
		{
			get => Entity?.ErrorDate;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ErrorDate, value))
					{
						Entity.ErrorDate = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ErrorDate);
				}
			}
		}


		public string ErrorVoucher
		{
			get => Entity?.ErrorVoucher;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ErrorVoucher, value))
					{
						Entity.ErrorVoucher = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ErrorVoucher);
				}
			}
		}


		public string ErrorAccount
		{
			get => Entity?.ErrorAccount;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.ErrorAccount, value))
					{
						Entity.ErrorAccount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => ErrorAccount);
				}
			}
		}


		public string RowId
		{
			get => Entity?.RowId;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.RowId, value))
					{
						Entity.RowId = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => RowId);
				}
			}
		}


		public int? Status
		{
			get => Entity?.Status;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Status, value))
					{
						Entity.Status = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Status);
				}
			}
		}


		public int? Amended
		{
			get => Entity?.Amended;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.Amended, value))
					{
						Entity.Amended = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => Amended);
				}
			}
		}
		#endregion
		public TravelInterfaceErrorResponseViewModel(INavigationContext context, TravelInterfaceErrorResponse entity) : this(entity, context, false)
		{
			if (ErrorDate.HasValue)
			{
				// Drops the time of day through the ErrorDate setter, so 14:30 on a day becomes
				// 00:00 that day. A date already at midnight compares equal and so does not call
				// AddConditionalIsDirty.
				ErrorDate = ErrorDate.Value.Date;
			}
			IsAmended = false;
			IsError = false;
			IsNotError = false;
			// Amended must be exactly 1 to win; otherwise Status decides. A null Status makes the
			// lifted Status < 1 false. So Amended null with Status null gives IsError, while
			// Status 0 gives IsNotError.
			if (Amended?.Equals(1) == true)
			{
				IsAmended = true;
			}
			else if (Status < 1)
			{
				IsNotError = true;
			}
			else
			{
				IsError = true;
			}
		}

        public bool IsAmended
        {
            get { return _isAmended; }
            set
            {
                _isAmended = value;
                RaisePropertyChanged(() => IsAmended);
            }
        }

        public bool IsError
        {
            get { return _isError; }
            set
            {
                _isError = value;
                RaisePropertyChanged(() => IsError);
            }
        }

        public bool IsNotError
        {
            get { return _isNotError; }
            set
            {
                _isNotError = value;
                RaisePropertyChanged(() => IsNotError);
            }
        }

        /// <summary>
        /// Hands isStartMarkingDirty through to the base constructor; the other two flags are fixed
        /// literals.
        /// </summary>
        public TravelInterfaceErrorResponseViewModel(TravelInterfaceErrorResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
	}
}
