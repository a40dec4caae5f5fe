/*
 * Holds the editable list of crew main engine detail view models for the engine category
 * maintainer, linking each row to its engine category lookup. The caller sets
 * EngineCategoryDetails first and then calls InitCollection, which builds one row view model per
 * engine detail and resolves its selected category from that list. RefreshItems loads nothing, so
 * rows come only from InitCollection. SetSelectedItemByModelId moves the selection by model id,
 * and Cleanup releases the lookup list before the base cleanup.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.EngineCategoryMaintainer
{
    public class EngineCategoryEditableCollectionViewModel : BaseEditableCollection<CrewMainEngineDetailViewModel>
    {

        #region Properties
        private List<Lookup> _engineCategoryDetails;
        public List<Lookup> EngineCategoryDetails
        {
            get { return _engineCategoryDetails; }
            set { Set(() => EngineCategoryDetails, ref _engineCategoryDetails, value); }
        }

        #endregion Properties

        #region Constructors

        public EngineCategoryEditableCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion Constructors

        #region Privates
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<object>(null);
        }

        /// <summary>
        /// Rows go to AddRange without existing items being cleared first. Category resolution
        /// reads EngineCategoryDetails at this moment, so if it is still null, every row gets a
        /// null SelectedEngineCategory.
        /// </summary>
        public void InitCollection(List<CrewMainEngineDetail> mainEngine)
        {
            AddRange(mainEngine.Select(x => new CrewMainEngineDetailViewModel(x, NavigationContext)
            {
                SelectedEngineCategory = GetSelectedEngineCategory(x.EngineCategoryId)
            }));
        }

        /// <summary>
        /// Returns the first lookup whose Identifier equals the id, or null when the list is null
        /// or has no match; for example, an id of "2" against lookups "1" and "2" yields the second
        /// lookup.
        /// </summary>
        private Lookup GetSelectedEngineCategory(string engineCategoryId)
        {
            return EngineCategoryDetails != null && EngineCategoryDetails.Any(x => Equals(x.Identifier, engineCategoryId)) ? EngineCategoryDetails.FirstOrDefault(x => Equals(x.Identifier, engineCategoryId)) : null;
        }
        #endregion Privates

        public void SetSelectedItemByModelId(string modelId)
        {
            // The selection becomes null when no row has a matching ParticularTypeId.
            SelectedItem = Items.FirstOrDefault(x => x.ParticularTypeId == modelId);
        }
        public override void Cleanup()
        {
            if (_engineCategoryDetails != null)
            {
                EngineCategoryDetails.Clear();
                EngineCategoryDetails = null;
            }
            base.Cleanup();
        }
    }
}
