/*
 * Adds the two entity-backed fund amounts and declares _totalPendingAmt, the field behind
 * TotalPendingAmt in the other part of this partial class.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.FundRequest
{
	/// <summary>
	/// Wraps one vessel's fund amounts. Each setter marks the wrapper dirty only on an actual
	/// change.
	/// </summary>
	public partial class FundReqVesselDetailsViewModel : BaseEntityWrapper<FundReqVesselDetails>
	{
		#region Private Members
		private decimal? _totalPendingAmt;
		#endregion
		
		#region Public Properties
		public decimal? FundAmount
		{
			get => Entity?.FundAmount;
			set
			{
				if (Entity != null)
				{
					// Nullable decimals compare by numeric value, so writing 100.00 over 100.0
					// leaves the entity's 100.0 in place and marks nothing dirty.
					if (!Equals(Entity.FundAmount, value))
					{
						Entity.FundAmount = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FundAmount);
				}
			}
		}
		public decimal? FundReceived
		{
			get => Entity?.FundReceived;
			set
			{
				if (Entity != null)
				{
					if (!Equals(Entity.FundReceived, value))
					{
						Entity.FundReceived = value;
						AddConditionalIsDirty();
					}
					RaisePropertyChanged(() => FundReceived);
				}
			}
		}
		#endregion
	}
}
