/*
 * Provides a helper that copies a responsibility service record field by field, and a view model
 * for one responsibility row. The copy gets new lists, a new user object and new email feature
 * objects, so it shares no collections with the source. The view model builds a user lookup
 * limited to the single department named by a department id string. Picking a user sets UsrId and,
 * if the owner attached a callback, asks whether that user already holds the responsibility. When
 * the callback answers yes, the pick is undone and an alert is shown.
 */
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Collections.Generic;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public static class VesselManagementUtilities
    {
        /// <summary>
        /// A null source returns null.
        /// </summary>
        public static VesselManagementResponsibilityService CopyResponsibility(VesselManagementResponsibilityService source)
        {
            if (source == null) return null;
            var clonedResponsibility = new VesselManagementResponsibilityService
            {
                DepartmentId = source.DepartmentId,
                IsDeleted = source.IsDeleted,
                IsKeyContact = source.IsKeyContact,
                ResponsibilityFullName = source.ResponsibilityFullName,
                ResponsibilityServiceId = source.ResponsibilityServiceId,
                ResponsibilityType = source.ResponsibilityType,
                ResponsibilityTypeId = source.ResponsibilityTypeId,
                Sequence = source.Sequence,
                ValidFromDate = source.ValidFromDate,
                ValidToDate = source.ValidToDate,
                VesselManagementId = source.VesselManagementId
            };

            // A null or empty source list is not copied, so the clone keeps whatever its own
            // initialiser gives for that list.
            if (source.MinDateValidateFrom != null && source.MinDateValidateFrom.Any())
            {
                clonedResponsibility.MinDateValidateFrom = new List<String>();
                foreach (var dateFrom in source.MinDateValidateFrom)
                {
                    clonedResponsibility.MinDateValidateFrom.Add(dateFrom);
                }
            }

            if (source.MaxDateValidateTo != null && source.MaxDateValidateTo.Any())
            {
                clonedResponsibility.MaxDateValidateTo = new List<String>();
                foreach (var dateTo in source.MaxDateValidateTo)
                {
                    clonedResponsibility.MaxDateValidateTo.Add(dateTo);
                }
            }

            // The responsible user is copied into a new UserSearchResponse, so edits to the
            // clone's user leave the source untouched.
            if (source.ResponsibleUser != null)
            {
                clonedResponsibility.ResponsibleUser = new UserSearchResponse
                {
                    UserId = source.ResponsibleUser.UserId,
                    ExternalUserId = source.ResponsibleUser.ExternalUserId,
                    UserName = source.ResponsibleUser.UserName,
                    DepartmentName = source.ResponsibleUser.DepartmentName,
                    UserEmail = source.ResponsibleUser.UserEmail,
                    UserLocation = source.ResponsibleUser.UserLocation,
                    CompanyName = source.ResponsibleUser.CompanyName,
                    UserMobileNo = source.ResponsibleUser.UserMobileNo,
                    UserPrimaryRoleName = source.ResponsibleUser.UserPrimaryRoleName,
                    RoleIdentifier = source.ResponsibleUser.RoleIdentifier,
                    UserForeName = source.ResponsibleUser.UserForeName,
                    UserSurName = source.ResponsibleUser.UserSurName
                };
            }

            // Each email feature becomes a new object with the same four values.
            if (source.PayrollEmailFeatures != null && source.PayrollEmailFeatures.Any())
            {
                clonedResponsibility.PayrollEmailFeatures = new List<VesselResponsibilityEmailFeature>();
                foreach (var item in source.PayrollEmailFeatures)
                {
                    clonedResponsibility.PayrollEmailFeatures.Add(new VesselResponsibilityEmailFeature
                    {
                        IsSelected = item.IsSelected,
                        RelatedPrimaryId = item.RelatedPrimaryId,
                        VesselModuleAssociationId = item.VesselModuleAssociationId,
                        VesselResponsibilityServiceId = item.VesselResponsibilityServiceId
                    });
                }
            }

            return clonedResponsibility;
        }
    }

    public class VesselManagmentResponsibilityServiceEntityViewModel : VesselResponsibilityServiceDetailsViewModel
    {
        #region Constructor
        #region Public
        /// <summary>
        /// For an existing entity. _deptId must be set before BindUserLookup, because the lookup's
        /// department is parsed from it.
        /// </summary>
        public VesselManagmentResponsibilityServiceEntityViewModel(VesselResponsibilityServiceDetails entity, INavigationContext context, string deptId)
            : base(entity, context)
        {
            _deptId = deptId;
            UserLookupControl = BindUserLookup();
        }

        /// <summary>
        /// For a new row; the lookup is built the same way.
        /// </summary>
        public VesselManagmentResponsibilityServiceEntityViewModel(INavigationContext context, string deptId): base(context)
        {
            _deptId = deptId;
            UserLookupControl = BindUserLookup();
        }

        /// <summary>
        /// Builds no lookup, so UserLookupControl stays null; Cleanup tolerates that.
        /// </summary>
        public VesselManagmentResponsibilityServiceEntityViewModel() : base() { }
        #endregion
        #endregion

        #region Private
        
        /// <summary>
        /// _selectedUserId is set only in AfterInitialised and is exposed read-only.
        /// </summary>
        string _deptId, _selectedUserId;
        string _responsibilityName;
        UserLookupControlViewModel _userLookupControl;
        bool? _isKeyContract;
        #endregion

        #region Public
        /// <summary>
        /// Set by the owner. It receives this row and returns true when the chosen user already
        /// holds the responsibility, which triggers a rollback.
        /// </summary>
        public Func<VesselResponsibilityServiceDetailsViewModel, bool> OnChangeCheckResponsibilityValue;

        public string SelectedUserId
        {
            get
            {
                return _selectedUserId;
            }
        }


        public string ResponsibilityName
        {
            get
            {
                return _responsibilityName;
            }
            set
            {
                Set(() => ResponsibilityName, ref _responsibilityName, value);
            }
        }

        public UserLookupControlViewModel UserLookupControl
        {
            get
            {
                return _userLookupControl;
            }
            set
            {
                Set(() => UserLookupControl, ref _userLookupControl, value);
            }
        }

        public bool? IsKeyContract
        {
            get
            {
                return _isKeyContract;
            }
            set
            {
                Set(() => IsKeyContract, ref _isKeyContract, value);
            }
        }
        #endregion

        #region Event

        /// <summary>
        /// Records the entity's user id at initialisation; later lookup picks change UsrId but do
        /// not update SelectedUserId.
        /// </summary>
        protected override void AfterInitialised()
        {
            _selectedUserId = base.Entity.UsrId;
        }

        #region Methods
        #region Private
        /// <summary>
        /// Preselects the current user when UserDetail is set; otherwise the lookup starts with a
        /// scroll item wrapping null. The one department is both the only choice and the selected
        /// one.
        /// </summary>
        UserLookupControlViewModel BindUserLookup()
        {
            UserLookupControlViewModel userLookupControl = null;
            UserSearchResponse responseItem = null;
            if (UserDetail != null)
            {
                responseItem = new UserSearchResponse()
                {
                    UserId = base.Entity.UsrId,
                    UserName = base.Entity.UserDetail.UsrDisplayName
                };
            }

            Departments dept;
            // The TryParse result is ignored, so an unmatched id leaves dept at the default
            // Departments value.
            Enum.TryParse(EnumsHelper.GetEnumItemFromKeyValue(typeof(Departments), _deptId), out dept);
            UserDepartmentViewModel department = new UserDepartmentViewModel(dept, NavigationContext);

            var departments = new List<UserDepartmentViewModel>() { department };

            userLookupControl = new UserLookupControlViewModel(NavigationContext, departments, department, UserLookupSelectionChanged);
            userLookupControl.SelectedItem = new BaseScrollItem<UserSearchResponse>(responseItem);

            return userLookupControl;
        }

        /// <summary>
        /// UsrId is assigned before the callback runs, so the check sees the newly picked user. A
        /// duplicate clears both the lookup selection and UsrId. An empty pick or a blank user id
        /// also resets UsrId to null.
        /// </summary>
        void UserLookupSelectionChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.UserId))
            {
                UsrId = selectedItem.Entity.UserId;
                if (OnChangeCheckResponsibilityValue != null)
                {
                    bool hasResponsibility = OnChangeCheckResponsibilityValue(this);
                    if (hasResponsibility)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Responsibility has already assigned to this user.");
                        UserLookupControl.SelectedItem = null;
                        UsrId = null;
                    }
                }
            }
            else
            {
                UsrId = null;
            }
        }

        #endregion
        #endregion

        #region Overrides
        /// <summary>
        /// Releases the lookup and drops the owner's callback before the base cleanup, so the row
        /// no longer holds a reference to its owner's check.
        /// </summary>
        public override void Cleanup()
        {
            if (UserLookupControl != null)
            {
                UserLookupControl.Cleanup();
                UserLookupControl = null;
            }
            if(OnChangeCheckResponsibilityValue != null)
            {
                OnChangeCheckResponsibilityValue = null;
            }
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
