/*
 * Holds the e-forms linked to one source record on a vessel. RefreshAsync takes vessel and
 * association data from the navigation parameter and loads the current user. When the association
 * has a SourceId, it then asks the vessel service for the linked forms and replaces the list with
 * them. Two commands open the link dialog: one adds the chosen form to the list locally through
 * OnAfterMapped, the other lets the dialog save the link and reloads through OnFormLinked.
 * SaveVesModuleAssociation later sends the list as association rows, and LinkedEformCount counts
 * items not flagged deleted.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.QueryConfiguration;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Eforms;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data.Enumerations;
using VesselModuleAssociationTable = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.VesselModuleAssociationTable;

namespace EvraTo.Framework.Common.Module.ViewModel.Eforms
{
	public partial class LinkedEFormDetailCollectionViewModel : BaseEntityCollection<LinkedEFormDetailViewModel>
	{
		#region memebers

		public Action OnChanged;

		private string _vesselId;
		private string _vesselName;
		/// <summary>
		/// Supplies AssociationTypeId, SourceName and SourceId for loads and saves. RefreshAsync
		/// must set it before SaveVesModuleAssociation runs, because the save dereferences it for
		/// every row.
		/// </summary>
		private EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail _vesModuleAssociation;
		private User _user;		

		private int _linkedEformCount;
		public int LinkedEformCount
		{
			get { return _linkedEformCount; }
			private set { Set(() => LinkedEformCount, ref _linkedEformCount, value); }
		}

		private bool _isViewMode;
		public bool IsViewMode
		{
			get { return _isViewMode; }
			private set { Set(() => IsViewMode, ref _isViewMode, value); }
		}		

		private RelayCommand _linkAddEformCommand;
		public RelayCommand LinkAddEformCommand
		{
			get { return _linkAddEformCommand ?? (_linkAddEformCommand = new RelayCommand(LinkAddEForm)); }
		}
		private RelayCommand _linkMapEformCommand;
		public RelayCommand LinkMapEformCommand
		{
			get { return _linkMapEformCommand ?? (_linkMapEformCommand = new RelayCommand(LinkMapEForm)); }
		}

		#endregion

		public LinkedEFormDetailCollectionViewModel(INavigationContext navigationContext)
			: base(navigationContext)
		{
		}

		/// <summary>
		/// The parameter is read first and the user loaded before any fetch, so every item built by
		/// the load carries UserDetail.
		/// </summary>
		public async Task RefreshAsync(ModuleNavigation.Common.LinkEFormNavigationParameter parameter)
		{
			ExtractParameter(parameter);
			await GetUser();
			if (_vesModuleAssociation != null && !string.IsNullOrWhiteSpace(_vesModuleAssociation.SourceId))
			{
				await GetWOLinkedEFormDetails();			
			}
		}

		private async Task GetWOLinkedEFormDetails()
		{
			AddIsBusy();
			List<LinkedEFormDetail> response = null;
			var request = new LinkedEFormRequest
			{
				VesselId = _vesselId,				
				VlkIdAssociationType = _vesModuleAssociation.AssociationTypeId,
				LinkedTable = _vesModuleAssociation.SourceName,
				LinkedPkIds = new List<string> {
					_vesModuleAssociation.SourceId
				}
			};
			
			try
			{
				// The service is called only when a vessel id and at least one source id exist;
				// otherwise response stays null and the current list is left as it is.
				if (request != null && !string.IsNullOrWhiteSpace(request.VesselId) && request.LinkedPkIds != null && request.LinkedPkIds.Any())
				{
					response = await VMService.DataService.VesselServiceCoreAPI.GetLinkedEFormDetails(request, GetCurrentCancellationToken());
				}
				
			}
			catch (OperationCanceledException)
			{ }
			finally
			{
				RemoveIsBusy();
			}

			// A null or empty response keeps the existing items, but the count is recalculated in
			// every case.
			if (response != null && response.Any())
			{
				this.Clear();
				AddRange(response.Select(x => new LinkedEFormDetailViewModel(x, NavigationContext, false) { VesselId = _vesselId, UserDetail = _user }));
			}
			ShowEFormCount();
		}

		private async Task GetUser()
		{
			var user = await VMService.UserSessionData.GetCurrentUser();
			if (user != null)
			{
				_user = user;
			}
		}

		private void ExtractParameter(ModuleNavigation.Common.LinkEFormNavigationParameter _parameter)
		{
			if (_parameter != null)
			{
				IsViewMode = _parameter.IsViewMode;
				_vesselId = _parameter.VesselId;				
				_vesselName = _parameter.VesselName;				
				_vesModuleAssociation = _parameter.VesModuleAssociation;				
			}
		}

		private void LinkMapEForm()
		{
			// ExistingIds holds the history ids of items not flagged deleted, so the dialog knows
			// what is already linked; it is null when the list is empty.
			VMService.ModuleNavigationService.Common.NavigateToLinkEFormDialogView(NavigationContext, new ModuleNavigation.Common.LinkEFormNavigationParameter { VesselId = _vesselId, OnAfterMapped = new Action<object>(OnAfterMapped), ExistingIds = (this.Items != null && this.Items.Any()) ? this.Items.Where(x => x.IsDeleted == false).Select(x => x.EformHistoryId).ToList() : null });
		}

		/// <summary>
		/// Opens the dialog so that the chosen e-form is linked and saved against the source
		/// record at once; the linked list is then loaded again.
		/// </summary>
		private void LinkAddEForm()
		{
			VMService.ModuleNavigationService.Common.NavigateToLinkEFormDialogView(NavigationContext, new ModuleNavigation.Common.LinkEFormNavigationParameter { VesselId = _vesselId, VesselName = _vesselName, IsFinalSave = true, VesModuleAssociation = _vesModuleAssociation, OnFormLinked = new Action<bool>(OnFormLinked), ExistingIds = (this.Items != null && this.Items.Any()) ? this.Items.Where(x => x.IsDeleted == false).Select(x => x.EformHistoryId).ToList() : null });
		}

		/// <summary>
		/// The dialog calls this once the link has been saved. The list is cleared before
		/// reloading, so an empty reload leaves it empty instead of keeping stale rows.
		/// </summary>
		private async void OnFormLinked(bool isLinked)
		{
			if (isLinked && _vesModuleAssociation != null && !string.IsNullOrWhiteSpace(_vesModuleAssociation.SourceId))
			{
				this.Clear();
				await GetWOLinkedEFormDetails();
			}
		}

		private void OnAfterMapped(object obj)
		{
			if (obj != null && obj is EformHistoryViewModel)
			{
				EformHistoryViewModel _evm = (obj as EformHistoryViewModel);
				if (_evm != null)
				{
					// Builds a list item from the history view model's fields, without saving; it
					// is stored only when SaveVesModuleAssociation runs.
					this.Add(new LinkedEFormDetailViewModel(new LinkedEFormDetail
					{
						EformHistoryId = _evm.EformHistoryId,
						EformName = _evm.EformName,
						ReportDate = _evm.DateCompleted,
						NextDueDate = _evm.NextDueDate,
						UpdatedBy = _evm.UpdatedBy,
						UpdatedOn = _evm.UpdatedOn,
						EformTemplateId=_evm.EformTemplateId,
						EformKeyName=_evm.KeyName,
						Jsondata=_evm.Jsondata
					}, NavigationContext)
					{
						// OnMappingChange points back to ShowEFormCount, so a change made on a
						// single item also updates the collection's count.
						VesselId = _vesselId,
						VesselName = _vesselName,
						UserDetail = _user,
						OnMappingChange = new Action(ShowEFormCount)

					});
					ShowEFormCount();
				}
			}
		}

		/// <summary>
		/// Counts items not flagged deleted. For example, three items with one deleted give 2; with
		/// no items the count is reset to 0.
		/// </summary>
		private void ShowEFormCount()
		{			
			if (this.Items != null)
			{
				LinkedEformCount = 0;
				if (this.Items != null && this.Items.Any())
				{
					LinkedEformCount = this.Items.Where(x => x.IsDeleted == false).Count();
				}
			}
		}
		/// <summary>
		/// Nothing is sent when the list is empty. A deleted item is sent only if it already has a
		/// VmaId, so that the stored row is removed; a deleted item without one is skipped.
		/// </summary>
		public async Task SaveVesModuleAssociation(string sourceId)
		{
			if (this.Items != null && this.Items.Any())
			{

				AddIsBusy();

				CancellationToken cancelToken = GetCurrentCancellationToken();

				VesselModuleAssociationRequest request = new VesselModuleAssociationRequest
				{
					SourcePkId = sourceId,
					ModuleAssociations = new List<VesModuleAssociationDetail>()
				};

				this.Items.ForEach(x =>
				{
					if (x.IsDeleted == false || !string.IsNullOrWhiteSpace(x.VmaId))
					{
						request.ModuleAssociations.Add(new VesModuleAssociationDetail
						{							
							VmaId=x.VmaId,
							VesId = _vesselId,
							AssociationTypeId = _vesModuleAssociation.AssociationTypeId,
							SourceName = _vesModuleAssociation.SourceName,
							RelatedId = x.EformHistoryId,
							RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.EFormHistory),
							IsDeleted=x.IsDeleted
						});
					}
				});

				UpdateResponse<bool> response = null;

				try
				{
					// The response is not inspected afterwards, and cancellation is swallowed
					// after the busy counter has been lowered.
					response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);

				}
				catch (OperationCanceledException)
				{ }
				finally
				{
					RemoveIsBusy();
				}
			}
		}
		/// <summary>
		/// Drops the listener and both cached commands, so later command access builds new
		/// instances.
		/// </summary>
		public override void Cleanup()
		{
			if (OnChanged != null)
			{
				OnChanged = null;
			}
		
			if (_linkMapEformCommand != null)
			{
				_linkMapEformCommand = null;
			}
			if (_linkAddEformCommand != null)
			{
				_linkAddEformCommand = null;
			}
			base.Cleanup();

		}


        /// <summary>
        /// Writes the same field that ExtractParameter fills and raises PropertyChanged on every
        /// assignment, even when the value is the same.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                _vesselName = value;
                RaisePropertyChanged(() => VesselName);
            }
        }

        public User User
        {
            get { return _user; }
            set
            {
                _user = value;
                RaisePropertyChanged(() => User);
            }
        }
	}
}
