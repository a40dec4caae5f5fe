/*
 * Wraps one document row of the compliance template mapping grid: it exposes the row entity's
 * fields as change-notifying properties and holds a collection of cell view models keyed by column
 * ID. InitRowCellValues builds those cells by matching each column's RankId against the row's
 * RankDetails. A match copies the saved values; with no match the cell falls back to the column's
 * own rank data. The "All Ranks" and "Any Rank" labels become flags on the cell.
 * UpdateIsCellDisabledForRowCells then reads those flags and each cell's TmcId to lock cells, so
 * MappedItems must already be built. Cleanup releases the cells before the base wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewCompliance;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.EntityWrapper
{
    public class ComplianceTemplateMaintainerMappingDocumentDetailsViewModel : BaseEntityWrapper<ComplianceTemplateMaintainerMappingDocumentDetails>
    {
        /// <summary>
        /// Cells of this row keyed by column ID. It is replaced only when InitRowCellValues runs
        /// with isNew true, and Cleanup sets it to null.
        /// </summary>
        private RowCellValuesCollection<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> _mappedItems;
        public RowCellValuesCollection<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel> MappedItems
        {
            get { return _mappedItems; }
            set { Set(() => MappedItems, ref _mappedItems, value); }
        }

        /// <summary>
        /// Builds one cell per column in columnsList. With isNew false the existing MappedItems is
        /// reused, so it must already be set or the BeginBulkInsert call throws on null; cells for
        /// the same column ID are overwritten, not duplicated. With shouldResetDirty the row's dirty
        /// state is cleared once the cells are built; isCallFromDocuments is kept on the row.
        /// </summary>
        public void InitRowCellValues(ObservableCollection<IDataColumn<ComplianceTemplateMaintainerRankDynamicColumnDetails>> columnsList, bool isNew = false,
            bool shouldResetDirty = false, bool isCallFromDocuments = false)
        {
            IsCallFromDocuments = isCallFromDocuments;
            if (isNew)
            {
                // The old collection is cleaned up before it is replaced, so its cells are
                // released rather than left behind.
                if (MappedItems != null)
                {
                    MappedItems.Cleanup();
                }
                MappedItems = new RowCellValuesCollection<ComplianceTemplateMaintainerMappingCellItemDetailsViewModel>();
            }
            // Paired with EndBulkInsert after the loop, so every cell assignment below falls
            // inside that bracket.
            MappedItems.BeginBulkInsert();
            // ToList copies the columns first, so the loop walks a snapshot of columnsList.
            columnsList.ToList().ForEach(col =>
            {
                var x = col.Entity;
                // A null RankDetails gives null here, so every cell takes the fallback branch. If
                // two details share a RankId, FirstOrDefault takes the first.
                var filteredItem1 = RankDetails?.FirstOrDefault(y => y.RankId == x.RankId);
                if (filteredItem1 != null)
                {
                    // A saved match carries the stored TmiId, TmcId, flag and display values. The
                    // detail's TmcColour lands in the cell's TmcColor, while DocumentId and
                    // Document come from this row.
                    var filteredValue = new ComplianceTemplateMaintainerMappingCellItemDetails()
                    {
                        TmiId = filteredItem1.TmiId,
                        DocumentId = this.DocumentId,
                        RankId = filteredItem1.RankId,
                        TmiFlagSpecific = filteredItem1.TmiFlagSpecific,
                        Document = this.Document,
                        RankShortCode = filteredItem1.RankShortCode,
                        TmcId = filteredItem1.TmcId,
                        TmcShortCode = filteredItem1.TmcShortCode,
                        TmcColor = filteredItem1.TmcColour,
                        TmcDescription = filteredItem1.TmcDescription,
                        RankName = filteredItem1.RankName
                    };
                    // The RankId and flag changes below are made on the cell before
                    // SetStartMarkDirty is called on it.
                    var gridViewModel = new ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(filteredValue, NavigationContext, false);
                    // Example: a detail with RankShortCode "All Ranks" gets its cell RankId
                    // replaced by the literal "All Ranks" and TmiAllRanks set true. The two checks
                    // are independent, so a detail matching both labels ends with RankId "Any
                    // Rank" and both flags set.
                    if (filteredItem1.RankShortCode == "All Ranks" || filteredItem1.RankName == "All Ranks")
                    {
                        gridViewModel.RankId = "All Ranks";
                        gridViewModel.TmiAllRanks = true;
                    }
                    if (filteredItem1.RankShortCode == "Any Rank" || filteredItem1.RankName == "Any Rank")
                    {
                        gridViewModel.RankId = "Any Rank";
                        gridViewModel.TmiAnyRank = true;
                    }
                    gridViewModel.SetStartMarkDirty();
                    MappedItems[col.ID] = gridViewModel;
                }
                else
                {
                    // With no saved detail, the cell takes RankId, TmcId and names from the column
                    // entity. TmiId, TmcShortCode, colour, description and TmiFlagSpecific stay at
                    // their defaults.
                    var filteredValue = new ComplianceTemplateMaintainerMappingCellItemDetails()
                    {
                        DocumentId = this.DocumentId,
                        RankId = col.Entity.RankId,
                        Document = this.Document,
                        TmcId = col.Entity.TmcId,
                        RankShortCode = col.Entity.RankShortCode,
                        RankName = col.Entity.RankName
                    };
                    var gridViewModel = new ComplianceTemplateMaintainerMappingCellItemDetailsViewModel(filteredValue, NavigationContext, false);
                    // Same label rule as the matched branch, here read from the column entity
                    // instead of a saved detail.
                    if (col.Entity.RankName == "All Ranks" || col.Entity.RankShortCode == "All Ranks")
                    {
                        gridViewModel.RankId = "All Ranks";
                        gridViewModel.TmiAllRanks = true;
                    }
                    if (col.Entity.RankName == "Any Rank" || col.Entity.RankShortCode == "Any Rank")
                    {
                        gridViewModel.RankId = "Any Rank";
                        gridViewModel.TmiAnyRank = true;
                    }
                    gridViewModel.SetStartMarkDirty();
                    MappedItems[col.ID] = gridViewModel;
                }
            });
            MappedItems.EndBulkInsert();
            // Clearing runs after EndBulkInsert, so whatever the rebuild marked on this row is
            // reset in one step.
            if (shouldResetDirty)
            {
                ClearIsDirty();
            }
        }

        /// <summary>
        /// Whether the cells were last built from the documents side.
        /// </summary>
        public bool IsCallFromDocuments { get; private set; }

        /// <summary>
        /// Locks cells in priority order. An All Ranks cell with a non-blank TmcId disables every
        /// other cell. Otherwise an Any Rank cell with a value disables every non-Any-Rank cell.
        /// Otherwise a value in any crew-rank cell disables the All Ranks and Any Rank cells. With
        /// no values nothing is disabled. Example: cells All Ranks, Any Rank, A and B with only B
        /// holding TmcId "X" give false, false, true, which disables All Ranks and Any Rank and
        /// leaves A and B enabled.
        /// </summary>
        public void UpdateIsCellDisabledForRowCells()
        {
            // A whitespace-only TmcId counts as empty, the same as null.
            bool isAllRankHasValue = MappedItems.Any(x=> x.TmiAllRanks && !string.IsNullOrWhiteSpace(x.TmcId));
            bool isAnyRankHasValue = MappedItems.Any(x => x.TmiAnyRank && !string.IsNullOrWhiteSpace(x.TmcId));
            bool isCrewRankHasValue = MappedItems.Any(x => !x.TmiAllRanks && !x.TmiAnyRank && !string.IsNullOrWhiteSpace(x.TmcId));
            MappedItems.ToList().ForEach(item =>
            {
                item.IsCellDisabled = isAllRankHasValue ? !item.TmiAllRanks : isAnyRankHasValue ? !item.TmiAnyRank : isCrewRankHasValue ? item.TmiAllRanks || item.TmiAnyRank  : false;
            });
        }

        /// <summary>
        /// After this runs MappedItems is null, so a later InitRowCellValues must pass isNew true.
        /// </summary>
        public override void Cleanup()
        {
            if (MappedItems != null)
            {
                MappedItems.Cleanup();
                MappedItems = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Every wrapper property below follows one rule. With no Entity the getter returns the
        /// default and the setter does nothing, not even notify. With an Entity only a changed
        /// value marks the row dirty, but the change notification is raised on every set.
        /// </summary>
        public String DocumentReference
        {
            get { return Entity != null ? Entity.DocumentReference : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentReference, value))
                    {
                        Entity.DocumentReference = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentReference);
                }
            }
        }
        public String Document
        {
            get { return Entity != null ? Entity.Document : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Document, value))
                    {
                        Entity.Document = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Document);
                }
            }
        }
        public String DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : default(String); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocumentId);
                }
            }
        }
        public string TmcValue
        {
            get { return Entity != null ? Entity.TmcValue : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmcValue, value))
                    {
                        Entity.TmcValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmcValue);
                }
            }
        }
        /// <summary>
        /// Nullable on the row, unlike the cell's TmiAllRanks, which
        /// UpdateIsCellDisabledForRowCells reads as a plain bool.
        /// </summary>
        public bool? TmiAllRanks
        {
            get { return Entity != null ? Entity.TmiAllRanks : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmiAllRanks, value))
                    {
                        Entity.TmiAllRanks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmiAllRanks);
                }
            }
        }
        public bool? TmiAnyRank
        {
            get { return Entity != null ? Entity.TmiAnyRank : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.TmiAnyRank, value))
                    {
                        Entity.TmiAnyRank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TmiAnyRank);
                }
            }
        }
        public bool DoesEquivalentDocumentsExists
        {
            get { return Entity != null ? Entity.DoesEquivalentDocumentsExists : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DoesEquivalentDocumentsExists, value))
                    {
                        Entity.DoesEquivalentDocumentsExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoesEquivalentDocumentsExists);
                }
            }
        }
        public bool DoesCoverageDocumentsExists
        {
            get { return Entity != null ? Entity.DoesCoverageDocumentsExists : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DoesCoverageDocumentsExists, value))
                    {
                        Entity.DoesCoverageDocumentsExists = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DoesCoverageDocumentsExists);
                }
            }
        }
        /// <summary>
        /// Object.Equals compares the lists by reference, so assigning a new list with the same
        /// contents still marks dirty. Editing items in place never passes through this setter.
        /// InitRowCellValues reads this list when building cells.
        /// </summary>
        public List<ComplianceTemplateMaintainerRankDynamicColumnDetails> RankDetails
        {
            get { return Entity != null ? Entity.RankDetails : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RankDetails, value))
                    {
                        Entity.RankDetails = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDetails);
                }
            }
        }
        /// <summary>
        /// Overloads taking an entity pass false as the third base argument. Those creating a fresh
        /// empty entity pass true. The shorter overloads default isStartMarkingDirty to true.
        /// </summary>
        public ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(ComplianceTemplateMaintainerMappingDocumentDetails entity, INavigationContext context) : this(entity, context, true) { }
        public ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(ComplianceTemplateMaintainerMappingDocumentDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        public ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(INavigationContext context) : this(context, true) { }
        public ComplianceTemplateMaintainerMappingDocumentDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ComplianceTemplateMaintainerMappingDocumentDetails(), context, true, isStartMarkingDirty, true)
        {
        }
        public ComplianceTemplateMaintainerMappingDocumentDetailsViewModel()
        { }
    }

}
