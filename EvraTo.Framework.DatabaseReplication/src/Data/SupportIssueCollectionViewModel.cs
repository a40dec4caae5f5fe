/*
 * Shows a filterable, scrolling list of support issues fetched from the replication API. GetItems
 * sends whatever search request SetRequestParameter stored before the load runs. Changing the
 * selection re-evaluates the Edit, Resolve and View History commands, which open dialogs for the
 * selected issue; Add opens the add/edit dialog without an issue id. Cleanup drops the stored
 * request and the remarks command before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.Data
{
    public class SupportIssueCollectionViewModel : BaseScrollCollection<SupportRemarksSearchResponseViewModel>
    {
        /// <summary>
        /// Passed to the add/edit dialog for both adding and editing. MvvmLight's Set raises a
        /// property change only when the value actually differs.
        /// </summary>
        private string _selectedOfficeId;
        public string SelectedOfficeId
        {
            get => _selectedOfficeId;
            set => Set(() => SelectedOfficeId, ref _selectedOfficeId, value);
        }

        private SupportRemarksSearchRequest _requestParameter;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _resolveCommand;
        private RelayCommand _viewHistoryCommand;
        /// <summary>
        /// Each command is created on first access and then reused. RaiseCommandChanges re-queries
        /// their CanExecute delegates whenever the selection moves.
        /// </summary>
        public RelayCommand AddCommand => _addCommand ?? (_addCommand = new RelayCommand(AddSupportIssue));
        public RelayCommand EditCommand => _editCommand ?? (_editCommand = new RelayCommand(EditSupportIssue, CanEditSupportIssue));
        public RelayCommand ResolveCommand => _resolveCommand ?? (_resolveCommand = new RelayCommand(ResolveSupportIssue, CanResolveSupportIssue));
        public RelayCommand ViewHistoryCommand => _viewHistoryCommand ?? (_viewHistoryCommand = new RelayCommand(ViewHistory, CanViewHistory));

        private RelayCommand<SupportRemarksSearchResponseViewModel> _supportRemarksCommand;
        public RelayCommand<SupportRemarksSearchResponseViewModel> SupportRemarksCommand => _supportRemarksCommand ?? (_supportRemarksCommand = new RelayCommand<SupportRemarksSearchResponseViewModel>(OpenSupportRemarksDialog));

        public SupportIssueCollectionViewModel(INavigationContext context) : base(context, false)
        {
            IsFilteringEnabled = true;
        }

        protected override async Task<ScrollResult<List<SupportRemarksSearchResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Set on every fetch, not once in the constructor.
            AutoPage = true;
            List<SupportRemarksSearchResponse> supportIssueList = null;
            // Paired with RemoveIsBusy in the finally block, so the busy state is released even
            // when the call throws.
            AddIsBusy();
            try
            {
                // A cancelled call leaves the list null, so the method returns an empty result
                // instead of throwing. Any other exception propagates after the busy state is
                // released.
                supportIssueList = await VMService.DataService.ReplicationCoreAPI.GetSupportIssueSearch(_requestParameter, token);
            }
            catch (OperationCanceledException)
            {
                // ignored
            }
            finally
            {
                RemoveIsBusy();
            }

            if (supportIssueList != null && supportIssueList != null && supportIssueList.Any())
            {
                var result = supportIssueList
                    .Select(x => new SupportRemarksSearchResponseViewModel(x, NavigationContext))
                    .ToList();

                if (result != null && result.Any())
                {
                    // An IsResolved of 0 shows "No", and any other value shows "Yes".
                    result.ForEach(x => x.ResolvedStatus = x.IsResolved == 0 ? "No" : "Yes");
                }

                // The whole server list comes back as one fixed result. The incoming PagedRequest
                // is not used to page it.
                return new ScrollResult<List<SupportRemarksSearchResponseViewModel>>(result, 1, 1, 200, 1);
            }

            return ScrollResult<List<SupportRemarksSearchResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Without this, the buttons would keep the CanExecute state computed for the previous
            // selection.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        private void RaiseCommandChanges()
        {
            EditCommand?.RaiseCanExecuteChanged();
            ResolveCommand?.RaiseCanExecuteChanged();
            ViewHistoryCommand?.RaiseCanExecuteChanged();
        }

        private bool CanViewHistory()
        {
            return SelectedItem != null;
        }

        private void ViewHistory()
        {
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToViewSupportIssueHistoryDialog(NavigationContext, SelectedItem.SupportIssueId, SelectedItem.VesselName);
        }

        private bool CanResolveSupportIssue()
        {
            // Any IsResolved value other than 1 lets the issue be resolved, including values other
            // than 0.
            return SelectedItem != null && SelectedItem.IsResolved != 1;
        }

        private void ResolveSupportIssue()
        {
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToResolveSupportIssueHistoryDialog(NavigationContext, SelectedItem.SupportIssueId, SelectedItem.VesselName, false);
        }

        private bool CanEditSupportIssue()
        {
            return SelectedItem != null;
        }

        private void EditSupportIssue()
        {
            // An IsResolved of 0 opens the editor and 1 shows an info alert. Any other value does
            // nothing, even though CanEditSupportIssue enabled the command.
            if (SelectedItem.IsResolved == 0)
            {
                VMService.ModuleNavigationService.DatabaseReplication.NavigateToAddEditSupportIssueDialog(NavigationContext, SelectedItem.SupportIssueId, SelectedOfficeId);
            }
            else if (SelectedItem.IsResolved == 1)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, Messages.InactiveSupportEditMessage);
            }
        }

        private void AddSupportIssue()
        {
            // Passes null where editing passes SelectedItem.SupportIssueId.
            VMService.ModuleNavigationService.DatabaseReplication.NavigateToAddEditSupportIssueDialog(NavigationContext, null, SelectedOfficeId);
        }

        public void SetRequestParameter(SupportRemarksSearchRequest requestParameter)
        {
            _requestParameter = requestParameter;
        }

        private void OpenSupportRemarksDialog(SupportRemarksSearchResponseViewModel obj)
        {
            // The parameter comes from the view binding; a null item opens nothing.
            if (obj != null)
            {
                VMService.ModuleNavigationService.DatabaseReplication.NavigateToSupportIssueSupportRemarksDialog(NavigationContext, obj.SupportRemarks);
            }
        }

        /// <summary>
        /// The other commands and the selected office id are left for the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_requestParameter != null)
            {
                _requestParameter = null;
            }

            if (_supportRemarksCommand != null)
            {
                _supportRemarksCommand = null;
            }

            base.Cleanup();
        }
    }
}
