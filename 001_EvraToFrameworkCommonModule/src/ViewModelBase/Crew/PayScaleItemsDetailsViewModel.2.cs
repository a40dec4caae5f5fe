using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using EvraTo.Framework.Common.DataServiceContracts.Common;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Crew;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Wraps one pay scale row. The rank is chosen through RankLookup, which writes both
    /// SeniorityRankId and SeniorityRank back. Payscales holds one wage element cell per grid
    /// column, keyed by column ID.
    /// </summary>
    public class PayScaleItemsDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails>
    {
        #region Configuration

        public string PswId
        {
            get { return Entity == null ? default(string) : Entity.PswId; }
            // The same setter pattern is used throughout. With no Entity the value is dropped and
            // nothing is raised. An equal value skips the dirty mark but still raises
            // PropertyChanged.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PswId, value))
                    {
                        Entity.PswId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PswId);
                }
            }
        }

        public int? SeniorityYear
        {
            get { return Entity == null ? default(int?) : Entity.SeniorityYear; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityYear, value))
                    {
                        Entity.SeniorityYear = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityYear);
                }
            }
        }

        public string SeniorityRankId
        {
            get { return Entity == null ? default(string) : Entity.SeniorityRankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityRankId, value))
                    {
                        Entity.SeniorityRankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityRankId);
                }
            }
        }

        public string SeniorityRank
        {
            get { return Entity == null ? default(string) : Entity.SeniorityRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityRank, value))
                    {
                        Entity.SeniorityRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityRank);
                }
            }
        }

        public string SeniorityEquivalentRank
        {
            get { return Entity == null ? default(string) : Entity.SeniorityEquivalentRank; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SeniorityEquivalentRank, value))
                    {
                        Entity.SeniorityEquivalentRank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SeniorityEquivalentRank);
                }
            }
        }
        
        #endregion

        #region Construction
        public PayScaleItemsDetailsViewModel(EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public PayScaleItemsDetailsViewModel(EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public PayScaleItemsDetailsViewModel(INavigationContext context) : this(context, true)
        {
        }

        public PayScaleItemsDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Crew.PayScaleItemsDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so RankLookup stays null and no validation rules
        /// are registered.
        /// </summary>
        public PayScaleItemsDetailsViewModel()
        {
        }

        private void OnInitialised()
        {
            // The lookup must exist before the stored rank can be preselected below.
            // SelectedRanked is the callback that copies a picked rank into this row.
            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRanked);

            // Preselection needs both a non-blank id and a non-blank description; otherwise the
            // lookup starts empty. The item is built from the stored values, not looked up.
            if (!string.IsNullOrWhiteSpace(SeniorityRankId) && !string.IsNullOrWhiteSpace(SeniorityRank))
            {
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse>() { Entity = new SearchCrewRankResponse() { RankId = SeniorityRankId, RankDescription = SeniorityRank } };
            }

            CreateValidationRules();
        }
        #endregion
        #region Functions

        private RowCellValuesCollection<WageElementsAndContributionsViewModel> _payscales;
        public RowCellValuesCollection<WageElementsAndContributionsViewModel> Payscales
        {
            get { return _payscales; }
            set { Set(() => Payscales, ref _payscales, value); }
        }

        private RankLookupControlViewModel _rankLookup;
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        private void SelectedRanked(BaseScrollItem<SearchCrewRankResponse> rank)
        {
            // A null item, or an item without an Entity, clears both the id and the description.
            // That leaves the row failing the mandatory rank rule.
            SeniorityRankId = rank == null || rank.Entity == null ? null : rank.Entity.RankId;
            SeniorityRank = rank == null || rank.Entity == null ? null : rank.Entity.RankDescription;
        }

        public void InitRowCellValues(ObservableCollection<IDataColumn<Lookup>> columnsList, List<WageElementsAndContributions> payscaleValues)
        {
            // Releases the previous collection before it is replaced, because this method can be
            // called again for new columns.
            if (Payscales != null)
            {
                Payscales.Cleanup();
            }

            Payscales = new RowCellValuesCollection<WageElementsAndContributionsViewModel>();
            Payscales.BeginBulkInsert();

            // Iterates a copy of the columns, so changes to the observable collection cannot break
            // the loop.
            foreach (var col in columnsList.ToList())
            {
                // A column with no matching PsnId gets a new empty element, so every column always
                // gets a cell. If several elements match, the first one wins. Matched elements
                // from payscaleValues are modified in place below.
                var data = payscaleValues.FirstOrDefault(y => y.PsnId == col.Entity.Identifier) ?? new WageElementsAndContributions();
                // Column position and type always come from the column definition and overwrite
                // whatever the element carried.
                data.ColumnNumber = (int)col.Entity.SortOrder;
                data.PayscaleType = col.Entity.ShortCode;
                Payscales[col.ID] = new WageElementsAndContributionsViewModel(data, NavigationContext);
            }

            Payscales.EndBulkInsert();
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => SeniorityRankId, () => string.IsNullOrWhiteSpace(SeniorityRankId) ? "Rank is mandatory." : null);
            // A year of 0 counts as missing, the same as null.
            AddPropertyValidation(() => SeniorityYear, () => !SeniorityYear.HasValue || SeniorityYear == 0 ? "Year is mandatory." : null);
        }

        public override void Cleanup()
        {
            // The backing field is cleared directly, so no Payscales change notification is
            // raised. RankLookup is cleared through its property.
            if (_payscales != null)
            {
                _payscales.Cleanup();
                _payscales = null;
            }

            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }

            // Base cleanup runs last, after the owned child view models are released.
            base.Cleanup();
        }

        #endregion
    }
}
