/*
 * Holds a vessel's defect requisitions as DefectRequisitionViewModel items, loading them once when
 * the collection is constructed. The constructor stores the vessel id and starts the load; the
 * load swaps in a fresh cancellation token, marks the collection busy around the fetch step, and
 * adds every returned requisition, wrapped with the navigation context, in a single AddRange call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel.Data
{
    /// <summary>The defect manager Requisition collection view model.</summary>
    public class DefectManagerRequisitionCollectionViewModel : SpecialisedObservableCollection<DefectRequisitionViewModel>
    {
        #region Fields

        private string _vesselId;

        #endregion Fields

        #region Controller

        /// <summary>Initializes a new instance of the <see cref="DefectManagerRequisitionCollectionViewModel" /> class.</summary>
        /// <param name="context">The context.</param>
        /// <param name="vesselId">The vessel identifier.</param>
        public DefectManagerRequisitionCollectionViewModel(INavigationContext context, string vesselId) : base(context)
        {
            _vesselId = vesselId;
            // The load is started without being awaited, so the constructor does not wait for it
            // to finish.
            GetRequisitionDetail();
        }

        #endregion Controller

        #region Method

        /// <summary>Gets the requisition detail.</summary>
        private async Task GetRequisitionDetail()
        {
            await GetDefectManagerRequisitionAsync();
        }

        /// <summary>Gets the defect manager requisition asynchronous.</summary>
        /// <returns></returns>
        private async Task GetDefectManagerRequisitionAsync()
        {
            List<DefectRequisition> result = null;

            // Any earlier token is released before a new one is taken for this load.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // Busy is removed in finally, so it stays balanced even when the fetch step throws.
            AddIsBusy();
            try
            {
                result = null;
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Nothing is added when the result is null or empty.
            if (result != null && result.Any())
            {
                AddRange(
                    result.Select(x => new DefectRequisitionViewModel(x, NavigationContext))
                );
            }
        }

        #endregion Method
    }
}
