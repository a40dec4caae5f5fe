/*
 * Wraps a freight cargo detail entity so its two dates and its nullable volume, weight and piece
 * count can be bound and edited. Each getter yields null when no entity is wrapped. Each setter
 * first passes the value through its changing hook. It stores the value and marks the wrapper
 * dirty only if it differs from the entity's. It then raises the property notification whatever
 * the outcome.
 */
using System.ComponentModel.DataAnnotations;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class FreightCargoDetailViewModel : BaseEntityWrapper<FreightCargoDetail>
	{
		#region Fields
		#endregion

		#region Properties
		public System.DateTime? RequestedDate
		{
			get { return Entity == null ? null : Entity.RequestedDate; }
			set
			{
				if (Entity != null)
				{
					// The hook takes value by reference, so any value it substitutes is the one
					// compared and stored.
					OnRequestedDateChanging(ref value);
					if (!Equals(Entity.RequestedDate, value))
					{
						Entity.RequestedDate = value;
						AddConditionalIsDirty();
						OnRequestedDateChanged();
					}
					RaisePropertyChanged(() => RequestedDate);
				}
			}
		}
		public System.DateTime? OrderDate
		{
			get { return Entity == null ? null : Entity.OrderDate; }
			set
			{
				if (Entity != null)
				{
					OnOrderDateChanging(ref value);
					if (!Equals(Entity.OrderDate, value))
					{
						Entity.OrderDate = value;
						AddConditionalIsDirty();
						OnOrderDateChanged();
					}
					RaisePropertyChanged(() => OrderDate);
				}
			}
		}
		public decimal? CBM
		{
			get { return Entity == null ? null : Entity.CBM; }
			set
			{
				if (Entity != null)
				{
					OnCBMChanging(ref value);
					// Null equals null here, so clearing an already empty CBM is not a change,
					// while 0 against a stored null is one.
					if (!Equals(Entity.CBM, value))
					{
						Entity.CBM = value;
						AddConditionalIsDirty();
						OnCBMChanged();
					}
					RaisePropertyChanged(() => CBM);
				}
			}
		}
		public decimal? Weight
		{
			get { return Entity == null ? null : Entity.Weight; }
			set
			{
				if (Entity != null)
				{
					OnWeightChanging(ref value);
					if (!Equals(Entity.Weight, value))
					{
						Entity.Weight = value;
						AddConditionalIsDirty();
						OnWeightChanged();
					}
					RaisePropertyChanged(() => Weight);
				}
			}
		}
		public int? Pieces
		{
			get { return Entity == null ? null : Entity.Pieces; }
			set
			{
				if (Entity != null)
				{
					OnPiecesChanging(ref value);
					if (!Equals(Entity.Pieces, value))
					{
						Entity.Pieces = value;
						AddConditionalIsDirty();
						OnPiecesChanged();
					}
					RaisePropertyChanged(() => Pieces);
				}
			}
		}
		#endregion
	}
}
