/*
 * Loads the finding sub-categories for one category, at most once per instance, and exposes them
 * as multi-select dropdown items. InitialiseSubCategoryList checks a flag, then awaits the fetch
 * with the current cancellation token. The fetch marks the view model busy around the service call
 * and ignores cancellation. It then keeps only the returned rows whose lookup code matches the
 * sub-category type. Cleanup empties and releases the list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel;
using System.Threading;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class InspectionFindingCategoryViewModel : InspectionMaintainerAttributeDetailViewModel
    {
        #region Fields

        /// <summary>
        /// Set only after the fetch finishes without throwing. A cancelled fetch still sets it,
        /// because cancellation is swallowed, so later calls will not retry. Any other exception
        /// leaves it false.
        /// </summary>
        private bool _subCategoriesInitialised = false;

        /// <summary>
        /// Stays null until a fetch returns at least one matching row.
        /// </summary>
        private List<MultiSelectDropdownItemViewModel<InspectionMaintainerAttributeDetail>> _subCategoryList;

        #endregion

        #region Properties

        public List<MultiSelectDropdownItemViewModel<InspectionMaintainerAttributeDetail>> SubCategoryList
        {
            get { return _subCategoryList; }
            set { Set(() => SubCategoryList, ref _subCategoryList, value); }
        }

        #endregion

        #region Constructors

        public InspectionFindingCategoryViewModel(Common.Services.INavigationContext context, InspectionMaintainerAttributeDetail entity, bool isStartMarkDirty = true)
            : base(entity, context, isStartMarkDirty)
        {
        }

        #endregion

        #region Methods

        public async Task InitialiseSubCategoryList()
        {
            // Repeat calls after a completed fetch do nothing, so the service is queried at most
            // once per instance.
            if (!_subCategoriesInitialised)
            {
                var token = GetCurrentCancellationToken();
                await GetInspectionMaintainerAttribute(token);
                _subCategoriesInitialised = true;
            }
        }

        private async Task GetInspectionMaintainerAttribute(CancellationToken token)
        {
            AddIsBusy();

            List<InspectionMaintainerAttributeDetail> response = null;

            // The request asks for sub-category attributes and is narrowed by this detail's IalId.
            var request = new InspectionMaintainerAttributeRequest()
            {
                LookupCode = EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerAttribute.InspectionFindingSubCategoryType,
                SearchTag = IalId
            };

            try
            {
                response = await VMService.DataService.MaintainerService.GetInspectionMaintainerAttributeBySearchParam(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation or error, so every AddIsBusy above is matched by
                // one RemoveIsBusy.
                RemoveIsBusy();
            }

            // A null response, an empty one, or one without any sub-category rows leaves
            // SubCategoryList unchanged and raises no notification.
            if (response != null && response.Any(x => x.LookupCode == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerAttribute.InspectionFindingSubCategoryType)))
            {
                SubCategoryList = response.Where(x => x.LookupCode == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.InspectionMaintainerAttribute.InspectionFindingSubCategoryType)).Select(c => new MultiSelectDropdownItemViewModel<InspectionMaintainerAttributeDetail>()
                {
                    Entity = c
                }).ToList();
            }
        }

        /// <summary>
        /// Clears the list before dropping the reference, which also empties it for any binding
        /// that still holds it.
        /// </summary>
        public override void Cleanup()
        {
            if (_subCategoryList != null)
            {
                _subCategoryList.Clear();
                _subCategoryList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
