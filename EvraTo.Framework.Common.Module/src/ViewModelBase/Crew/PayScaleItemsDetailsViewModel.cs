/*
 * Wraps a pay scale item for editing. Its seniority year and rank get change tracking and
 * validation, and its pay values are laid out as one cell per grid column. OnInitialised builds
 * the rank lookup, whose selections flow back through SelectedRanked into SeniorityRankId and
 * SeniorityRank, and then registers the validation rules. InitRowCellValues rebuilds the Payscales
 * cell collection from a column list and a list of stored values. Cleanup releases that collection
 * and the lookup before the base cleanup.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Resource.UserMessages;
using static EvraTo.Framework.Resource.Constants.Messages.MessageConstants;
using EvraTo.Framework.Resource.Constants.Common;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    /// <summary>
    /// Pay scale items details view model
    /// </summary>
    public partial class PayScaleItemsDetailsViewModel : BaseEntityWrapper<PayScaleItemsDetails>
    {
        /// <summary>
        /// Row cell values
        /// </summary>
        private RowCellValuesCollection<WageElementsAndContributionsViewModel> _payscales;
        /// <summary>
        /// The rank lookup
        /// </summary>
        private RankLookupControlViewModel _rankLookup;

        #region Public Properties
        /// <summary>
        /// Gets or sets the seniority year.
        /// </summary>
        /// <value>Seniority year</value>
        public int? SeniorityYear
        {
            // Reads return null while no entity is wrapped, and the setter then ignores writes.
            get { return Entity?.SeniorityYear; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the item dirty, while the notification below is
                    // raised even when the same value is written again.
                    if (!Object.Equals(Entity.SeniorityYear, value))
                    {
                        Entity.SeniorityYear = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SeniorityYear);
                }
            }
        }
        #endregion

        /// <summary>
        /// Performs actions when data is initialized
        /// </summary>
        private void OnInitialised()
        {
            // The lookup must exist before the stored rank is pushed into it below, and its
            // callback keeps the rank fields in step with the user's choice.
            RankLookup = new RankLookupControlViewModel(NavigationContext, SelectedRanked);
            // The stored rank is pre-selected only when both its id and its description are
            // present, so the lookup opens showing the saved value.
            if (!string.IsNullOrWhiteSpace(SeniorityRankId) && !string.IsNullOrWhiteSpace(SeniorityRank))
            {
                RankLookup.SelectedItem = new BaseScrollItem<SearchCrewRankResponse> { Entity = new SearchCrewRankResponse { RankId = SeniorityRankId, RankDescription = SeniorityRank } };
            }
            CreateValidationRules();
        }

        /// <summary>
        /// Selecteds the ranked.
        /// </summary>
        /// <param name="rank">The rank.</param>
        private void SelectedRanked(BaseScrollItem<SearchCrewRankResponse> rank)
        {
            // A null selection, or one without an entity, clears both rank fields, which makes the
            // rank rule in CreateValidationRules fail.
            SeniorityRankId = rank != null && rank.Entity != null ? rank.Entity.RankId : null;
            SeniorityRank = rank != null && rank.Entity != null ? rank.Entity.RankDescription : null;
        }

        /// <summary>
        /// initializes row cell values
        /// </summary>
        /// <param name="columnsList">The columns list.</param>
        /// <param name="payscaleValues">The payscale values.</param>
        public void InitRowCellValues(ObservableCollection<IDataColumn<Lookup>> columnsList, List<WageElementsAndContributions> payscaleValues)
        {
            // The previous collection is cleaned up before it is replaced, so calling this again
            // rebuilds every cell from scratch.
            if (Payscales != null)
            {
                Payscales.Cleanup();
            }
            Payscales = new RowCellValuesCollection<WageElementsAndContributionsViewModel>();

            // Cell additions are bracketed by BeginBulkInsert and EndBulkInsert, which must stay
            // paired.
            Payscales.BeginBulkInsert();
            foreach (var col in columnsList.ToList())
            {
                // A column is matched to the first stored value whose PsnId equals its identifier,
                // and a column with no match gets an empty record, so every column gets a cell. A
                // matched record is the list's own object, so the column number and type set next
                // are written onto it.
                var payscale = payscaleValues.FirstOrDefault(y => y.PsnId == col.Entity.Identifier) ?? new WageElementsAndContributions();
                payscale.ColumnNumber = (int)col.Entity.SortOrder;
                payscale.PayscaleType = col.Entity.ShortCode;

                // Cells are keyed by column ID. For example, a column with ID 3 and sort order 2
                // yields Payscales[3] with ColumnNumber 2.
                Payscales[col.ID] = new WageElementsAndContributionsViewModel(payscale, NavigationContext);
            }
            Payscales.EndBulkInsert();
        }

        /// <summary>
        /// Creates the validation rules.
        /// </summary>
        private void CreateValidationRules()
        {
            // A rule that returns null passes, and a blank or whitespace-only rank id fails.
            AddPropertyValidation(() => SeniorityRankId, () => string.IsNullOrWhiteSpace(SeniorityRankId) ? "Rank is mandatory." : null);
            // Zero counts as missing, so a year of 0 fails just like null.
            AddPropertyValidation(() => SeniorityYear, () => (SeniorityYear == null || SeniorityYear == 0) ? "Year is mandatory." : null);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The field is used directly and then nulled, so a second Cleanup call skips it.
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

            base.Cleanup();
        }
    }
}
