/*
 * Wraps a ProjectDetailsListResponse entity for editing, adding field validation, a save routine
 * and navigation to a vessel-mapping view. The constructor starts from a new, empty entity and
 * then runs the OnCreated and OnInitialised hooks. SaveDetails sets the active flag from the
 * status key and stamps the current user onto the entity before sending it to the vessel API.
 * CreateValidation registers rules for individual properties, each returning an error message or
 * an empty string.
 */
#region Namespace

using System;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.Maintainer.Project;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using System.Threading;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.ProjectMaintainer
{
    public partial class ProjectDetailsListResponseViewModel : BaseEntityWrapper<ProjectDetailsListResponse>
    {
        #region Constructor
        /// <summary>
        /// Both hooks run after the base constructor, so they already see the new empty entity
        /// wrapped.
        /// </summary>
        public ProjectDetailsListResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ProjectDetailsListResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region Private Methods

        private void NavigateToMapVesselTab()
        {
            // ParentId is this wrapper's ID, while ProjectId comes from the project property; both
            // flags are set so the dialog is requested for the vessel-mapping-only, view-mode
            // case.
            var param = new MarineMaintenanceParameter
            {
                ProjectId = this.ProjectId,
                ParentId = ID,
                IsMapVesselOnly = true,
                IsInViewMode = true,
            };

            this.VMService.ModuleNavigationService.MarineMaintenance.NavigateToAddProjectDialogView(NavigationContext, param);
        }

        /// <summary>
        /// Changes the passed entity in place and returns the API's response rather than the input.
        /// The token reaches only the save call, not the user lookup.
        /// </summary>
        public async Task<ProjectDetailsListResponse> SaveDetails(ProjectDetailsListResponse entity, System.Threading.CancellationToken token)
        {
            var currentUser = await VMService.UserSessionData.GetCurrentUser();

            // A status that matches neither the Active key nor the Deactive key leaves isActive
            // unchanged.
            if (entity.mlaIdStatus == EnumsHelper.GetKeyValue(ProjectStatus.Active))
            {
                entity.isActive = true;
            }
            else if (entity.mlaIdStatus == EnumsHelper.GetKeyValue(ProjectStatus.Deactive))
            {
                entity.isActive = false;
            }

            // With no current user, userId and roleIdentifier keep their existing values. A user
            // without a primary role gets a null role identifier.
            if (currentUser != null)
            {
                entity.userId = currentUser.UserId;
                entity.roleIdentifier = currentUser.PrimaryRole?.RoleId;
            }

            var res = await VMService.DataService.VesselAPI.SaveProjectDetails(entity, token);

            return res;
        }

        private void CreateValidation()
        {
            AddPropertyValidation(() => this.ProjectName, () =>
            {
                if (string.IsNullOrWhiteSpace(this.ProjectName))
                {
                    return "Project Name cannot be empty";
                }

                // An empty string means the property has no error.
                return string.Empty;
            });

            AddPropertyValidation(() => this.MlaIdCategory, () =>
            {
                if (string.IsNullOrWhiteSpace(this.MlaIdCategory))
                {
                    return "Project Category cannot be empty";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => this.StartDate, () =>
            {
                if (this.StartDate == null)
                {
                    return "Start date cannot be blank.";
                }
                else if ((this.StartDate.HasValue && this.EndDate.HasValue) && this.StartDate.Value.Date > this.EndDate.Value.Date)
                {
                    return "Start date cannot be greater than end date.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => this.MlaIdStatus, () =>
            {
                if (string.IsNullOrWhiteSpace(this.MlaIdStatus))
                {
                    return "Project Status cannot be empty";
                }

                return string.Empty;
            });
        }
        #endregion
    }
}
