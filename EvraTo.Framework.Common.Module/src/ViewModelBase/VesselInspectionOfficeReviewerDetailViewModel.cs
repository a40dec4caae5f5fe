/*
 * Wraps a vessel inspection office reviewer record for binding: each property reads from and
 * writes into the entity, marks the wrapper dirty on real changes and raises PropertyChanged. Both
 * constructors run OnInitialised, which assigns SequenceNumber and registers a rule that UserName
 * must not be blank. InitialiseUserlookupControl builds a user lookup limited to the given
 * departments and preselects the reviewer already stored. Choosing or clearing a user in that
 * lookup calls OnSelectionChanged, which copies the user's id, name and role into the reviewer
 * fields through their setters. Cleanup releases the lookup before the base clean-up.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInspectionOfficeReviewerDetailViewModel : BaseEntityWrapper<VesselInspectionOfficeReviewerDetail>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public VesselInspectionOfficeReviewerDetailViewModel(VesselInspectionOfficeReviewerDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // Both constructors end here, so every instance gets a sequence number and its
            // reviewer validation rule, whether it wraps a loaded entity or a new one.
            OnInitialised();
        }

        /// <summary>
        /// Wraps a new, empty entity in the given context.
        /// </summary>
        public VesselInspectionOfficeReviewerDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new VesselInspectionOfficeReviewerDetail(), context, true, true, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Counter used only by OnInitialised; as an instance field it starts at zero, so the
        /// single call per object sets SequenceNumber to 0 and leaves this at 1.
        /// </summary>
        int _sequence;
        private UserLookupControlViewModel _userDetailLookup;
        private int _sequenceNumber;
        private List<InspectionMaintainerAttributeDetail> _departmentList;

        public string VorId
        {
            get { return Entity?.VorId; }
            // With no entity the setter does nothing; the entity is written and marked dirty only
            // when the value differs, but PropertyChanged is raised whenever an entity exists. The
            // other properties here follow the same pattern.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VorId, value))
                    {
                        Entity.VorId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VorId);
                }
            }
        }

        public string VstId
        {
            get { return Entity?.VstId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VstId, value))
                    {
                        Entity.VstId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VstId);
                }
            }
        }

        public string UserId
        {
            get { return Entity?.UserId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserId, value))
                    {
                        Entity.UserId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserId);
                }
            }
        }

        public string UserName
        {
            get { return Entity?.UserName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UserName, value))
                    {
                        Entity.UserName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UserName);
                }
            }
        }

        public string RoleIdentifier
        {
            get { return Entity?.RoleIdentifier; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleIdentifier, value))
                    {
                        Entity.RoleIdentifier = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleIdentifier);
                }
            }
        }

        public string RoleName
        {
            get { return Entity?.RoleName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        public string Remark
        {
            get { return Entity?.Remark; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        public bool IsDeleted
        {
            // With no entity the null-conditional gives a null bool, which GetValueOrDefault turns
            // into false.
            get { return (Entity?.IsDeleted).GetValueOrDefault(); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        private void OnInitialised()
        {
            SequenceNumber = _sequence++;
            CreateValidations();
        }

        /// <summary>
        /// Selection callback passed to the user lookup; it writes through the property setters, so
        /// each changed field marks the wrapper dirty and notifies the UI.
        /// </summary>
        private void OnSelectionChanged(BaseScrollItem<UserSearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                UserId = selectedItem.Entity.UserId;
                UserName = selectedItem.Entity.UserName;
                RoleIdentifier = selectedItem.Entity.RoleIdentifier;
                // RoleName is taken from the user's primary role name.
                RoleName = selectedItem.Entity.UserPrimaryRoleName;
            }
            else
            {
                // A cleared selection, or an item with no entity, empties all four fields;
                // UserName then becomes blank and fails the reviewer rule.
                UserId = null;
                UserName = null;
                RoleIdentifier = null;
                RoleName = null;
            }
        }
        private void CreateValidations()
        {
            // The rule is added only when the base provides a ValidationRules collection.
            if (ValidationRules != null)
            {
                // Returns "Reviewer cannot be blank." for a null, empty or whitespace-only
                // UserName; any other value gives an empty string.
                AddPropertyValidation(() => UserName, () => string.IsNullOrWhiteSpace(UserName) ? "Reviewer cannot be blank." : string.Empty);              
            }   
        }

        /// <summary>
        /// Call after the reviewer fields are loaded, because the preselection below reads UserId,
        /// UserName, RoleName and RoleIdentifier.
        /// </summary>
        public void InitialiseUserlookupControl(List<InspectionMaintainerAttributeDetail> departmentList)
        {
            var lstDepartments = new List<UserDepartmentViewModel>();

            // A null or empty list leaves lstDepartments empty, and the lookup is still created
            // with no departments.
            if (departmentList != null && departmentList.Any())
            {
                foreach (var department in departmentList)
                {
                    // EnumsHelper maps each AttributeName to a Departments member name, which is
                    // then parsed. Enum.Parse throws when that name is not a member, so one
                    // unmatched attribute ends the call before any lookup is built.
                    var dep = (Departments)System.Enum.Parse(typeof(Departments), EnumsHelper.GetEnumItemFromKeyValue(typeof(Departments), department.AttributeName));
                    lstDepartments.Add(new UserDepartmentViewModel(dep, NavigationContext));
                }
            }

            // OnSelectionChanged is passed in so that users picked in the lookup flow back into
            // this record's fields.
            UserDetailLookup = new UserLookupControlViewModel(NavigationContext, lstDepartments, null, OnSelectionChanged);
            // Preselects only when a UserId is already stored, such as a reviewer loaded with the
            // entity. The item is rebuilt from this wrapper's own fields, with RoleName mapped
            // back to UserPrimaryRoleName.
            if (UserDetailLookup != null && !string.IsNullOrWhiteSpace(UserId))
            {
                UserDetailLookup.SelectedItem = new BaseScrollItem<UserSearchResponse>
                {
                    Entity = new UserSearchResponse
                    {
                        UserId = UserId,
                        UserName = UserName,
                        UserPrimaryRoleName = RoleName,
                        RoleIdentifier = RoleIdentifier
                    }
                };
            }
        }

        public override void Cleanup()
        {
            // Works on the field rather than the property, so releasing the lookup raises no
            // property change. The lookup is cleaned up before the base clean-up runs.
            if (_userDetailLookup != null)
            {
                _userDetailLookup.Cleanup();
                _userDetailLookup = null;
            }

            base.Cleanup();
        }

        public UserLookupControlViewModel UserDetailLookup
        {
            get { return _userDetailLookup; }
            set
            {
                // Raises PropertyChanged on every assignment, with no equality check.
                _userDetailLookup = value;
                RaisePropertyChanged(() => UserDetailLookup);
            }
        }

        public int SequenceNumber
        {
            get { return _sequenceNumber; }
            set
            {
                // Set once per instance by OnInitialised; as with UserDetailLookup, every
                // assignment notifies.
                _sequenceNumber = value;
                RaisePropertyChanged(() => SequenceNumber);
            }
        }
    }
}
