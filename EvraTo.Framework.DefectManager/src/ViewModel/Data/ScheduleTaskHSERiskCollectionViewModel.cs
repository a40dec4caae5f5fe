/*
 * Keeps ScheduleTaskHSERiskViewModel items in a BaseEntityCollection and routes its add and edit
 * operations to the DefectManager add/edit HSE navigation. Add passes no entity and false, edit
 * passes the chosen item's Entity and true, and both pass "AdditionalJobOrigin".
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
        /// <summary>
        /// A collection of ScheduleTaskHSERisk
        /// </summary>
        public class ScheduleTaskHSERiskCollectionViewModel : BaseEntityCollection<ScheduleTaskHSERiskViewModel>
        {
            #region Constructor
            /// <summary>
            /// A null or empty list leaves the collection empty; otherwise the items are handed to
            /// AddRange.
            /// </summary>
            public ScheduleTaskHSERiskCollectionViewModel(INavigationContext context, List<ScheduleTaskHSERiskViewModel> hSERiskList) : base(context)
            {
                if (hSERiskList != null
                   && hSERiskList.Any())
                {
                    AddRange(hSERiskList);
                }
            }
            #endregion

            #region BaseCollectionOperations
            protected override void ExecuteAdd()
            {
                VMService.ModuleNavigationService.DefectManager.NavigateAddEditHSE(NavigationContext, null, false, "AdditionalJobOrigin");
            }

            /// <summary>
            /// Edit is allowed only when a row is selected and that row has an Entity to open.
            /// </summary>
            protected override bool CanEdit()
            {
                return (SelectedItem != null
                         && SelectedItem.Entity != null);
            }

            /// <summary>
            /// Repeats the check because the item arrives as a parameter, so a null item or one
            /// without an Entity does nothing.
            /// </summary>
            protected override void ExecuteEdit(ScheduleTaskHSERiskViewModel item)
            {
                if (item != null
                    && item.Entity != null)
                {
                    VMService.ModuleNavigationService.DefectManager.NavigateAddEditHSE(NavigationContext, item.Entity, true, "AdditionalJobOrigin");
                }
            }
            #endregion
        }
    }
