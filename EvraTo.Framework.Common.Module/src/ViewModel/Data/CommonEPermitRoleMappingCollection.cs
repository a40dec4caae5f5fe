/*
 * Holds the role rows for one e-permit section and reconciles them with a role list chosen
 * elsewhere. Removed roles stay in the collection and are only flagged as deleted, so callers must
 * filter on IsDeleted.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Maintainer;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.EPermitMaintainer;
using EvraTo.Framework.Common.Model.Shared;
using EvraTo.Framework.Common.Module.ViewModelBase.EPermitMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonEPermitRoleMappingCollection : SpecialisedObservableCollection<EPermitRoleDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// Copied onto every role that UpdateRoles creates. Set it through EspId before calling
        /// UpdateRoles.
        /// </summary>
        private string _espId;
        #endregion

        #region Properties

        public string EspId { get => _espId; set => _espId = value; }

        #endregion

        #region Ctr

        /// <summary>
        /// An empty role list in the given context.
        /// </summary>
        public CommonEPermitRoleMappingCollection(INavigationContext context) : base(context)
        {
        }

        /// <summary>
        /// Wraps each saved role detail in a view model. When there are no saved roles, edit mode
        /// gets a single "Not Applicable" placeholder row and view mode gets an empty list.
        /// </summary>
        public CommonEPermitRoleMappingCollection(INavigationContext context, List<EPermitRoleDetail> items, bool isEdit) : this(context)
        {            
            if (items != null && items.Any())
            {
                // Returning here keeps the placeholder out of a list that already has real roles.
                AddRange(items.Select(r => new EPermitRoleDetailViewModel(r, NavigationContext)));
                return;
            }

            if (isEdit)
            {
                Add(new EPermitRoleDetailViewModel(new EPermitRoleDetail {EsrRoleId = WorkFlowRoleType.NotApplicable.GetKeyValue(), RoleName = "Not Applicable"}, NavigationContext));
            }
        }

        //Note: for design
        public CommonEPermitRoleMappingCollection() : base(Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion


        #region Method

        /// <summary>
        /// A null list does nothing. Otherwise roles that are not yet present are added and marked
        /// dirty, and deleted roles that return are restored. Example: the rows hold roles A and B
        /// and items holds B and C. C is added, B is kept, and A is flagged deleted.
        /// </summary>
        public void UpdateRoles(List<SecRoleResponse> items)
        {
            if (items != null)
            {
                items.ForEach(x =>
                {
                    if (!this.Any(y => y.EsrRoleId == x.RoleId))
                    {
                        Add(new EPermitRoleDetailViewModel(new EPermitRoleDetail{EsrRoleId = x.RoleId, RoleName = x.RoleName, EspId = _espId}, NavigationContext));
                        AddIsDirty();
                    }
                    else if (this.Any(y => y.EsrRoleId == x.RoleId && y.IsDeleted))
                    {
                        var item = this.FirstOrDefault(y => y.EsrRoleId == x.RoleId);
                        if (item != null) item.IsDeleted = false;
                    }
                });


                // Any row whose id is missing from items is flagged deleted, including the
                // placeholder. An empty list flags every row.
                this.Where(r => !items.Any(y => y.RoleId == r.EsrRoleId)).ForEach(x => x.IsDeleted = true);
            }
        }
        #endregion
    }

}
