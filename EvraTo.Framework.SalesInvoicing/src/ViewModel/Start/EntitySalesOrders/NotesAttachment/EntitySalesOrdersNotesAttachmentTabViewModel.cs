/*
 * Backs the notes and attachments tab of a sales order preview. On each refresh it fetches the
 * order's general detail and lazily builds an attachment collection pointed at the order's SloId.
 * Edits to the general detail raise PropertyChanged, which re-evaluates the Save and Cancel
 * commands; both are enabled only while that detail is dirty. Saving posts the entity, clears
 * dirty state on the tab and the navigation context, re-runs NavigateRefresh and broadcasts an
 * update message. Add, edit, delete and note-edit rights are read from module security keys, and
 * Cleanup detaches handlers and cleans up the child view models.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.NotesAttachment
{
	public class EntitySalesOrdersNotesAttachmentTabViewModel : TabItemViewModel<EntitySalesOrdersPreviewViewModel>
	{
		#region declaration

		/// <summary>
		/// Invoked through RaiseValueChanged whenever the attachment collection reports a change;
		/// it stays null when nobody listens.
		/// </summary>
		public Action ValueChanged;

		#region private variables

		private DocumentDetailCollectionViewModel _attachments;

		private bool _isEditNotes;

		private SalesOrderGeneralDetailViewModel _generalDetailViewModel;

		private bool _canEditAttachments;

		private bool _canAddAttachments;

		private bool _canDeleteAttachments;

		#endregion

		#region private RelayCommands

		private RelayCommand _saveCommand;

		private RelayCommand _cancelCommand;

		public DocumentDetailCollectionViewModel Attachments
		{
			get { return _attachments; }
			set { this.Set(() => this.Attachments, ref _attachments, value); }
		}

		public bool IsEditNotes
		{
			get { return _isEditNotes; }
			set { this.Set(() => this.IsEditNotes, ref _isEditNotes, value); }
		}

		public SalesOrderGeneralDetailViewModel GeneralDetailViewModel
		{
			get { return _generalDetailViewModel; }
			set { this.Set(() => this.GeneralDetailViewModel, ref _generalDetailViewModel, value); }
		}

		public bool CanEditAttachments
		{
			get { return _canEditAttachments; }
			set { this.Set(() => this.CanEditAttachments, ref _canEditAttachments, value); }
		}

		public bool CanAddAttachments
		{
			get { return _canAddAttachments; }
			set { this.Set(() => this.CanAddAttachments, ref _canAddAttachments, value); }
		}

		public bool CanDeleteAttachments
		{
			get { return _canDeleteAttachments; }
			set { this.Set(() => this.CanDeleteAttachments, ref _canDeleteAttachments, value); }
		}

		public RelayCommand SaveCommand
		{
			// Created on first access, so RaiseCommandChanges skips a command that is still null
			// and no CanExecute event fires before something reads the property.
			get { return _saveCommand ?? (_saveCommand = new RelayCommand(this.Save, this.CanSave)); }
		}

		public RelayCommand CancelCommand
		{
			get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(this.Cancel, this.CanCancel)); }
		}

		#endregion

		#endregion
		#region constructor
		/// <summary>
		/// The title text goes to the base tab. The three attachment flags are set here from the
		/// security service and are not read again on refresh.
		/// </summary>
		public EntitySalesOrdersNotesAttachmentTabViewModel(INavigationContext context)
			: base(context, "NOTES & ATTACHMENTS", false)
		{
			CanAddAttachments = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "0FC1556E-DA9C-456A-A9BD-615653A641C5").Permission;
			CanEditAttachments = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "A73B8258-EEF3-464C-8E50-E59322441RENTEVIA").Permission;
			CanDeleteAttachments = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "B9594E96-6705-4971-A8C6-A0D573AE13A5").Permission;
		}
		#region public/override methods

		public override async void Refresh(EntitySalesOrdersPreviewViewModel parameter)
		{
			// Replaces the current cancellation token before fetching, so the detail load below
			// runs with a freshly created token.
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();

			// Details load only when the already-set Parameter carries both a company id and an
			// order number; otherwise GeneralDetailViewModel keeps its previous value.
			if (this.Parameter != null &&
				!string.IsNullOrWhiteSpace(this.Parameter.AccountingCompanyId) &&
				!string.IsNullOrWhiteSpace(this.Parameter.OrderNumber))
			{
				await GetGeneralDetails(token);
			}

			// The collection is built once for the tab's lifetime and subscribed to
			// RaiseValueChanged; later refreshes reuse the same instance.
			if (Attachments == null)
			{
		
				Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
				{
					DocumentSubModule = SubModule.PO,
					Category = DocumentCategory.Attachment,
					EtxId = "GLAS00000243",
					SourceId = Parameter.SloId,
					IsFinalSave = true,
					EditAttachmentSecurityId = "A73B8258-EEF3-464C-8E50-E59322441RENTEVIA",
					DeleteAttachmentSecurityId = "B9594E96-6705-4971-A8C6-A0D573AE13A5",
					IsAuditLog = true
				});
				Attachments.OnDocumentCollectionChanged += RaiseValueChanged;
			}

			if (Attachments != null && Attachments.Parameters != null && this.Parameter != null)
			{
				// Repoints the reused collection at the current order, so switching orders shows
				// that order's attachments when the collection refreshes.
				Attachments.Parameters.SourceId = this.Parameter.SloId;
			}

			Attachments.Refresh();

			RaiseCommandChanges();

			base.Refresh(parameter);
		}

		public override void NavigateRefresh(object parameter)
		{
			// The note-edit permission is read again on every navigation, including the calls made
			// after a save or a cancel.
			IsEditNotes = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "5D9B133F-0C9F-4698-9C69-E2DC0ED9C20E").Permission;

			base.NavigateRefresh(parameter);
		}

		/// <summary>
		/// A canceled fetch is swallowed and leaves response null. That falls through to an empty
		/// detail view model, so the method always ends with a non-null GeneralDetailViewModel
		/// wired to command updates.
		/// </summary>
		public async Task GetGeneralDetails(System.Threading.CancellationToken token)
		{
			SalesOrderGeneralDetail response = null;
			AddIsBusy();
			try
			{
				response =
				   await
					   VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderGeneralDetail(
						   this.Parameter.AccountingCompanyId, this.Parameter.OrderNumber, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			if (response != null)
			{
				GeneralDetailViewModel = new SalesOrderGeneralDetailViewModel(response, NavigationContext);
				GeneralDetailViewModel.PropertyChanged += OrderNotes_PropertyChanged;
			}
			else
			{
				GeneralDetailViewModel = new SalesOrderGeneralDetailViewModel(NavigationContext);
				GeneralDetailViewModel.PropertyChanged += OrderNotes_PropertyChanged;
			}
		}


		private void OrderNotes_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
		{
			RaiseCommandChanges();
		}

	
		/// <summary>
		/// Notifies only commands that already exist. It runs after each refresh and on every
		/// property change of the detail view model.
		/// </summary>
		private void RaiseCommandChanges()
		{
			if (_saveCommand != null)
			{
				_saveCommand.RaiseCanExecuteChanged();
			}

			if (_cancelCommand != null)
			{
				_cancelCommand.RaiseCanExecuteChanged();
			}
		}

		/// <summary>
		/// Save and Cancel share this rule: each is enabled only while the loaded detail has
		/// unsaved edits.
		/// </summary>
		private bool CanSave()
		{
			return _generalDetailViewModel != null && _generalDetailViewModel.IsDirty;
		}

		private void Save()
		{
			// RelayCommand takes a synchronous Action, so the async save is started here and its
			// task is not awaited.
			Task saveTask = SaveAsync();
		}

		private async Task SaveAsync()
		{
			ReleaseCurrentCancelationToken();
			var token = CreateCurrentCancelationToken();
			DataServices.Shared.Contracts.UpdateResponse<SalesOrderGeneralDetail> response = null;
			AddIsBusy();
			try
			{
				// RefetchAfterSave is false, and the returned detail is not used to rebuild the
				// view model; only whether the response is non-null is checked.
				SaveSalesOrderNotesRequest request = new SaveSalesOrderNotesRequest() { Item = _generalDetailViewModel.Entity, RefetchAfterSave = false };
				response = await VMService.DataService.SalesOrderServiceCoreAPI.SaveSalesEntityOrderNotes(request, token);
			}
			catch (OperationCanceledException)
			{
			}
			finally
			{
				RemoveIsBusy();
			}

			// A null response covers both cancellation and a service call that returned nothing,
			// and both cases show the error alert.
			if (response != null)
			{
				VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Info, "Order notes saved successfully.");
				// Dirty state is cleared on both the tab and the navigation context before
				// refreshing; afterwards other views receive an update message for the order.
				ClearIsDirty();

				if (NavigationContext != null)
				{
					NavigationContext.ClearIsDirty();
				}

				if (this.Parameter != null)
				{
					this.NavigateRefresh(this.Parameter);
				}
				this.Parameter.RaiseEntityChangeMessage(ChangeTypes.Update);
			}
			else
			{
				VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Error, "Could not save order notes.");
			}
		}

		private void RaiseValueChanged()
		{
			if (ValueChanged != null)
			{
				ValueChanged();
			}
		}

		/// <summary>
		/// Clears the same dirty flags as a successful save and re-runs NavigateRefresh, but makes
		/// no service call and sends no change message.
		/// </summary>
		private void Cancel()
		{
			ClearIsDirty();

			if (NavigationContext != null)
			{
				NavigationContext.ClearIsDirty();
			}

			if (this.Parameter != null)
			{
				this.NavigateRefresh(this.Parameter);
			}
		}

		private bool CanCancel()
		{
			return _generalDetailViewModel != null && _generalDetailViewModel.IsDirty;
		}

		public override void Cleanup()
		{
			// Unsubscribes before cleaning up the detail view model, so a late property change
			// cannot re-evaluate commands on a released tab. The commands are nulled afterwards,
			// so their getters would build new ones.
			if (_generalDetailViewModel != null)
			{
				_generalDetailViewModel.PropertyChanged -= OrderNotes_PropertyChanged;
				_generalDetailViewModel.Cleanup();

				_generalDetailViewModel = null;
			}

			if (_attachments != null)
			{
				_attachments.Cleanup();
				_attachments = null;
			}

			_saveCommand = null;
			_cancelCommand = null;

			base.Cleanup();
		}

		#endregion
	}
		#endregion
}
