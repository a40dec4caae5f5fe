/*
 * Shows the crew ranks that belong to the department selected in the rank maintainer side list.
 * Refresh falls back to a default "Master Rank Lists" wrapper when no parameter is given, then
 * reloads the ranks without awaiting the load. Each load first clears the list and the selection,
 * then fills the list and selects the first rank. Add, edit and delete are offered in a toolbar
 * menu, built only when the permission key is granted, and in a context menu. Edit and delete
 * re-check the selection and the permission whenever the selection changes. Any add, update or
 * delete message about a crew rank reloads the pane with the current parameter. The parameterless
 * constructor fills two sample ranks for the designer.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;
using static EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data.Enumerations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module;
using Telerik.Windows.Data;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.RankMaintainer
{
    public class RankMaintainerStartItemViewModel : DetailViewModel<RankMaintainerGroupWrapper>
    {
        #region CrewRankList - List of Crew Rank

        /// <summary>
        /// Null while a load is running, after a cancelled or empty load, and after Cleanup, so
        /// bound controls must accept null.
        /// </summary>
        private List<CrewRankViewModel> _crewRankList;
        public List<CrewRankViewModel> CrewRankList
        {
            get
            {
                return _crewRankList;
            }
            set
            {
                Set(() => CrewRankList, ref _crewRankList, value);
            }
        }

        #endregion

        #region CrewRankSelectedItem - CrewRank Selected Item

        private CrewRankViewModel _crewRankSelectedItem;
        public CrewRankViewModel CrewRankSelectedItem
        {
            get
            {
                return _crewRankSelectedItem;
            }
            set
            {
                Set(() => CrewRankSelectedItem, ref _crewRankSelectedItem, value);
                // Edit and delete both depend on the selected rank, so each selection change
                // re-evaluates whether they are enabled.
                RaiseCommandChanges();
            }
        }

        #endregion
        #region RankContextMenu - Rank Context Menu

        private List<MenuItem> _rankContextMenu;
        public List<MenuItem> RankContextMenu
        {
            get
            {
                return _rankContextMenu;
            }
            set
            {
                Set(() => RankContextMenu, ref _rankContextMenu, value);
            }
        }

        #endregion

        #region RankMenuActions - Rank Menu Actions

        private MenuItem _rankMenuActions;
        /// <summary>
        /// Built on first read, and the permission is checked only at that point; a change in
        /// permission does not alter the menu until Cleanup drops it.
        /// </summary>
        public MenuItem RankMenuActions => _rankMenuActions ?? (_rankMenuActions = GetNewRankGroupMenu());

        #endregion

        #region AddRankCommand - Command to add new Rank

        private RelayCommand _addRankCommand;
        /// <summary>
        /// Has no enable check, so Add is always clickable; AddRank itself decides whether the
        /// dialog may open.
        /// </summary>
        public RelayCommand AddRankCommand => _addRankCommand ?? (_addRankCommand = new RelayCommand(AddRank));

        #endregion

        #region EditRankCommand - Command to edit selected Rank

        private RelayCommand _editRankCommand;
        public RelayCommand EditRankCommand => _editRankCommand ?? (_editRankCommand = new RelayCommand(EditRank, CanEditRank));

        #endregion

        #region DeleteRankCommand - Command to delete selected Rank

        private RelayCommand _deleteRankCommand;
        /// <summary>
        /// Enabled only for an active selected rank when the user holds the rank permission; see
        /// CanDeleteRank.
        /// </summary>
        public RelayCommand DeleteRankCommand => _deleteRankCommand ?? (_deleteRankCommand = new RelayCommand(DeleteRank, CanDeleteRank));

        #endregion
        
        public RankMaintainerStartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            CrewRankList = new List<CrewRankViewModel>();

            // Unlike the toolbar menu, this menu is built eagerly and without a permission check;
            // its items still follow the edit and delete enable checks.
            CreateRankContextMenu();
            
            // Rank changes announced through the messenger reach this instance and trigger a
            // reload.
            Messenger.Default.Register<EntityChangedMessage<CrewRank>>(this, EntityChangedMessage);
        }
        
        public RankMaintainerStartItemViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            // The sample ranks are loaded only in the designer.
            if (IsInDesignMode)
            {
                CrewRankList = new List<CrewRankViewModel>();
                RankMaintainerDetails();
            }
        }

        public override void Refresh(object parameter)
        {
            if (parameter == null)
                parameter = new RankMaintainerGroupWrapper { Entity = new Lookup { Description = "Master Rank Lists" } };
            base.Refresh(parameter);

            // The load is not awaited, so Refresh returns before the ranks arrive.
            _ = SetCrewRankDetailsByDepartmentIdAsync();
        }

        private MenuItem GetNewRankGroupMenu()
        {
            var menu = new MenuItem();

            // The same permission key is also read in CanEditRank and CanDeleteRank, so menu
            // visibility and command enablement follow one permission.
            var crewRank = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "3272BFA5-9D69-4B26-AF87-58403427A144");

            // Without the permission, an empty menu is returned and no toolbar actions appear.
            if (crewRank.Permission)
            {
                var addRank = new MenuItem(CrewMaintainerFunctions.Add.GetDescription(), CrewMaintainerFunctions.Add.GetDescription(), "PlusGeometry", AddRankCommand);
                addRank.DisplaySize = DisplaySize.Small;

                var editRank = new MenuItem(CrewMaintainerFunctions.Edit.GetDescription(), CrewMaintainerFunctions.Edit.GetDescription(), "EditGeometry", EditRankCommand);
                editRank.DisplaySize = DisplaySize.Small;

                var deleteRank = new MenuItem(CrewMaintainerFunctions.Delete.GetDescription(), CrewMaintainerFunctions.Delete.GetDescription(), "DeleteGeometry", DeleteRankCommand);
                deleteRank.DisplaySize = DisplaySize.Small;

                menu.Items.Add(addRank);
                menu.Items.Add(editRank);
                menu.Items.Add(deleteRank);
            }

            return menu;
        }

        private void CreateRankContextMenu()
        {
            RankContextMenu = new List<MenuItem>
               {
                  new MenuItem(CrewMaintainerFunctions.Edit.GetDescription(), CrewMaintainerFunctions.Edit.GetDescription(), "EditGeometry", EditRankCommand) { DisplaySize = DisplaySize.Small },
                  new MenuItem(CrewMaintainerFunctions.Delete.GetDescription(), CrewMaintainerFunctions.Delete.GetDescription(), "DeleteGeometry", DeleteRankCommand) { DisplaySize = DisplaySize.Small }
               };
        }

        private async void AddRank()
        {
            // If Parameter is not a rank group wrapper or has no entity, the method does nothing.
            var navlevel = Parameter as RankMaintainerGroupWrapper;
            DepartmentLight department = null;
            if (navlevel?.Entity != null)
            {
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    // With an Identifier, the department is fetched so that its active state can
                    // be checked. Without one, as with the default master list from Refresh, the
                    // dialog opens at once with a null Identifier.
                    if (navlevel.Entity.Identifier != null)
                    {
                        department = await VMService.DataService.CrewingDataserviceAPI.GetDepartmentById(navlevel.Entity.Identifier, cancelationToken);
                    }
                    else
                    {
                        VMService.ModuleNavigationService.CrewMaintenance.CrewMaintainenceRankMaintainerAddEditDailogView(NavigationContext, navlevel.Entity.Identifier);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                // A cancelled fetch, or a null department from the service, leaves department
                // null, so nothing opens and no alert is shown.
                if (department != null)
                {
                    // Only an active department lets the add dialog open; an inactive one produces
                    // an alert instead.
                    if (department.IsActive == false)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Alert, "Ranks cannot be added to Inactive department.");
                    }
                    else
                    {
                        VMService.ModuleNavigationService.CrewMaintenance.CrewMaintainenceRankMaintainerAddEditDailogView(NavigationContext, navlevel.Entity.Identifier);
                    }
                }                
            }           
        }

        private bool CanEditRank()
        {
            // The permission is read again each time the command's enabled state is evaluated, not
            // cached.
            return CrewRankSelectedItem != null && VMService.ModuleService.GetSecurityKey("CrewMaintenance", "3272BFA5-9D69-4B26-AF87-58403427A144").Permission;
        }

        private void EditRank()
        {
            if (Parameter is RankMaintainerGroupWrapper navlevel && navlevel.Entity != null && CrewRankSelectedItem != null && CrewRankSelectedItem.Entity != null)
            {
                // Unlike AddRank, the dialog receives the selected rank view model instead of a
                // department identifier.
                VMService.ModuleNavigationService.CrewMaintenance.CrewMaintainenceRankMaintainerAddEditDailogView(NavigationContext, CrewRankSelectedItem);
            }
        }

        private bool CanDeleteRank()
        {
            // IsActive is a numeric flag; a rank with IsActive 0 cannot be deleted even when the
            // user holds the permission.
            return CrewRankSelectedItem != null && CrewRankSelectedItem.IsActive == 1 && VMService.ModuleService.GetSecurityKey("CrewMaintenance", "3272BFA5-9D69-4B26-AF87-58403427A144").Permission;
        }

        private async void DeleteRank()
        {
            // The rank view model performs the delete itself; this method only repeats the active
            // check before calling it.
            if (CrewRankSelectedItem.IsActive == 1)
            {
                await CrewRankSelectedItem.Delete();
            }
        }

        /// <summary>
        /// Fills fixed sample data for the designer; none of it comes from the data service.
        /// </summary>
        private void RankMaintainerDetails()
        {
            CrewRankList.Clear();
            var ranks = new List<CrewRankViewModel>();
            ranks.Add(new CrewRankViewModel
            {
                RankDescription = "1st Ass.Engineer",
                RankShortCode = "1st Asst.Engineer",
                CrewCategoryId = "Senior Officers",
                DepartmentId = "Engineering",
                SequenceNumber = 41011160,
                IsActive = 1,
                IsValidAppraiser = true,
                IsTrainee = true,
                IsValidSupernumerary = true,
                IsValidApplicant = true
            });
            ranks.Add(new CrewRankViewModel
            {
                RankDescription = "2nd Engr/Electrical",
                RankShortCode = "2nd Engr/Elec",
                CrewCategoryId = "Senior Officers",
                DepartmentId = "Deck/Nevigation",
                SequenceNumber = 41011160,
                IsActive = 1,
                IsValidAppraiser = false,
                IsTrainee = true,
                IsValidSupernumerary = false,
                IsValidApplicant = true
            });

            CrewRankList = ranks;
            // Setting the selection also refreshes the command states through the setter.
            CrewRankSelectedItem = ranks.FirstOrDefault();
        }

        /// <summary>
        /// Reads the fields rather than the properties, so commands that have not been created yet
        /// are not built here.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addRankCommand != null)
            {
                _addRankCommand.RaiseCanExecuteChanged();
            }

            if (_editRankCommand != null)
            {
                _editRankCommand.RaiseCanExecuteChanged();
            }

            if (_deleteRankCommand != null)
            {
                _deleteRankCommand.RaiseCanExecuteChanged();
            }
        }

        private async Task SetCrewRankDetailsByDepartmentIdAsync()
        {
            // Clearing both first leaves the pane empty while loading, and the null selection
            // disables edit and delete through the setter.
            CrewRankList = null;
            CrewRankSelectedItem = null;
            // With no navigation entity, the list stays null and no request is made.
            if (NavParameter != null && NavParameter.Entity != null)
            {
                List<CrewRank> data = null;
                // Each load gets its own token; the one from the previous load is released first.
                ReleaseCurrentCancelationToken();
                var cancelationToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    data = await VMService.DataService.CrewingDataserviceAPI.GetCrewRankDetailsByDepartmentId(NavParameter.Entity.Identifier, cancelationToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty result leaves the list null and nothing selected.
                if (data != null && data.Any())
                {
                    // Each rank DTO is wrapped with this pane's navigation context, and the first
                    // one becomes the selection.
                    CrewRankList = data.Select(x => new CrewRankViewModel(x, NavigationContext)).ToList();
                    CrewRankSelectedItem = CrewRankList.FirstOrDefault();
                }

            }
        }

        private void EntityChangedMessage(EntityChangedMessage<CrewRank> message)
        {
            // Only add, update and delete trigger a reload; other change types are ignored.
            if (message.ChangeType == ChangeTypes.Delete || message.ChangeType == ChangeTypes.Update || message.ChangeType == ChangeTypes.Add)
            {
                // Reloads with the current Parameter, so the same department stays shown; a null
                // Parameter falls back to the master-list default.
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Releases menus, lists and the selection before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_rankMenuActions != null)
            {
                _rankMenuActions.Cleanup();
                _rankMenuActions = null;
            }

            if (CrewRankList != null)
            {
                CrewRankList.Clear();
                CrewRankList = null;
            }

            if (CrewRankSelectedItem != null)
            {
                CrewRankSelectedItem.Cleanup();
                // This setter calls RaiseCommandChanges, which still finds the commands, because
                // they are nulled only further down.
                CrewRankSelectedItem = null;
            }

            if (_rankContextMenu != null)
            {
                _rankContextMenu.Clear();
                _rankContextMenu = null;
            }

            // The commands are dropped last, after the selection setter above has used them.
            _addRankCommand = null;
            _editRankCommand = null;
            _deleteRankCommand = null;
            base.Cleanup();
        }
    }
}
