/*
 * Wraps an entity project details response for display. It exposes start and end dates that write
 * through to the entity, and a command that opens a dialog for the mapped entity. The command
 * passes the project identifier to the account maintenance navigation service and requests view
 * mode.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Windows;
using EvraTo.Framework.Common.Model.Accounts;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class EntityProjectDetailsResponseViewModel : BaseEntityWrapper<EntityProjectDetailsResponse>
    {
        #region Command
        /// <summary>
        /// The backing field stays null until the command is first read. The getter then creates
        /// the RelayCommand once and reuses it.
        /// </summary>
        private RelayCommand _navigateToMappedEntityCommand;
        public RelayCommand NavigateToMappedEntityCommand
        {
            get
            {
                return _navigateToMappedEntityCommand ?? (_navigateToMappedEntityCommand = new RelayCommand(NavigateMappedEntity));
            }
        }
        #endregion
        #region Public Properties
        public DateTime? StartDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.StartDate;
            }

            // With no entity the assignment is ignored. The dirty flag changes only when the value
            // differs, but the notification is raised on every assignment.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StartDate, value))
                    {
                        Entity.StartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StartDate);
                }
            }
        }
        public DateTime? EndDate
        {
            get
            {
                return Entity == null ? default(DateTime?) : Entity.EndDate;
            }

            // This follows the same write-through rules as StartDate, with null allowed.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EndDate, value))
                    {
                        Entity.EndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EndDate);
                }
            }
        }
        #endregion

        /// <summary>
        /// It builds the navigation parameters by string key, so a receiver reads them under
        /// exactly "ProjectId" and "IsInViewMode". IsInViewMode is always true here, so the dialog
        /// is always asked to open in view mode. ProjectId is read at the moment the command runs.
        /// </summary>
        private void NavigateMappedEntity()
        {
            var param = new Dictionary<string, object>()
            {
                {"ProjectId",ProjectId },
                {"IsInViewMode",true }
            };
            VMService.ModuleNavigationService.AccountMaintenance.NavigateMappedEntityDialog(NavigationContext, param);
        }
    }
}
