/*
 * Lets the user add and edit the recovery (recharge) lines of one invoice detail line in a dialog.
 * Refresh reads the caller's parameter dictionary. It then either loads the detail line's existing
 * recoveries from the accounts service or wraps the collection it was given. Both paths build a
 * RecoveriesDetailCollection wired to RaiseCommandChanges and RemoveRecoveryLines. The caller's
 * EntityCollection is shared: loading, removal and Save all write into that same instance instead
 * of replacing it. Save is enabled only while the navigation context is dirty; it copies the
 * edited entities back, messages the parent context and closes the dialog.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.Contracts.Custom.Accounts;
using System;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
	public class AddEditRecoveryLinesDialogViewModel : BaseNavigationViewModel
	{
		#region Private Variables
		/// <summary>
		/// Wrapper the view binds to; it is rebuilt on each load and cleaned up in Cleanup.
		/// </summary>
		private RecoveriesDetailCollection _recoveryLineCollection;
		private string _curId;
		private string _chhId;
		private string _coyId;
		private string _selectedDetailLineId;
		/// <summary>
		/// The collection passed in under Constants.RecoveryLines. It is cleared and refilled in
		/// place, so the caller's own reference reflects loads and saves.
		/// </summary>
		private EntityCollection<InvoiceDetailRechargeEntity> _recoveryLines;
		private bool _allowRecovery;
		private string _customerCompany;
		/// <summary>
		/// The description and amount are used only to seed a new RecoveriesDetailCollection when
		/// no recoveries are loaded for the detail line.
		/// </summary>
		private string _description;
		private decimal? _amount;
		#endregion

		#region Public Properties

		public RecoveriesDetailCollection RecoveryLineCollection
		{
			get
			{
				return _recoveryLineCollection;
			}
			set
			{
				Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value);
			}
		}

		public string CurId
		{
			get { return _curId; }
			set { Set(() => CurId, ref _curId, value); }
		}

		public bool AllowRecovery
		{
			get { return _allowRecovery; }
			set { Set(() => AllowRecovery, ref _allowRecovery, value); }
		}

		#endregion

		#region Commands

		#region Save Command

		private RelayCommand _saveCommand;
		public RelayCommand SaveCommand
		{
			get
			{
				return _saveCommand
					   ?? (_saveCommand = new RelayCommand(
						   Save,
						   CanSave));
			}
		}
		#endregion

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the AddEditRecoveryLinesDialogViewModel class.
		/// </summary>
		public AddEditRecoveryLinesDialogViewModel() : base("Add Recovery", "Add Recovery", null)
		{
			if (IsInDesignMode)
			{
				// In design mode an empty collection with null context values gives the designer
				// something to bind to.
				RecoveryLineCollection = new RecoveriesDetailCollection(NavigationContext, new EntityCollection<InvoiceDetailRechargeEntity>(), null, null, null, null, null, string.Empty, null, null);
			}

			// The permission is read once at construction from a security key of the Invoicing
			// module.
			AllowRecovery = VMService.ModuleService.GetSecurityKey("Invoicing", "E639A5C2-1C82-40C5-87ED-61C9B3FD95A0").Permission;
		}

		#endregion

		#region Public Methods

		protected async override void Refresh(object parameter)
		{
			if (parameter != null)
			{
				// The parameter must be a Dictionary<string, object> holding all eight keys read
				// below; a missing key throws KeyNotFoundException, and "Amount" must hold a
				// decimal or null.
				var param = parameter as Dictionary<string, object>;

				_chhId = (string)param["ChartHeaderId"];
				_coyId = (string)param["CoyId"];
				_selectedDetailLineId = (string)param["SelectedDetailLineId"];
				_recoveryLines = param[Constants.RecoveryLines] as EntityCollection<InvoiceDetailRechargeEntity>;
				CurId = (string)param[Constants.InvoiceCurrencyId];
				_description = (string)param["Description"];
				_amount = (decimal?)param["Amount"];
				_customerCompany = (string)param["CustomerCompany"];

				//dialog opened from detail line
				if (_recoveryLines != null && !_recoveryLines.Any() && !string.IsNullOrEmpty(_selectedDetailLineId))
				{
					// Refresh is async void, so base.Refresh runs only after this load has
					// completed.
					await GetRecoveryLines(_selectedDetailLineId);
				}
				else
				//dialog opened from invoice detail screen - individula Recoveries
				{
					RecoveryLineCollection = new RecoveriesDetailCollection(NavigationContext, _recoveryLines, _chhId, _coyId,
						RaiseCommandChanges, CurId, RemoveRecoveryLines, string.Empty, null, _customerCompany);
				}

			}

			base.Refresh(parameter);
		}

		/// <summary>
		/// Callback handed to RecoveriesDetailCollection. It creates the RemovedEntitiesTracker on
		/// first use and appends the removed lines to it without filtering duplicates.
		/// </summary>
		private void RemoveRecoveryLines(EntityCollection<InvoiceDetailRechargeEntity> listOfRecoveryLinesToRemove)
		{
			if (_recoveryLines.RemovedEntitiesTracker == null)
			{
				_recoveryLines.RemovedEntitiesTracker = new EntityCollection<InvoiceDetailRechargeEntity>();
			}

			_recoveryLines.RemovedEntitiesTracker.AddRange(listOfRecoveryLinesToRemove);
		}

		private async Task GetRecoveryLines(string indId)
		{
			// The previous token is released before a new one is created, so each load works with
			// its own cancellation token.
			ReleaseCurrentCancelationToken();
			var cancelToken = CreateCurrentCancelationToken();

			EntityCollection<InvoiceDetailRechargeEntity> recoveries = null;

			// Paired with RemoveIsBusy at the end. Only OperationCanceledException is caught, so
			// any other exception leaves this method before RemoveIsBusy.
			AddIsBusy();

			try
			{
				var recoveryLines = await VMService.DataService.AccountsServiceCoreAPI.GetRecoveryLines(indId, cancelToken);

				if (recoveryLines != null)
				{
					recoveries = new EntityCollection<InvoiceDetailRechargeEntity>();

					foreach (var rec in recoveryLines)
					{
						// Each service record is copied into a fresh entity, with the nested
						// Company and AccountMaster copied only when the record has them.
						var recLine = new InvoiceDetailRechargeEntity
						{
							IndId = rec.IndId,
							AccId = rec.AccId,
							CurId = rec.CurId,
							IndAmountCurr = rec.IndAmountCurr,
							IndAmountBase = rec.IndAmountBase,
							IndText2 = rec.IndText2,
							IndAuxVessel = rec.IndAuxVessel,
							IndPoaccType = rec.IndPoaccType,
							IndClaims = rec.IndClaims,
							IndSeasonal = rec.IndSeasonal,
							IndNationality = rec.IndNationality,
							IndVessel = rec.IndVessel,
							IndRank = rec.IndRank,
							IndAuxGen1 = rec.IndAuxGen1,
							AuoShortCode = rec.AuoShortCode,
							IndAuxgen2 = rec.IndAuxgen2,
							IndAuxgen3 = rec.IndAuxgen3,
							IndVatable = rec.IndVatable,
							IdrRechargeCode = rec.IdrRechargeCode,
							IdrRechargeType = rec.IdrRechargeType,
							IdrRecoverFromCmpId = rec.IdrRecoverFromCmpId,
							DateEntered = rec.DateEntered,

							Company = rec.Company == null ? null : new CompanyEntity
							{
								CmpId = rec.Company.CmpId,
								CmpName = rec.Company.CmpName,
								CntId = rec.Company.CntId,
								CmpDeleted = rec.Company.CmpDeleted,
								CmpBelvito = rec.Company.CmpBelvito,
								CmpRatingId = rec.Company.CmpRatingId,
								CmpIso9000 = rec.Company.CmpIso9000
							},

							AccountMaster = rec.AccountMaster == null ? null : new AccountMasterEntity
							{
								AccId = rec.AccountMaster.AccId,
								BdpId = rec.AccountMaster.BdpId,
								CurId = rec.AccountMaster.CurId,
								AccChartRoot = rec.AccountMaster.AccChartRoot,
								AccInactive = rec.AccountMaster.AccInactive,
								AccBudget = rec.AccountMaster.AccBudget,
								AccCrewAcc = rec.AccountMaster.AccCrewAcc,
								AccPo = rec.AccountMaster.AccPo,
								AccTcharter = rec.AccountMaster.AccTcharter,
								AccFixedAsset = rec.AccountMaster.AccFixedAsset,
								AccBank = rec.AccountMaster.AccBank,
								AccBudgetSuff = rec.AccountMaster.AccBudgetSuff,
								AccSpare3 = rec.AccountMaster.AccSpare3,
								AccSpare4 = rec.AccountMaster.AccSpare4,
								IsReportableForEntity = rec.AccountMaster.IsReportableForEntity,
								IsReportableForVessel = rec.AccountMaster.IsReportableForVessel
							},

							IdrId = rec.IdrId
						};

						// Loaded lines are marked as existing rather than new.
						recLine.IsNew = false;

						// recLine.AccountMaster is non-null here because it was built from the
						// same non-null rec.AccountMaster.
						if (rec.AccountMaster != null && rec.AccountMaster.ChartDetails != null)
						{
							foreach (var cl in rec.AccountMaster.ChartDetails)
							{
								recLine.AccountMaster.ChartDetails.Add(new ChartDetailEntity
								{
									AccId = cl.AccId,
									ChdAuxClaims = cl.ChdAuxClaims,
									ChdAuxSeasonal = cl.ChdAuxSeasonal,
									ChdAuxNationality = cl.ChdAuxNationality,
									ChdAuxRank = cl.ChdAuxRank,
									ChdAuxGen1 = cl.ChdAuxGen1,
									ChdAuxgen3 = cl.ChdAuxgen3,
									ChdAuxVessel = cl.ChdAuxVessel,
									BdpId = cl.BdpId,
									ChhId = cl.ChhId,
									CurId = cl.CurId,
									ChdDeprecType = cl.ChdDeprecType,
									ChdId = cl.ChdId,
									ChdInactive = cl.ChdInactive,
									ChdPo = cl.ChdPo,
									ChtalteFen = cl.ChtalteFen,
									ChdRevalEx = cl.ChdRevalEx,
									ChdBudget = cl.ChdBudget,
									ChdCrewAcc = cl.ChdCrewAcc,
									ChdSpare3 = cl.ChdSpare3,
									ChdBank = cl.ChdBank,
									ChdTcharter = cl.ChdTcharter,
									ChdFixedAsset = cl.ChdFixedAsset,
									ChdVesSubAcc = cl.ChdVesSubAcc,
									ChdRechargeable = cl.ChdRechargeable
								});
							}
						}

						recoveries.Add(recLine);
					}
				}
			}
			catch (OperationCanceledException) { }

			// When recoveries were found, the shared collection is replaced with them and the
			// wrapper gets an empty description and a null amount.
			if (recoveries != null && recoveries.Any())
			{
				_recoveryLines.Clear();
				_recoveryLines.AddRange(recoveries);

				RecoveryLineCollection = new RecoveriesDetailCollection(NavigationContext, recoveries, _chhId, _coyId,
						RaiseCommandChanges, CurId, RemoveRecoveryLines, string.Empty, null, _customerCompany);
			}
			else
			//no recoveries exist, add new 
			{
				// recoveries is still null when the service returned null or the call was
				// cancelled.
				if (recoveries == null)
				{
					recoveries = new EntityCollection<InvoiceDetailRechargeEntity>();
				}

				// The shared collection is cleared even when nothing was loaded, so it matches the
				// empty collection being wrapped. For example, a detail line with no recoveries
				// opens with a new collection seeded from _description and _amount.
				_recoveryLines.Clear();
				_recoveryLines.AddRange(recoveries);

				//call overloaded constructor with description and amount
				RecoveryLineCollection = new RecoveriesDetailCollection(NavigationContext, recoveries, _chhId, _coyId,
					RaiseCommandChanges, CurId, RemoveRecoveryLines, _description, _amount, _customerCompany);
			}

			RemoveIsBusy();
		}

		/// <summary>
		/// true if NavigationContext is not null
		/// and the Save and can be executed.
		/// </summary>
		bool CanSave()
		{
			// The command stays disabled until an edit marks the navigation context dirty.
			return (NavigationContext != null &&
					NavigationContext.IsDirty);
		}

		/// <summary>
		/// Copies the edited recovery lines back, notifies
		/// the parent view and closes the content.
		/// </summary>
		private void Save()
		{
			if (RecoveryLineCollection != null)
			{
				// The caller's collection is overwritten with the entities behind the wrapper's
				// rows, in the wrapper's order.
				_recoveryLines.Clear();

				_recoveryLines.AddRange(RecoveryLineCollection.Select(x => x.Entity));

				// An empty entity serves as a signal. It is sent with the parent context's ID as
				// the token, so only recipients registered on that token receive it.
				// ParentNavigationContext must be non-null here.
				Messenger.Default.Send(new InvoiceDetailRechargeEntity(), NavigationContext.ParentNavigationContext.ID);
			}

			// The dialog closes even when RecoveryLineCollection is null, in which case no message
			// is sent.
			CloseAfterSave();
		}

		/// <summary>
		/// Raise CanExecuteChanged for all relayCommand
		/// of children and itself. Is used for updating
		/// the CommandManager.
		/// </summary>
		public override void RaiseCommandChanges()
		{
			// _saveCommand stays null until the SaveCommand getter is first read.
			if (_saveCommand != null)
			{
				_saveCommand.RaiseCanExecuteChanged();
			}

			base.RaiseCommandChanges();
		}

		public override void Cleanup()
		{
			if (_recoveryLineCollection != null)
			{
				// Only the wrapper is cleaned up and dropped; _recoveryLines is left intact for
				// the caller that passed it in.
				_recoveryLineCollection.Cleanup();
				_recoveryLineCollection = null;
			}
			_saveCommand = null;
			base.Cleanup();
		}
		#endregion
	}
}
