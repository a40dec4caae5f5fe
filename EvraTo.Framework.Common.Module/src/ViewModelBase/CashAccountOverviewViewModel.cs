/*
 * Presents a cash account summary, keyed by VesselId, as bindable properties over a wrapped
 * CashAccountOverview entity. The figures are a carry-forward, receipt and payment totals, a
 * balance and a breakdown of individual cash movements. Nothing is calculated here: each figure is
 * read from and written to the entity as given, and edits feed the base wrapper's dirty tracking.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
	public class CashAccountOverviewViewModel : BaseEntityWrapper<Contracts.Custom.CrewOnBoard.CashAccountOverview>
	{
		#region Properties

		private string _title;

		private string _subTitle;

		private decimal _value;

		private decimal _amount;

		/// <summary>
		/// Each property here shares one shape. Without an entity, reads give null or 0m and writes
		/// do nothing. With one, a value that object.Equals finds different is stored and
		/// AddConditionalIsDirty is called, and PropertyChanged is raised on every set.
		/// </summary>
		public string VesselId { get { return Entity != null ? Entity.VesselId : null; } set { if (Entity != null) { if (!object.Equals(Entity.VesselId, value)) { Entity.VesselId = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => VesselId); } } }
		/// <summary>
		/// object.Equals on boxed decimals compares numeric value, not scale, so setting 100.00m
		/// over a stored 100m counts as unchanged and is not written. A read of 0m may mean either
		/// a stored zero or no wrapped entity.
		/// </summary>
		public decimal BalanceCarryForward { get { return Entity != null ? Entity.BalanceCarryForward : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.BalanceCarryForward, value)) { Entity.BalanceCarryForward = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => BalanceCarryForward); } } }
		public decimal TotalReceipts { get { return Entity != null ? Entity.TotalReceipts : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.TotalReceipts, value)) { Entity.TotalReceipts = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TotalReceipts); } } }
		public decimal TotalPayments { get { return Entity != null ? Entity.TotalPayments : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.TotalPayments, value)) { Entity.TotalPayments = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TotalPayments); } } }
		/// <summary>
		/// Stored as given rather than derived: with BalanceCarryForward 500, TotalReceipts 200 and
		/// TotalPayments 150, Balance stays whatever was last set instead of becoming 550. Changing
		/// any total raises no notification for Balance.
		/// </summary>
		public decimal Balance { get { return Entity != null ? Entity.Balance : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.Balance, value)) { Entity.Balance = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Balance); } } }
		public decimal CashReturnedToSpecifyParty { get { return Entity != null ? Entity.CashReturnedToSpecifyParty : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.CashReturnedToSpecifyParty, value)) { Entity.CashReturnedToSpecifyParty = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CashReturnedToSpecifyParty); } } }
		public decimal CommissionOnSlopchest { get { return Entity != null ? Entity.CommissionOnSlopchest : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.CommissionOnSlopchest, value)) { Entity.CommissionOnSlopchest = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CommissionOnSlopchest); } } }
		public decimal CashAdvanceToCrew { get { return Entity != null ? Entity.CashAdvanceToCrew : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.CashAdvanceToCrew, value)) { Entity.CashAdvanceToCrew = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CashAdvanceToCrew); } } }
		public decimal TransferToWelfare { get { return Entity != null ? Entity.TransferToWelfare : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.TransferToWelfare, value)) { Entity.TransferToWelfare = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => TransferToWelfare); } } }
		public decimal CashToOffsigners { get { return Entity != null ? Entity.CashToOffsigners : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.CashToOffsigners, value)) { Entity.CashToOffsigners = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CashToOffsigners); } } }
		public decimal CashPurchases { get { return Entity != null ? Entity.CashPurchases : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.CashPurchases, value)) { Entity.CashPurchases = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => CashPurchases); } } }
		public decimal SlopchestPurchases { get { return Entity != null ? Entity.SlopchestPurchases : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.SlopchestPurchases, value)) { Entity.SlopchestPurchases = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => SlopchestPurchases); } } }
		public decimal WelfarePurchases { get { return Entity != null ? Entity.WelfarePurchases : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.WelfarePurchases, value)) { Entity.WelfarePurchases = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => WelfarePurchases); } } }
		public decimal Provisions { get { return Entity != null ? Entity.Provisions : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.Provisions, value)) { Entity.Provisions = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Provisions); } } }
		public decimal Others { get { return Entity != null ? Entity.Others : 0m; } set { if (Entity != null) { if (!object.Equals(Entity.Others, value)) { Entity.Others = value; AddConditionalIsDirty(); } RaisePropertyChanged(() => Others); } } }
		#endregion

	}
}
