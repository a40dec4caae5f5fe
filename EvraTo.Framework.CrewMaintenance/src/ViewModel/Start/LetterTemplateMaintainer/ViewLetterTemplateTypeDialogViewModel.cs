/*
 * Runs a dialog that lists letter template types, lets the user open an add or edit view for one,
 * and switches a type between active and inactive. Initialise builds the list and the
 * permission-gated context menu, and RefreshAsync stores the caller's callback and loads every
 * type. Add and edit hand RefreshGrid to the add/edit view, which reloads the whole list. A status
 * change saves only the flag, then CustomRefresh patches that one row and reselects it. Both
 * refresh paths set a flag that makes Cleanup call the stored callback once.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.LetterTemplateMaintainer
{
    public class ViewLetterTemplateTypeDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the callback passed to RefreshAsync. It is null when that parameter is not an
        /// Action, and Cleanup calls it at most once before clearing it.
        /// </summary>
        private Action _onSaveExecuted;
        /// <summary>
        /// Set by RefreshGrid and CustomRefresh. Cleanup reads it to decide whether the caller must
        /// be told that data changed.
        /// </summary>
        private bool _isAddEditActionPerformed;

        #region Public Properties
        private CrewFormTemplateTypeSummaryViewModel _selectedTemplateTypeItem;

        public CrewFormTemplateTypeSummaryViewModel SelectedTemplateTypeItem
        {
            get { return _selectedTemplateTypeItem; }
            set
            {
                // Set returns true only when the value really changes, so reselecting the same
                // item does not sync again. Copying it into TemplateTypeList.SelectedItem keeps
                // CanEdit, which reads the list, in step with the mark commands, which read this
                // property.
                if (Set(() => SelectedTemplateTypeItem, ref _selectedTemplateTypeItem, value))
                {
                    if (TemplateTypeList != null)
                    {
                        TemplateTypeList.SelectedItem = _selectedTemplateTypeItem;
                        RaiseCommandChanges();
                    }
                }
            }
        }

        private SpecialisedObservableCollection<CrewFormTemplateTypeSummaryViewModel> _templateTypeList;

        public SpecialisedObservableCollection<CrewFormTemplateTypeSummaryViewModel> TemplateTypeList
        {
            get { return _templateTypeList; }
            set { Set(() => TemplateTypeList, ref _templateTypeList, value); }
        }

        private List<MenuItem> _crewActionContextMenu;

        public List<MenuItem> CrewActionContextMenu
        {
            get { return _crewActionContextMenu; }
            set
            {
                Set(() => CrewActionContextMenu, ref _crewActionContextMenu, value);
            }
        }
        #endregion

        #region Command
        private RelayCommand _addCommand;
        /// <summary>
        /// Gets the AddCommand.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                // Created on first read and reused after that. Cleanup nulls the other command
                // fields, so a later read builds new instances of those.
                return _addCommand
                    ?? (_addCommand = new RelayCommand(AddTemplateType, CanAdd));
            }
        }

        private RelayCommand _editCommand;
        /// <summary>
        /// Gets the EditCommand.
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(EditTemplateType, CanEdit));
            }
        }

        private RelayCommand _markAsActiveCommand;
        /// <summary>
        /// Gets the MarkAsActiveCommand.
        /// </summary>
        public RelayCommand MarkAsActiveCommand
        {
            get
            {
                return _markAsActiveCommand
                    ?? (_markAsActiveCommand = new RelayCommand(MarkAsActive, CanMarkAsActive));
            }
        }

        private RelayCommand _markAsInActiveCommand;
        /// <summary>
        /// Gets the MarkAsInActiveCommand.
        /// </summary>
        public RelayCommand MarkAsInActiveCommand
        {
            get
            {
                return _markAsInActiveCommand
                    ?? (_markAsInActiveCommand = new RelayCommand(MarkAsInActive, CanMarkAsInActive));
            }
        }
        #endregion

        #region Constructor
        public ViewLetterTemplateTypeDialogViewModel() : base("Template Type", "Template Type", null)
        {

        }
        #endregion

        #region  Override Methods

        /// <summary>
        /// The list must exist before any load, because GetActiveInactiveTemplateTypes skips
        /// filling a null list. CreateCrewActions reads the command getters, which creates the
        /// commands.
        /// </summary>
        protected override void Initialise()
        {
            TemplateTypeList = new SpecialisedObservableCollection<CrewFormTemplateTypeSummaryViewModel>();

            CreateCrewActions();

            base.Initialise();
        }

        public override async Task RefreshAsync(object parameter)
        {
            // Any parameter that is not an Action leaves the callback null.
            _onSaveExecuted = parameter as Action;

            await GetActiveInactiveTemplateTypes();
        }
        #endregion

        #region Methods     
        private bool CanAdd()
        {
            return true;
        }

        private void AddTemplateType()
        {
            // An empty id asks the add/edit view to create a new type. RefreshGrid is handed over
            // as the callback that reloads the list.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateLetterMaintainerAddEditTypeView(NavigationContext, "", RefreshGrid);
        }

        private bool CanEdit()
        {
            // Checks the list's own SelectedItem, which the SelectedTemplateTypeItem setter keeps
            // in sync.
            return TemplateTypeList != null && TemplateTypeList.SelectedItem != null;
        }

        private void EditTemplateType()
        {
            VMService.ModuleNavigationService.CrewMaintenance.NavigateLetterMaintainerAddEditTypeView(NavigationContext, TemplateTypeList.SelectedItem.FttId, RefreshGrid);

        }

        private bool CanMarkAsActive()
        {
            return SelectedTemplateTypeItem != null && !SelectedTemplateTypeItem.IsActive;
        }

        private void  MarkAsActive()
        {
            // The task is not awaited, so the command returns at once while the save and refresh
            // continue.
            Task saveTemplateType = SaveTemplateTypeAsync(true);
        }

        private bool CanMarkAsInActive()
        {
           return SelectedTemplateTypeItem!=null&&SelectedTemplateTypeItem.IsActive;
        }

        private void MarkAsInActive()
        {
            Task saveTemplateType= SaveTemplateTypeAsync(false);
        }

        /// <summary>
        /// A status of true marks the selected type active and false marks it inactive. The Can
        /// checks guarantee SelectedTemplateTypeItem is non-null when this runs.
        /// </summary>
        private async Task SaveTemplateTypeAsync(bool status)
        {
            DataServices.Shared.Contracts.UpdateResponse<Common.Model.Crew.CrewFormTemplateTypeDetail> response = new DataServices.Shared.Contracts.UpdateResponse<Common.Model.Crew.CrewFormTemplateTypeDetail>();

            // ModifyOnlyIsActive limits the save to the id and flag, so this request sends no
            // other fields.
            var typeDetail = new Common.Model.Crew.CrewFormTemplateTypeDetail()
            {
                ModifyOnlyIsActive = true,
                FttId = SelectedTemplateTypeItem.FttId,
                IsActive = status

            };

            // The finally block always pairs this with RemoveIsBusy, even when the call throws.
            AddIsBusy();
            try
            {
                // If the call is cancelled, response keeps the newly constructed object, so the
                // outcome rests on that object's OperationSuccess. Any other exception sets
                // response to null and takes the failure branch.
                response = await VMService.DataService.SSCrewingAPI.SaveFormTemplateTypeDetail(typeDetail, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            catch (Exception) { response = null; }
            finally { RemoveIsBusy(); }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Template Type saved successfully.");

                if (response.Result != null)
                {
                    // Only the saved row is refreshed, using the id the server returned, instead
                    // of reloading the whole list.
                    await CustomRefresh(response.Result.FttId);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to save Template Type.");
            }
        }
        /// <summary>
        /// Fetches the summary for one id and copies it onto the matching row, or appends the row
        /// if it is missing, then selects it. The change flag is set before the fetch, so Cleanup
        /// calls back even if the fetch returns nothing.
        /// </summary>
        private async Task CustomRefresh(string fttId)
        {
            _isAddEditActionPerformed = true;

            List<Common.Model.Crew.CrewFormTemplateTypeSummary> data = null;

            AddIsBusy();
            try
            {
                // Cancellation leaves data null and the list unchanged. Exceptions other than
                // cancellation are not caught here.
                data = await VMService.DataService.SSCrewingAPI.GetFormTemplateTypeSummary(fttId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (data != null && data.Any())
            {
                // Picks the returned entry whose FttId equals the requested id.
                var updatedRecord = data.Where(x => x.FttId == fttId).First();

                if (updatedRecord != null && !string.IsNullOrWhiteSpace(updatedRecord.FttId))
                {
                    // string.Equals on two strings compares them ordinally, so ids that differ
                    // only in case do not match.
                    var recordToUpdate = TemplateTypeList.FirstOrDefault(item => string.Equals(item.FttId, updatedRecord.FttId));

                    if (recordToUpdate != null)
                    {
                        if (string.Equals(updatedRecord.FttId, recordToUpdate.FttId))
                        {
                            // The existing row object is updated in place, so the bound row and
                            // any selection of it stay the same object.
                            recordToUpdate.ShortCode = updatedRecord.ShortCode ;
                            recordToUpdate.Description = updatedRecord.Description ;
                            recordToUpdate.ScannedGroupDesc = updatedRecord.ScannedGroupDesc;
                            recordToUpdate.IsActive = updatedRecord.IsActive;
                            recordToUpdate.UpdatedBy = updatedRecord.UpdatedBy;              
                            recordToUpdate.UpdatedOn = updatedRecord.UpdatedOn;
                        }
                    }
                    else
                        TemplateTypeList.Add(new CrewFormTemplateTypeSummaryViewModel(updatedRecord, NavigationContext, false));

                    // Going through the property setter syncs the list's selection and re-raises
                    // command availability.
                    SelectedTemplateTypeItem = TemplateTypeList.Where(x => x.FttId == updatedRecord.FttId).FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// A null id requests every template type, whatever its status.
        /// </summary>
        private async Task GetActiveInactiveTemplateTypes()
        {
            List<Common.Model.Crew.CrewFormTemplateTypeSummary> data = null;

            AddIsBusy();
            try
            {
                data = await VMService.DataService.SSCrewingAPI.GetFormTemplateTypeSummary(null, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // An empty or cancelled result leaves the current rows in place rather than clearing
            // the grid.
            if (data != null && data.Any() && TemplateTypeList != null)
            {
                TemplateTypeList.Reset();
                TemplateTypeList.AddRange(
                    data.Select(item => new CrewFormTemplateTypeSummaryViewModel(item, NavigationContext, false)).ToList()
                    );
            }
            // Always runs, so command states reflect whatever selection remains after the load.
            RaiseCommandChanges();

        }

        /// <summary>
        /// The add/edit view calls this back. The id it passes is ignored, and the full reload is
        /// started without awaiting it.
        /// </summary>
        private void RefreshGrid(string fttId)
        {
            _isAddEditActionPerformed = true;

            // The task is discarded, so this returns before the list is reloaded.
            Task refreshCrew = GetActiveInactiveTemplateTypes();
        }

        /// <summary>
        /// Without the security key's permission the menu is an empty list, so edit and status
        /// changes are offered only to permitted users. Add is not part of this menu.
        /// </summary>
        public void CreateCrewActions()
        {
            List<MenuItem> crewActions = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "DF4D84A4-757C-4DF4-AD29-F8F564CA7171").Permission)
            {
                MenuItem editTemplateType = new MenuItem("Edit", "Edit", "EditGeometry", EditCommand) { DisplaySize = DisplaySize.All };
                crewActions.Add(editTemplateType);

                MenuItem makeActive = new MenuItem("Mark as Active", "Mark as Active", "AuthorisedGeometry", MarkAsActiveCommand) { DisplaySize = DisplaySize.All };
                crewActions.Add(makeActive);

                MenuItem makeInactive = new MenuItem("Mark as InActive", "Mark as InActive", "BlockGeometry", MarkAsInActiveCommand) { DisplaySize = DisplaySize.All };
                crewActions.Add(makeInactive);
            }

            CrewActionContextMenu = crewActions;
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Add is not re-raised because CanAdd never changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }


            if (MarkAsActiveCommand != null)
            {
                MarkAsActiveCommand.RaiseCanExecuteChanged();
            }

            if (MarkAsInActiveCommand != null)
            {
                MarkAsInActiveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The callback fires only if a refresh path ran during this dialog's life, and it is
            // cleared so it cannot fire twice.
            if (_isAddEditActionPerformed)
            {
                if (_onSaveExecuted != null)
                {
                    _onSaveExecuted();
                }
                _onSaveExecuted = null;
            }

            if(_templateTypeList!=null)
            {
                // The collection is cleaned up and released before the base cleanup runs.
                _templateTypeList.Cleanup();
                _templateTypeList = null;
            }

            _editCommand = null;
            _markAsActiveCommand = null;
            _markAsInActiveCommand = null;

            _selectedTemplateTypeItem = null;

            if (_crewActionContextMenu != null)
            {
                _crewActionContextMenu.Clear();
                _crewActionContextMenu = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
