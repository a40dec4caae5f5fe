/*
 * Exposes an order freight detail record to bound views, where each property reads from and writes
 * to the wrapped entity. A setter only marks the record dirty when the value really changes, but
 * it raises property change whenever an entity is present. Weight and total volume are rounded to
 * two decimals after each edit, and command state is refreshed. Validation rules require a master
 * AWB, a transport mode, a weight and a piece count. The public RaiseCommandChange callback runs
 * before the base refresh and is released in Cleanup.
 */
using GalaSoft.MvvmLight;
using Telerik.Windows.Data;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.ShipSure.DAL.FactoryClasses;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public partial class OrderFreightDetailEntityViewModel : BaseEntityWrapper<OrderFreightDetailEntity>
	{
		#region Public Properties

		/// <summary>
		/// With no entity the getter returns null and the setter does nothing, not even a change
		/// notification. With an entity, a matching value skips AddConditionalIsDirty but still
		/// raises PropertyChanged. The other scalar properties follow the same pattern.
		/// </summary>
		public string OfhId
			{
			get { return Entity == null ? null : Entity.OfhId; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OfhId, value))
						{
						Entity.OfhId = value;
						AddConditionalIsDirty();
						}
					RaisePropertyChanged(() => OfhId);
					}
				}
			}
			
		public string OtdHouseAwb
			{
			get { return Entity == null ? null : Entity.OtdHouseAwb; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdHouseAwb, value))
						{
						Entity.OtdHouseAwb = value;
						AddConditionalIsDirty();
						// This hook and the ones like it run only after the entity has taken a new
						// value, so re-assigning the same value never triggers them.
						OnOtdHouseAwbChanged();
						}
					RaisePropertyChanged(() => OtdHouseAwb);
					}
				}
			}
			
		public string OtdId
			{
			get { return Entity == null ? null : Entity.OtdId; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdId, value))
						{
						Entity.OtdId = value;
						AddConditionalIsDirty();
						}
					RaisePropertyChanged(() => OtdId);
					}
				}
			}
			
		public string OtdMasterAwb
			{
			get { return Entity == null ? null : Entity.OtdMasterAwb; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdMasterAwb, value))
						{
						Entity.OtdMasterAwb = value;
						AddConditionalIsDirty();
						OnOtdMasterAwbChanged();
						}
					RaisePropertyChanged(() => OtdMasterAwb);
					}
				}
			}
			
		public string OtdNotes
			{
			get { return Entity == null ? null : Entity.OtdNotes; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdNotes, value))
						{
						Entity.OtdNotes = value;
						AddConditionalIsDirty();
						OnOtdNotesChanged();
						}
					RaisePropertyChanged(() => OtdNotes);
					}
				}
			}
			
		public int? OtdPieces
			{
			get { return Entity == null ? null : Entity.OtdPieces; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdPieces, value))
						{
						Entity.OtdPieces = value;
						AddConditionalIsDirty();
						OnOtdPiecesChanged();
						}
					RaisePropertyChanged(() => OtdPieces);
					}
				}
			}
			
		public decimal? OtdTotalCbm
			{
			get { return Entity == null ? null : Entity.OtdTotalCbm; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdTotalCbm, value))
						{
						Entity.OtdTotalCbm = value;
						AddConditionalIsDirty();
						OnOtdTotalCbmChanged();
						}
					RaisePropertyChanged(() => OtdTotalCbm);
					}
				}
			}
			
		public string OtdUpdatedBy
			{
			get { return Entity == null ? null : Entity.OtdUpdatedBy; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdUpdatedBy, value))
						{
						Entity.OtdUpdatedBy = value;
						AddConditionalIsDirty();
						}
					RaisePropertyChanged(() => OtdUpdatedBy);
					}
				}
			}
			
		public DateTime OtdUpdatedOn
			{
			// A missing entity yields default(DateTime) rather than null, because the property
			// type is not nullable.
			get { return Entity == null ? default(DateTime) : Entity.OtdUpdatedOn; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdUpdatedOn, value))
						{
						Entity.OtdUpdatedOn = value;
						AddConditionalIsDirty();
						}
					RaisePropertyChanged(() => OtdUpdatedOn);
					}
				}
			}
			
		public decimal? OtdWeight
			{
			get { return Entity == null ? null : Entity.OtdWeight; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OtdWeight, value))
						{
						Entity.OtdWeight = value;
						AddConditionalIsDirty();
						OnOtdWeightChanged();
						}
					RaisePropertyChanged(() => OtdWeight);
					}
				}
			}
			
		public Guid Rowguid
			{
			get { return Entity == null ? default(Guid) : Entity.Rowguid; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.Rowguid, value))
						{
						Entity.Rowguid = value;
						AddConditionalIsDirty();
						}
					RaisePropertyChanged(() => Rowguid);
					}
				}
			}
			
		public string TmdId
			{
			get { return Entity == null ? null : Entity.TmdId; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.TmdId, value))
						{
						Entity.TmdId = value;
						AddConditionalIsDirty();
						OnTmdIdChanged();
						}
					RaisePropertyChanged(() => TmdId);
					}
				}
			}

		public OrderFreightHeaderEntity OrderFreightHeader
			{
			get 
				{ 
				return Entity == null ? null : Entity.OrderFreightHeader;
				}
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.OrderFreightHeader,value))
						{
						Entity.OrderFreightHeader = value;
						AddConditionalIsDirty(); 
						}
					RaisePropertyChanged(() => OrderFreightHeader);
					}
				}
				}

		public TransportModeEntity TransportMode
			{
			get 
				{ 
				return Entity == null ? null : Entity.TransportMode;
				}
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.TransportMode,value))
						{
						Entity.TransportMode = value;
						AddConditionalIsDirty(); 
						}
					RaisePropertyChanged(() => TransportMode);
					}
				}
				}
		public bool ByPassAutoAuditing
			{
			// With no entity this reads as false, which cannot be told apart from a stored false.
			get { return Entity == null ? false : Entity.ByPassAutoAuditing; }
			set 
				{ 
				if (Entity != null)
					{
					if (!Equals(Entity.ByPassAutoAuditing,value))
						{
						Entity.ByPassAutoAuditing = value;
						AddConditionalIsDirty();
						}
					RaisePropertyChanged(() => ByPassAutoAuditing);
					}
				}
			}	  
			
			#endregion
			
		/// <summary>
		/// This is a single external callback invoked from RaiseCommandChanges, so a listener can
		/// re-query its command state. Assigning it replaces any earlier callback instead of adding
		/// to it.
		/// </summary>
		public Action RaiseCommandChange;

		/// <summary>
		/// The rounded value is written back through the property setter, which calls this method
		/// again. For example, 1.237 becomes 1.24, and that write marks the record dirty and
		/// re-enters here. Rounding 1.24 leaves it unchanged, so the setter's equality check stops
		/// the recursion. Null is turned into 0 because GetValueOrDefault supplies zero. Math.Round
		/// on a decimal rounds midpoints to even, so 1.225 becomes 1.22.
		/// </summary>
		private void OnOtdTotalCbmChanged()
			{
			OtdTotalCbm = Math.Round(OtdTotalCbm.GetValueOrDefault(), 2);
			RaiseCommandChanges();
			}

		/// <summary>
		/// This rounds weight the same way as total volume. It re-enters once when rounding changes
		/// the value, and a cleared weight becomes 0.
		/// </summary>
		private void OnOtdWeightChanged()
			{
			OtdWeight = Math.Round(OtdWeight.GetValueOrDefault(), 2);
			RaiseCommandChanges();
			}

		#region Validation

		/// <summary>
		/// Each rule is keyed by property name and returns an error message, or null when the value
		/// is acceptable.
		/// </summary>
		private void AddValidationRules()
			{
			ValidationRules.Add(GetPropertyName(() => OtdMasterAwb), () => string.IsNullOrWhiteSpace(OtdMasterAwb) ? "Master AWB / reference number is mandatory." : null);
			ValidationRules.Add(GetPropertyName(() => TmdId), () => string.IsNullOrWhiteSpace(TmdId) ? "Transport mode is mandatory." : null);
			// A null weight and a zero weight both fail this rule, while a negative weight passes.
			ValidationRules.Add(GetPropertyName(() => OtdWeight), () => OtdWeight.GetValueOrDefault() == decimal.Zero ? "Weight is mandatory." : null);
			// A null and a zero piece count both fail this rule, while a negative count passes.
			ValidationRules.Add(GetPropertyName(() => OtdPieces), () => OtdPieces.GetValueOrDefault() == 0 ? "Pieces are mandatory." : null);
			}

		#endregion

		#region Db and Save operations

		protected override async Task<UpdateResponse<OrderFreightDetailEntity>> ExecuteSave(OrderFreightDetailEntity entity, CancellationToken token)
			{
			return new UpdateResponse<OrderFreightDetailEntity>();
			}

		#endregion

		/// <summary>
		/// Raises the command changes.
		/// </summary>
		protected override void RaiseCommandChanges()
			{
			// The external callback runs before the base refresh, so it sees the property values
			// as they are at that moment.
			if (RaiseCommandChange != null)
				{
				RaiseCommandChange();
				}

			base.RaiseCommandChanges();
			}
		/// <summary>
		/// Cleanups this instance.
		/// </summary>
		public override void Cleanup()
			{
			// Clearing the callback drops the reference to whoever subscribed, so a cleaned-up
			// view model no longer calls back into that listener.
			if (RaiseCommandChange != null)
				{
				RaiseCommandChange = null;
				}

			base.Cleanup();
			}
			/// <summary>
			/// These hooks are optional. If no other part of the class implements them, the calls
			/// in the setters have no effect.
			/// </summary>
			partial void OnOtdHouseAwbChanged();
			partial void OnOtdMasterAwbChanged();
			partial void OnOtdNotesChanged();
			partial void OnOtdPiecesChanged();
			partial void OnTmdIdChanged();
		}
}
