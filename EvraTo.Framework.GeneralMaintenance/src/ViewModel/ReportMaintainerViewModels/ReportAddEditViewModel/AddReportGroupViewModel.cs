/*
 * Provides a dialog that creates a new report group, optionally under a parent picked from a
 * flattened view of the existing group tree. Initialise starts loading the group tree, and
 * GetLinks flattens it into ParentGroupList. RefreshAsync stores the caller's callback. Editing
 * the name or parent marks the view model dirty and re-evaluates the save command. SaveReportGroup
 * validates, sends the group to the report maintainer service, reports the outcome, passes the new
 * name to the callback and closes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel
{
    /// <summary>
    /// Report ViewModel responsible for adding report grouop.
    /// </summary>
    public class AddReportGroupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Caller-supplied callback that receives the saved group name; RefreshAsync sets it and
        /// Cleanup clears it.
        /// </summary>
        Action<string> SendDataAfterSaveAction;
        public AddReportGroupViewModel() : base("Add Group", "Add Group", new ResourceIcon("PurchasingGeometry"))
        {
        }

        #region Properties

        private SpecialisedObservableCollection<ReportGroupLightViewModel> _parentGroupList;
        public SpecialisedObservableCollection<ReportGroupLightViewModel> ParentGroupList
        {
            get { return _parentGroupList; }
            set { Set(() => ParentGroupList, ref _parentGroupList, value); }
        }

        private ReportGroupLightViewModel _selectedParentGroup;
        public ReportGroupLightViewModel SelectedParentGroup
        {
            get { return _selectedParentGroup; }
            set
            {
                if (Set(() => SelectedParentGroup, ref _selectedParentGroup, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        private string _groupName;
        public string GroupName
        {
            get { return _groupName; }
            set
            {
                if (Set(() => GroupName, ref _groupName, value))
                {
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            }
        }

        #endregion Properties
        #region SaveReportGroupCommand

        private RelayCommand _saveReportGroupCommand;
        public RelayCommand SaveReportGroupCommand
        {
            get
            {
                // Created on first access, and RaiseCommandChanges also reaches it through this
                // getter; after Cleanup nulls the field, the next read builds a fresh command.
                return _saveReportGroupCommand ?? (_saveReportGroupCommand = new RelayCommand(SaveReportGroup, CanSaveReportGroup));
            }
        }
        #endregion SaveReportGroupCommand

        #region GetAvailableGroups

        /// <summary>
        /// Runs as async void, so callers do not wait for it and the list arrives whenever the
        /// service answers.
        /// </summary>
        private async void GetAvailableGroups(CancellationToken cancellationToken)
        {
            var folders = new List<ReportGroupLightViewModel>();
            try
            {
                var items = await VMService.DataService.ReportMaintainerService.GetReportGroupList(cancellationToken);
                if (items != null && items.Any())
                {
                    // Each group becomes a ReportGroupLightViewModel bound to this dialog's
                    // navigation context; their Children form the tree that GetLinks walks.
                    folders.AddRange(items.Select(x => new ReportGroupLightViewModel(x, NavigationContext)));
                }
            }
            catch (OperationCanceledException)
            { }

            // Convert Tree item into flat list.
            var convertedFolderhierarchy = GetLinks(folders).ToList();

            // Both branches assign a new collection, so an empty or cancelled load still replaces
            // the bound list with an empty one.
            if (convertedFolderhierarchy != null && convertedFolderhierarchy.Any())
            {
                ParentGroupList = new SpecialisedObservableCollection<ReportGroupLightViewModel>(convertedFolderhierarchy.ToList());
            }
            else
            {
                ParentGroupList = new SpecialisedObservableCollection<ReportGroupLightViewModel>();
            }
        }

        /// <summary>
        /// Flattens the group tree, each node followed by its children.
        /// </summary>
        public IEnumerable<ReportGroupLightViewModel> GetLinks(IEnumerable<ReportGroupLightViewModel> masterList)
        {
            // Depth-first pre-order: for roots A (child B, whose child is C) and D, the output is
            // A, B, C, D.
            foreach (var node in masterList)
            {
                yield return node;
                foreach (var child in GetLinks(node.Children))
                {
                    yield return child;
                }
            }
        }

        #endregion GetAvailableGroups

        #region AddValidation

        private void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => GroupName), () =>
            string.IsNullOrWhiteSpace(GroupName) ? "Group name can not be blank." : null);
        }

        #endregion AddValidation

        #region Interface Implementations

        /// <summary>
        /// Save stays disabled until a property setter calls AddIsDirty; the blank-name check runs
        /// only inside SaveReportGroup.
        /// </summary>
        private bool CanSaveReportGroup() => IsDirty;

        /// <summary>
        /// Performs task of saving report group
        /// </summary>
        private async void SaveReportGroup()
        {
            var valid = Validate();
            if (!valid)
            {
                return;
            }
            // When no callback was supplied, nothing is sent to the service and the dialog simply
            // closes.
            if (SendDataAfterSaveAction != null)
            {
                var token = GetCurrentCancellationToken();
                bool isSaved = false;
                AddIsBusy();
                try
                {
                    // The parent id is read from ParentGroupList.SelectedItem, not from
                    // SelectedParentGroup; with no selection the group is saved without a
                    // ParentNode.
                    if (GroupName != null && ParentGroupList != null && ParentGroupList.SelectedItem != null)
                    {
                        isSaved = await VMService.DataService.ReportMaintainerService.SaveReportGroup(new ReportGroup { Description = GroupName, ParentNode = ParentGroupList.SelectedItem.RpgId }, token);
                    }
                    else if(GroupName != null)
                    {
                        isSaved = await VMService.DataService.ReportMaintainerService.SaveReportGroup(new ReportGroup { Description = GroupName }, token);
                    }
                }
                catch (OperationCanceledException)
                { }
                // Reached after a cancellation too, so the busy flag is cleared. A failed or
                // cancelled save is reported and the dialog stays open.
                RemoveIsBusy();
                // This also covers a null GroupName, where neither branch ran and isSaved stayed
                // false.
                if (!isSaved)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to create group.");
                    return;
                }
                VMService.DialogService.AlertOnUI(MessageType.Info, "Group created successfully.");
                SendDataAfterSaveAction(GroupName);
            }
            CloseAfterSave();
        }

        #endregion Save

        /// <summary>
        /// The group load starts before base initialisation and is not awaited.
        /// </summary>
        protected override void Initialise()
        {
            var token = GetCurrentCancellationToken();
            GetAvailableGroups(token);
            base.Initialise();
        }

        public override Task RefreshAsync(object parameter)
        {
            // The parameter must be a Dictionary<string, object> with an "Action" key, because the
            // indexer throws when the key is absent; a value of another type leaves the callback
            // null.
            if (parameter != null && parameter is System.Collections.Generic.Dictionary<string, object>)
            {
                var param = parameter as System.Collections.Generic.Dictionary<string, object>;
                SendDataAfterSaveAction = param["Action"] as Action<string>;
            }
            return base.RefreshAsync(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (SaveReportGroupCommand != null)
            {
                SaveReportGroupCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Closing is blocked while a save holds the busy flag.
        /// </summary>
        public override bool CanClose() => !IsBusy;

        /// <summary>
        /// Releases the cached command, the group collection and the callback so the dialog holds
        /// no references after it closes.
        /// </summary>
        public override void Cleanup()
        {
            if (_saveReportGroupCommand != null)
            {
                _saveReportGroupCommand = null;
            }
            if (ParentGroupList != null)
            {
                ParentGroupList.Cleanup();
                ParentGroupList = null;
            }
            SelectedParentGroup = null;
            SendDataAfterSaveAction = null;
            base.Cleanup();
        }
    }
}
