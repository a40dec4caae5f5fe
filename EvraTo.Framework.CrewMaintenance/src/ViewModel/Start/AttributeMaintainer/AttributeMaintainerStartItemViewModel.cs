/*
 * Drives the detail pane of the attribute maintainer, listing the attribute types of the selected
 * attribute group. Refresh cancels any earlier load, records the group id and the optional
 * active-only filter, and starts GetAttributeTypeDetails without awaiting it; that method refills
 * AttributeTypesList and selects its first entry. A Messenger registration listens for changed
 * attribute types. It re-fetches the changed type by id and then replaces it in place, inserts it
 * at the top, or removes it when it now belongs to another group. The Add and Edit commands open
 * the add/edit dialog, and both menus are built lazily and include only the items the security
 * keys permit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.AttributeMaintainer
{
    public class AttributeMaintainerStartItemViewModel : DetailViewModel<AttributeGroupDetailViewModel>
    {
        #region Private Fields

        /// <summary>
        /// Null means no active filter was chosen, and the request then keeps its default for
        /// IsFetchActiveAttributeType.
        /// </summary>
        private bool? _isActiveTypeSelected;

        /// <summary>
        /// Refresh fills this with the shown group's AttributeGroupId. It is compared against the
        /// group of changed types and passed to the add dialog.
        /// </summary>
        private string _attributeTypeId;

        private MenuItem _attributeTypesMenuAction;

        private SpecialisedObservableCollection<AttributeTypeDetailViewModel> _attributeTypesList;

        private MenuItem _attributeMenuActions;

        private RelayCommand _addAttributeTypeCommand;

        private RelayCommand _editAttributeTypeCommand;

        #endregion Private Fields

        #region Public Property

        public MenuItem AttributeTypesMenuAction
        {
            // Built on first access. Its items depend on the permissions at that moment and are
            // not rebuilt until Cleanup clears the field.
            get { return _attributeTypesMenuAction ?? (_attributeTypesMenuAction = CreateAttributeTypesMenuAction()); }
        }

        public SpecialisedObservableCollection<AttributeTypeDetailViewModel> AttributeTypesList
        {
            get { return _attributeTypesList; }
            set { Set(() => AttributeTypesList, ref _attributeTypesList, value); }
        }

        public MenuItem AttributeMenuActions
        {
            get { return _attributeMenuActions ?? (_attributeMenuActions = CreateAttributeMenuAction()); }
        }

        #endregion Public Property

        #region commands

        /// <summary>
        /// Command responsible for adding attribute type
        /// </summary>
        public RelayCommand AddAttributeTypeCommand
        {
            get { return _addAttributeTypeCommand ?? (_addAttributeTypeCommand = new RelayCommand(AddAttributeType)); }
        }

        /// <summary>
        /// Command responsible for editing attribute type.
        /// </summary>
        public RelayCommand EditAttributeTypeCommand
        {
            get { return _editAttributeTypeCommand ?? (_editAttributeTypeCommand = new RelayCommand(EditAttributeType, CanEditAttributeType)); }
        }

        #endregion commands

        #region View Lifecycle methods

        public AttributeMaintainerStartItemViewModel(INavigationContext context) : base(context)
        {
            AttributeTypesList = new SpecialisedObservableCollection<AttributeTypeDetailViewModel>();
            // Selection changes re-evaluate the Edit command, whose CanExecute depends on having a
            // selected item.
            AttributeTypesList.OnSelectedItemChanged += OnAttributeTypesListSelectedItemChange;
            // Paired with the Unregister call in Cleanup.
            Messenger.Default.Register<EntityChangedMessage<AttributeTypeDetail>>(this, EntityUpdatedMessage);
        }

        private MenuItem CreateAttributeMenuAction()
        {
            var groupDetailsListMenuItem = new MenuItem();
            // Edit appears only when the edit permission key grants access. The same key gates
            // CanEditAttributeType and the Edit item in CreateAttributeTypesMenuAction.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "B3242210-C243-4A57-B34B-7FC4AE484B69").Permission)
            {
                MenuItem searchCrewGeometry = new MenuItem("Edit Attribute", "Edit Attribute", "EditGeometry", EditAttributeTypeCommand) { DisplaySize = DisplaySize.Small };
                groupDetailsListMenuItem.Items.Add(searchCrewGeometry);
            }

            return groupDetailsListMenuItem;
        }

        private void OnAttributeTypesListSelectedItemChange(AttributeTypeDetailViewModel selectedItem)
        {
            RaiseCommandChange();
        }

        /// <summary>
        /// Method use to raise change for command.
        /// </summary>
        private void RaiseCommandChange()
        {
            _editAttributeTypeCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Methods responsible to get the attribute type details.
        /// </summary>
        private async Task GetAttributeTypeDetails(CancellationToken token, AttributeGroupDetailViewModel parameter)
        {
            // Reset is called on a non-empty list before loading, so the types of the previous
            // group are not kept alongside the new results.
            if (AttributeTypesList != null && AttributeTypesList.Any())
            {
                AttributeTypesList.Reset();
            }

            List<AttributeTypeDetail> resultList = new List<AttributeTypeDetail>();
            AddIsBusy();
            try
            {
                AttributeTypeRequest request = new AttributeTypeRequest();
                // For the "All Attributes" placeholder built in Refresh, the id comes from an
                // entity on which Refresh sets only the name.
                request.AttributeGroupId = parameter != null && parameter.Entity != null ? parameter.Entity.AttributeGroupId : null;
                if (_isActiveTypeSelected != null)
                {
                    request.IsFetchActiveAttributeType = _isActiveTypeSelected.Value;
                }

                // Only cancellation is absorbed. In that case resultList stays the empty list
                // created above, so nothing is added.
                resultList = await VMService.DataService.SSCrewingAPI.GetAttributeTypes(request, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (resultList != null && resultList.Any())
            {
                AttributeTypesList.AddRange(resultList.Select(x => new AttributeTypeDetailViewModel(x, NavigationContext)));
                // After a load, the first type is selected by default. An empty result leaves the
                // list without a selection, so Edit stays disabled.
                AttributeTypesList.SelectedItem = AttributeTypesList.FirstOrDefault();
            }
        }

        /// <summary>
        /// Method that get called when there is update on the attribute type entities.
        /// </summary>
        private async void EntityUpdatedMessage(EntityChangedMessage<AttributeTypeDetail> updatedData)
        {
            AttributeTypeDetailViewModel result = null;
            // Messages without an entity or an AttributeTypeId are ignored, and result stays null.
            if (updatedData != null && updatedData.Entity != null && !string.IsNullOrWhiteSpace(updatedData.Entity.AttributeTypeId))
            {
                List<AttributeTypeDetail> resultList = null;
                AddIsBusy();
                try
                {
                    AttributeTypeRequest request = new AttributeTypeRequest()
                    {
                        AttributeTypeId = updatedData.Entity.AttributeTypeId,
                    };
                    // The lookup shares the token created by the most recent Refresh.
                    resultList = await VMService.DataService.SSCrewingAPI.GetAttributeTypes(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (resultList != null && resultList.Any())
                {
                    result = new AttributeTypeDetailViewModel(resultList.First(), NavigationContext, false);
                }
            }

            // AttributeTypesList is null after Cleanup, so a late reply is dropped here.
            if (result != null && AttributeTypesList != null)
            {
                // Entries are matched by AttributeTypeId. The freshly fetched view model replaces
                // the listed one rather than updating it.
                var item = AttributeTypesList.Where(x => x.AttributeTypeId == result.AttributeTypeId)
                .FirstOrDefault();
                // If a group is shown and the changed type now belongs to a different group, its
                // listed entry is removed, because it is treated as having moved out of this
                // group.
                if (_attributeTypeId != null && !string.Equals(result.Entity.AttributeGroupId, _attributeTypeId))
                {
                    // A type that moved to another group and was never listed needs no action.
                    if (item != null)
                    {
                        AttributeTypesList.Remove(item);
                    }
                }
                else
                {
                    if (item != null)
                    {
                        // The new view model takes the old slot and is reselected. If the changed
                        // type sat at index 2, the fetched version replaces index 2 and becomes
                        // the selection.
                        var oldIndex = AttributeTypesList.IndexOf(item);
                        AttributeTypesList[oldIndex] = result;
                        AttributeTypesList.SelectedItem = AttributeTypesList[oldIndex];
                    }
                    else
                    {
                        // A type not yet listed is placed first and selected. This happens when
                        // all groups are shown (_attributeTypeId null) or when the type belongs to
                        // the shown group.
                        AttributeTypesList.Insert(0, result);
                        AttributeTypesList.SelectedItem = AttributeTypesList[0];
                    }
                }
            }
        }

        /// <summary>
        /// Open a dialog where user can add new attribute type.
        /// </summary>
        private void AddAttributeType()
        {
            // Passing the shown group id with a null type id opens the dialog for adding.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditAttributeTypeDialogView(NavigationContext, _attributeTypeId, null);
        }

        /// <summary>
        /// Check if user have permission to edit.
        /// </summary>
        private bool CanEditAttributeType()
        {
            // Requiring a selected item keeps EditAttributeType from dereferencing a null
            // SelectedItem.
            return AttributeTypesList != null && AttributeTypesList.SelectedItem != null
                && VMService.ModuleService.GetSecurityKey("CrewMaintenance", "B3242210-C243-4A57-B34B-7FC4AE484B69").Permission;
        }

        /// <summary>
        /// Open a dialog where user can edit the selected attribute type.
        /// </summary>
        private void EditAttributeType()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateToAddEditAttributeTypeDialogView(NavigationContext, AttributeTypesList.SelectedItem.AttributeGroupId, AttributeTypesList.SelectedItem.AttributeTypeId);
        }

        /// <summary>
        /// Creates the attribute types menu options.
        /// </summary>
        /// <returns>Menu items.</returns>
        private MenuItem CreateAttributeTypesMenuAction()
        {
            var groupDetailsListMenuItem = new MenuItem();

            // The Add and Edit entries are gated separately, so a user may see only one of them,
            // or an empty menu.
            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "C395691B-446E-482A-B9E5-244FC20013C6").Permission)
            {
                MenuItem searchVesselDetails = new MenuItem("Add", "Add", "PlusGeometry", AddAttributeTypeCommand) { DisplaySize = DisplaySize.Small };
                groupDetailsListMenuItem.Items.Add(searchVesselDetails);
            }

            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "B3242210-C243-4A57-B34B-7FC4AE484B69").Permission)
            {
                MenuItem searchCrewGeometry = new MenuItem("Edit", "Edit", "EditGeometry", EditAttributeTypeCommand) { DisplaySize = DisplaySize.Small };
                groupDetailsListMenuItem.Items.Add(searchCrewGeometry);
            }

            return groupDetailsListMenuItem;
        }

        public override void Refresh(object parameter)
        {
            // The previous token is released before a new one is created, so loads and change
            // lookups tied to the old token do not run against the new group.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var newParameter = parameter as AttributeGroupDetailViewModel;
            // Cleared on every refresh so that an earlier group's active filter does not carry
            // over.
            _isActiveTypeSelected = null;
            if (newParameter != null && newParameter.IsActiveAttributeTypeSelected != null)
            {
                _isActiveTypeSelected = newParameter.IsActiveAttributeTypeSelected.Value;
            }

            if (newParameter == null || newParameter.Entity == null)
            {
                // A missing group, or one without an entity, is replaced by an "All Attributes"
                // placeholder, and that placeholder is what the loader and base.Refresh receive.
                newParameter = new AttributeGroupDetailViewModel()
                {
                    Entity = new AttributeGroupDetail()
                    {
                        AttributeGroupName = "All Attributes"
                    }
                };
            }

            // By this point newParameter and its Entity are always non-null, so the group id is
            // taken from newParameter.AttributeGroupId.
            _attributeTypeId = newParameter != null && newParameter.Entity != null ? newParameter.AttributeGroupId : null;

            // The load is started but not awaited. Refresh returns while the list is still
            // filling, and any exception other than cancellation stays inside the discarded task.
            var T = GetAttributeTypeDetails(token, newParameter);
            base.Refresh(newParameter);
        }

        public override void Cleanup()
        {
            // Unregistering first stops change messages from reaching a view model whose list is
            // being torn down.
            Messenger.Default.Unregister<EntityChangedMessage<AttributeTypeDetail>>(this, EntityUpdatedMessage);
            if (AttributeTypesList != null)
            {
                AttributeTypesList.Cleanup();
                AttributeTypesList = null;
            }

            _attributeTypesMenuAction = null;
            _addAttributeTypeCommand = null;
            _editAttributeTypeCommand = null;

            base.Cleanup();
        }

        #endregion View Lifecycle methods
    }
}
