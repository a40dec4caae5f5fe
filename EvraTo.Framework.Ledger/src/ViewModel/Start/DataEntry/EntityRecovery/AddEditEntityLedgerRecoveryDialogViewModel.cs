/*
 * Lets a user add, edit or view the recovery lines attached to one general ledger data entry line.
 * Refresh reads the navigation parameters and takes the entry line's recovery details and its
 * deleted-id list. It builds the line collection from those details, or fetches lines through the
 * accounts service when there are no details and a detail line id is given. Lines removed in the
 * dialog are collected in a local id list through a callback. A valid Save merges that list into
 * the shared one, writes the entities back to the entry line, messages the parent context and
 * closes.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;
using EvraTo.Framework.Ledger.ViewModel.Start.DataEntry;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry.EntityRecovery
{
	public class AddEditEntityLedgerRecoveryDialogViewModel : BaseNavigationViewModel
	{
		#region Private Fields

		/// <summary>
		/// Bound collection of recovery line view models, rebuilt on each refresh or fetch and
		/// cleaned up with the dialog.
		/// </summary>
		private EntityLedgerRecoveriesDetailCollection _recoveryLineCollection;
		private string _curId;
		private string _chhId;
		private string _coyId;
		private string _selectedDetailLineId;
		/// <summary>
		/// When the entry line's Entity already holds a deleted-id list, this refers to that same
		/// list, so the AddRange in Save changes the entity's list directly.
		/// </summary>
		private List<string> _deletedRecoveryLinesId;
		/// <summary>
		/// Ids removed during this dialog session, reset on each Refresh and merged only on a valid
		/// Save, so closing without saving leaves the entry line's deleted list as it was.
		/// </summary>
		private List<string> _deletedRecoveryLinesIdLocal;
		private string _customerCompany;
		private string _coyCurrId;
		private GeneralLedgerAddEditViewModel _selectedDataEntryLine;
		private bool _isInViewMode;

		private RelayCommand _saveCommand;

		
		#endregion Private Fields

		#region Public Properties

		public EntityLedgerRecoveriesDetailCollection RecoveryLineCollection
		{
			get { return _recoveryLineCollection; }
			set { Set(() => RecoveryLineCollection, ref _recoveryLineCollection, value); }
		}

		public string CurId
		{
			get { return _curId; }
			set { Set(() => CurId, ref _curId, value); }
		}

		/// <summary>
		/// Gets or Sets the view mode flag
		/// </summary>
		public bool IsInViewMode
		{
			get { return _isInViewMode; }
			set { Set(() => IsInViewMode, ref _isInViewMode, value); }
		}
		public RelayCommand SaveCommand
		{
			get
			{
				return _saveCommand ??
						(_saveCommand = new RelayCommand(
											Save,
											CanSave));
			}
		}

		#endregion Public Properties

		#region Constructor

		/// <summary>
		/// Only design mode builds an empty collection here; at run time the collection is built in
		/// Refresh, and the title stays "Add Recovery" unless lines are loaded.
		/// </summary>
		public AddEditEntityLedgerRecoveryDialogViewModel()
			: base("Add Recovery", "Add Recovery", null)
		{
			if (IsInDesignMode)
			{
				RecoveryLineCollection = new EntityLedgerRecoveriesDetailCollection(
													NavigationContext,
													new List<GeneralLedgerTransactionDetailRecoveryMain>(),
													null,
													null,
													null,
													null,
													null,
													null,
													null,
													false,
													true,
													00,
													null);
			}
		}
		#endregion Constructor 

		#region Protected Method

		#region -- Refresh Data --

		/// <summary>
		/// A non-null parameter must be a Dictionary&lt;string, object&gt; holding every key read
		/// below, and casting a missing key or a wrong type throws.
		/// </summary>
		protected override async void Refresh(object parameter)
		{
			if (parameter != null)
			{
				var paraContainer = parameter as Dictionary<string, object>;
				_chhId = (string)paraContainer["ChartHeaderId"];
				_coyId = (string)paraContainer["CoyId"];
				_selectedDetailLineId = (string)paraContainer["SelectedDetailLineId"];
				CurId = (string)paraContainer[Constants.InvoiceCurrencyId];
				_coyCurrId = (string)paraContainer[Constants.CoyCurrencyId];
				bool notValidForRR = (bool)paraContainer["NotValidForRR"];
				IsInViewMode = (bool)paraContainer["IsInViewMode"];
				_deletedRecoveryLinesIdLocal = new List<string>();
				_customerCompany = (string)paraContainer["CustomerCompany"];
				_selectedDataEntryLine = paraContainer[Constants.SelectedVoucherLine] as GeneralLedgerAddEditViewModel;
				_deletedRecoveryLinesId = _selectedDataEntryLine.Entity.DeletedRecoveryLinesId;

				// Guarantees RecoveryDetails is non-null, so the Any and Join calls below can run.
				if (_selectedDataEntryLine.RecoveryDetails == null)
					_selectedDataEntryLine.RecoveryDetails = new List<GeneralLedgerTransactionDetailRecoveryMain>();

				if (_selectedDataEntryLine.Entity.DeletedRecoveryLinesId == null)
					_deletedRecoveryLinesId = new List<string>();
				else
					_deletedRecoveryLinesId = _selectedDataEntryLine.Entity.DeletedRecoveryLinesId;
				//For RR
				if (_selectedDataEntryLine.RecoveryDetails != null && !_selectedDataEntryLine.RecoveryDetails.Any() &&
					!string.IsNullOrEmpty(_selectedDetailLineId))
				{
					// The service is asked only when the entry line holds no recovery details in
					// memory; otherwise the in-memory details are reused, so earlier unsaved edits
					// survive reopening the dialog.
					await GetRecoveryLines(_selectedDetailLineId);
				}
				else
				{
					// Join yields the detail instances whose GlrId is in the deleted list, and
					// Except drops them; details A, B, C with deleted [B] give a collection of A
					// and C.
					var items = _selectedDataEntryLine.RecoveryDetails.Join(
										_deletedRecoveryLinesId,
										 item => item.GlrId,
										 tobeDeleted => tobeDeleted,
										(item, tobeDeleted) => item);

					// The amount is signed by side: with a blank CreditAccountId it is passed as
					// is, otherwise negated, so 100 on a credit line becomes -100; the callbacks
					// let the collection refresh Save and report removed lines.
					RecoveryLineCollection = new EntityLedgerRecoveriesDetailCollection(NavigationContext,
											_selectedDataEntryLine.RecoveryDetails.Except(items).ToList(),
											_chhId,
											_coyId,
											RaiseCommandChanges,
											CurId,
											RemoveRecoveryLines,
											_customerCompany,
											_coyCurrId,
											notValidForRR,
											IsInViewMode,
											string.IsNullOrWhiteSpace(_selectedDataEntryLine.CreditAccountId) ?
											_selectedDataEntryLine.Amount :
											_selectedDataEntryLine.Amount * -1,
											_selectedDataEntryLine.Remarks);

					if (RecoveryLineCollection.Any())
					{
						Title = IsInViewMode ? "View Recovery" : "Edit Recovery";
					}
                }
			}

			// In the fetch branch this runs only after the awaited fetch completes.
			base.Refresh(parameter);
		}

		/// <summary>
		/// Lines with an empty GlrId add nothing, so only lines that carry an id are tracked for
		/// deletion.
		/// </summary>
		private void RemoveRecoveryLines(List<GeneralLedgerTransactionDetailRecoveryMain> listOfRecoveryLinesToRemove)
		{
			_deletedRecoveryLinesIdLocal.AddRange(
							listOfRecoveryLinesToRemove
							.Where(y => !string.IsNullOrEmpty(y.GlrId))
							.Select(x=>x.GlrId)
							.ToList());
		}

		#endregion -- Refresh Data --

		#region -- Get Recovery Lines For RR

		/// <summary>
		/// Releases any earlier token before creating a new one, so only the latest fetch stays
		/// live; a cancelled fetch leaves lstTodos null and the collection unchanged.
		/// </summary>
		private async Task GetRecoveryLines(string gltId)
		{
			ReleaseCurrentCancelationToken();
			var currentCancelationToken = CreateCurrentCancelationToken();

			List<GeneralLedgerTransactionDetailRecoveryMain> lstTodos = null;

			AddIsBusy();
			try
			{
				lstTodos = await VMService.DataService.AccountsServiceCoreAPI.GetEntityLedgerRecoveryLines(gltId, currentCancelationToken);
			}
			catch (OperationCanceledException)
			{
			}

			if (lstTodos != null)
			{
				var items = lstTodos.Join(
								_deletedRecoveryLinesId,
								 item => item.GlrId,
								 tobeDeleted => tobeDeleted,
								(item, tobeDeleted) => item);

				// Unlike Refresh, the not-valid-for-RR flag is always passed as false here.
				RecoveryLineCollection = new EntityLedgerRecoveriesDetailCollection(NavigationContext,
										lstTodos.Except(items).ToList(),
										_chhId,
										_coyId,
										RaiseCommandChanges,
										CurId,
										RemoveRecoveryLines,
										_customerCompany,
										_coyCurrId,
										false,
										IsInViewMode,
										string.IsNullOrWhiteSpace(_selectedDataEntryLine.CreditAccountId) ?
										_selectedDataEntryLine.Amount :
										_selectedDataEntryLine.Amount * -1,
										_selectedDataEntryLine.Remarks);
				if (RecoveryLineCollection.Any())
				{
					Title = IsInViewMode ? "View Recovery" : "Edit Recovery";
				}
			}

			RemoveIsBusy();
		}

		#endregion -- Get Recovery Lines For RR
		private bool CanSave()
		{
			// Save stays disabled until something marks the navigation context dirty.
			return NavigationContext != null && NavigationContext.IsDirty;
		}

		private void Save()
		{
			var isValid = true;
			var auxMissing = false;
			var nonAuxMissing = false;

			if (RecoveryLineCollection != null)
			{
				foreach (var recoveryLine in RecoveryLineCollection)
				{
					// The &= form calls Validate on every line, so each line shows its own errors
					// and not only the first failing one.
					isValid &= recoveryLine.Validate();
					auxMissing = auxMissing || recoveryLine.IsAuxMandatoryDetailsMissing;
					nonAuxMissing = nonAuxMissing || recoveryLine.IsNonAuxMandatoryDetailsMissing;
					// Every line is stamped with the invoice currency before it is written back.
					recoveryLine.CurrencyId = CurId;
				}

				if (!isValid)
				{
					if (auxMissing)
					{
						// The aux message wins when both kinds are missing; an invalid line with
						// neither flag set raises no alert, and the dialog still stays open.
						VMService.DialogService.AlertOnUI(MessageType.Warning, "Mandatory aux fields are missing at detail level.");
					}
					else if (nonAuxMissing)
					{
						VMService.DialogService.AlertOnUI(MessageType.Warning, "Mandatory fields are missing at detail level.");
					}
				}
				else
				{
					//For RR
					if (_deletedRecoveryLinesIdLocal.Any())
					{
						// Merges this session's removals into the shared list, or adopts the local
						// list when there is no shared one.
						if (_deletedRecoveryLinesId != null)
						{
							_deletedRecoveryLinesId.AddRange(_deletedRecoveryLinesIdLocal);
						}
						else
						{
							_deletedRecoveryLinesId = _deletedRecoveryLinesIdLocal;
						}
					}
					if (_selectedDataEntryLine.RecoveryDetails == null)
					{
						_selectedDataEntryLine.RecoveryDetails = new List<GeneralLedgerTransactionDetailRecoveryMain>();
						_selectedDataEntryLine.RecoveryDetails
							.AddRange(RecoveryLineCollection.Select(x => x.Entity).ToList());
						_selectedDataEntryLine.Entity.DeletedRecoveryLinesId = _deletedRecoveryLinesId;
					}
					else
					{
						//For RR
						_selectedDataEntryLine.RecoveryDetails.Clear();
						_selectedDataEntryLine.RecoveryDetails
							.AddRange(RecoveryLineCollection.Select(x => x.Entity).ToList());
						_selectedDataEntryLine.Entity.DeletedRecoveryLinesId = _deletedRecoveryLinesId;
						_selectedDataEntryLine.AddIsDirty();
					}
					// An empty recovery object serves as a signal, addressed by the parent
					// navigation context's ID.
					Messenger.Default.Send(new GeneralLedgerTransactionDetailRecoveryMain(), NavigationContext.ParentNavigationContext.ID);
				}
			}

			// With no collection, isValid stays true and the dialog closes without writing
			// anything back.
			if (isValid)
			{
				CloseAfterSave();
			}
		}

		public override void RaiseCommandChanges()
		{
			// The command is created lazily, so it may not exist yet when the collection calls
			// this.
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
				// The collection is cleaned up before the reference is dropped, then the base
				// cleanup runs last.
				_recoveryLineCollection.Cleanup();
				_recoveryLineCollection = null;
			}

			if (_deletedRecoveryLinesIdLocal != null)
			{
				_deletedRecoveryLinesIdLocal = null;
			}

			_saveCommand = null;

			base.Cleanup();
		}

		#endregion Protected Method 
	}
}
