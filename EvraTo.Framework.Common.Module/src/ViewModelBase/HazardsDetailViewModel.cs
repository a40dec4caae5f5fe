/*
 * Exposes the fields of a HazardsDetail entity as bindable properties that mark the wrapper dirty
 * on change, and turns risk-type rows fetched from the vessel service into a
 * likelihood-by-severity risk matrix. Construction runs OnInitialised, which loads further control
 * measures and bookmark selections from the entity, sets KPI colours from stored risk values,
 * starts GetHazardData and registers required-text validations. GetHazardData waits for
 * GetMatrixValues to rebuild _matrixValues, the likelihood and severity lists and RiskMatrix, then
 * restores the stored selection. A click on a matrix cell through DataTemplateMouseUpCommand
 * replaces the selection and writes it back to the entity. A change to the further control
 * measures can raise the initial risk to the current risk, and notifies the owner through
 * ExternalRaiseCommand.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;

#endregion NameSpaces

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazardsDetailViewModel : BaseEntityWrapper<HazardsDetail>
    {
        /// <summary>
        /// Callback the owning view model can set; RaiseCommandChanges invokes it, so the owner can
        /// re-evaluate its own commands after a further-control-measure change. While it is null
        /// nothing is notified.
        /// </summary>
        public Action ExternalRaiseCommand;

        /// <summary>
        /// The report date
        /// To get or set <see cref="ReportedDate"/>
        /// </summary>
        public DateTime ReportedDate
        {
            // Every entity-backed property below follows this pattern: with no Entity the getter
            // returns the type's default (here DateTime.MinValue) and the setter does nothing at
            // all.
            get
            {
                return Entity == null ? default(DateTime) : Entity.ReportedDate;
            }

            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty through AddConditionalIsDirty, so
                    // a binding that writes back the same value leaves the dirty state alone.
                    if (!object.Equals(Entity.ReportedDate, value))
                    {
                        Entity.ReportedDate = value;
                        base.AddConditionalIsDirty();
                    }
                    // Raised whenever Entity exists, even when the value did not change, so bound
                    // controls refresh after any assignment.
                    RaisePropertyChanged(() => ReportedDate);
                }
            }
        }

        #region Member Variable

        /// <summary>
        /// Likelihood rows (RAT_Type 3) from the last fetch, ordered by RAT_Risk; one matrix row is
        /// built per entry, and GetHazardData looks up likelihood definitions here.
        /// </summary>
        private List<RiskTypeDetailViewModel> _likelihoodList;

        /// <summary>
        /// Severity rows (RAT_Type 4) in the order the service returned them; each becomes one
        /// column cell in every matrix row.
        /// </summary>
        private List<RiskTypeDetailViewModel> _severityList;

        /// <summary>
        /// Every risk-type row of every type from the last non-empty fetch, used for short codes,
        /// risk-factor descriptions and definition lookups. It stays null until GetMatrixValues
        /// receives a non-empty result.
        /// </summary>
        private List<RiskTypeDetailViewModel> _matrixValues;

        private KPI _likelihoodColor;

        private KPI _severityColor;

        private KPI _riskColor;

        private string _addedFurtherControlMeasureId;

        private string _riskFactorDefinition;

        private int _serialNumber;

        private FurtherControlMeasureCollectionViewModel _furtherControlMeasuresList;

        private bool _isHazardVisible;

        private RiskTypeViewModel _selectedLikelihood;

        private RiskTypeViewModel _selectedSeverity;

        private RiskTypeViewModel _selectedRiskFactor;

        private KPI _riskFactorColor;

        /// <summary>
        /// Backs RiskMatrix: one entry per likelihood, each holding one RiskTypeViewModel per
        /// severity column.
        /// </summary>
        private SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel> _riskMatrix;

        private KPI _initialRiskColor;

        private bool _isInitialRiskVisible;

        private OperationalManualsCollectionViewModel _operationalManualsList;

        private OperationalManualsCollectionViewModel selectedOperationalManuals;

        private SafetyCardsCollectionViewModel _safetyCardsList;

        private SafetyCardsCollectionViewModel _selectedSafetyCards;

        #endregion Member Variable

        #region Public ViewModel Methods

        #region Initilization

        private void OnInitialised()
        {
            // The collection and its CollectionPropertyChanged subscription are created only on
            // the first run, so initialising again does not attach FCMListChanged a second time.
            if (FurtherControlMeasuresList == null)
            {
                this.FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(NavigationContext);
                this.FurtherControlMeasuresList.CollectionPropertyChanged += this.FCMListChanged;
            }

            // Reset then AddRange rebuilds the list from Entity.AdditionalControlMeasureDetails,
            // wrapping each detail in a new AdditionalControlMeasureViewModel; with no entity or
            // no details the list stays empty.
            this.FurtherControlMeasuresList.Reset();
            if (Entity != null && Entity.AdditionalControlMeasureDetails != null && Entity.AdditionalControlMeasureDetails.Any())
            {
                this.FurtherControlMeasuresList.AddRange((Entity.AdditionalControlMeasureDetails.Select(x => new AdditionalControlMeasureViewModel(x, NavigationContext)).ToList()));
            }

            // When the entity has no vessel bookmarks yet but carries general hazard bookmarks,
            // their five Bkl fields are copied into new VesselBookmarkDetail objects. This lets
            // the blocks below, SetSafetyCards and SetOperationalManuals all read one list.
            // Existing vessel bookmarks are not overwritten.
            if (Entity != null && Entity.VesselHazardBookmarkDetails == null && Entity.GenHazardBookmarkDetail != null)
            {
                Entity.VesselHazardBookmarkDetails = new List<VesselBookmarkDetail>(Entity.GenHazardBookmarkDetail.Select(x => new VesselBookmarkDetail
                {
                    BklDocumentUrl = x.BklDocumentUrl,
                    BklId = x.BklId,
                    BklNumber = x.BklNumber,
                    BklTitle = x.BklTitle,
                    BklType = x.BklType,
                }).ToList());
            }

            // Each selection collection is created on first use and then cleared, so with no
            // matching bookmarks it is empty rather than null.
            if (SelectedOperationalManuals == null)
            {
                SelectedOperationalManuals = new OperationalManualsCollectionViewModel(NavigationContext);
            }

            SelectedOperationalManuals.Reset();

            // Only bookmarks whose BklType equals the key value of BookmarkType.OperationalManual
            // are taken. Each is copied into a fresh BookmarkDetail wrapped in a
            // BookmarkDetailViewModel.
            if (SelectedOperationalManuals != null && Entity != null && Entity.VesselHazardBookmarkDetails != null && Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))))
            {
                SelectedOperationalManuals.Reset();
                SelectedOperationalManuals.AddRange(Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail
                {
                    BklDocumentUrl = y.BklDocumentUrl,
                    BklId = y.BklId,
                    BklNumber = y.BklNumber,
                    BklTitle = y.BklTitle,
                    BklType = y.BklType,
                }, NavigationContext)).ToList());
            }

            if (SelectedSafetyCards == null)
            {
                SelectedSafetyCards = new SafetyCardsCollectionViewModel(NavigationContext);
            }

            SelectedSafetyCards.Reset();

            // Same filtering as for operational manuals, using the BookmarkType.SafetyCards key;
            // bookmarks of any other type end up in neither collection.
            if (SelectedSafetyCards != null && Entity != null && Entity.VesselHazardBookmarkDetails != null && Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))))
            {
                SelectedSafetyCards.AddRange(Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail
                {
                    BklDocumentUrl = y.BklDocumentUrl,
                    BklId = y.BklId,
                    BklNumber = y.BklNumber,
                    BklTitle = y.BklTitle,
                    BklType = y.BklType,
                }, NavigationContext)).ToList());
            }

            // RiskCount is already a number, so it maps straight through GetColorBrush; for
            // example, a stored count of 5 gives KPI.Pink.
            RiskColor = GetColorBrush(RiskCount);

            if (!string.IsNullOrWhiteSpace(HazardLikelihoodDescription))
            {
                // The colour comes from the first character of the description read as a number,
                // so a description starting with "4" gives 4 and therefore KPI.Orange. A first
                // character that is not a digit makes Convert.ToInt16 throw a FormatException.
                LikelihoodColor = GetColorBrush(Convert.ToInt16(HazardLikelihoodDescription.Substring(0, 1)));
            }

            if (!string.IsNullOrWhiteSpace(HazardseverityDescription))
            {
                SeverityColor = GetColorBrush(Convert.ToInt16(HazardseverityDescription.Substring(0, 1)));
            }

            // GetHazardData is started but not awaited, so the constructor carries on once the
            // service call is pending. The matrix, the Selected likelihood, severity and risk
            // factor, and RiskFactorColor may only appear after the constructor has returned.
            var getHazardData = this.GetHazardData();
            // InitialRiskCount maps through the same 1–6 colour bands as the current risk.
            InitialRiskColor = GetColorBrush(InitialRiskCount);
            this.CreateValidations();
        }

        /// <summary>
        /// Ticks the safety cards in SafetyCardsList that the entity already bookmarks: every card
        /// whose BklId equals a safety-card bookmark's BklId gets IsBookmarkSafetyCardExist and
        /// IsSafetyCardsChecked set to true. This method only sets those flags and does not clear
        /// them, so a card ticked by an earlier call stays ticked.
        /// </summary>
        private void SetSafetyCards()
        {
            if (SafetyCardsList != null && SafetyCardsList.Any())
            {
                if (Entity != null && Entity.VesselHazardBookmarkDetails != null && Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))))
                {
                    List<VesselBookmarkDetail> bookmarkList = Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))).ToList();
                    if (bookmarkList != null && bookmarkList.Any())
                    {
                        foreach (VesselBookmarkDetail bookmarkDetail in bookmarkList)
                        {
                            // Every list entry is compared with every bookmark, so duplicate
                            // BklIds in the list are all marked, and the work grows with list size
                            // times bookmark count.
                            foreach (BookmarkDetailViewModel safetyCard in SafetyCardsList)
                            {
                                if (safetyCard.BklId.Equals(bookmarkDetail.BklId))
                                {
                                    safetyCard.IsBookmarkSafetyCardExist = true;
                                    safetyCard.IsSafetyCardsChecked = true;
                                }
                            }
                        }
                    }
                }

                // Cards left unmatched get IsInitialSafetyCardLoad set to false; when the entity
                // has no safety-card bookmarks, that is every card in the list.
                SafetyCardsList.Where(x => !x.IsBookmarkSafetyCardExist).ToList().ForEach(y => y.IsInitialSafetyCardLoad = false);
            }

            // Reached on every path, including a null or empty SafetyCardsList, so each call
            // decrements the busy count exactly once.
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Mirrors SetSafetyCards for OperationalManualsList. It matches against OperationalManual
        /// bookmarks and sets the manual-specific flags.
        /// </summary>
        private void SetOperationalManuals()
        {
            if (OperationalManualsList != null && OperationalManualsList.Any())
            {
                if (Entity != null && Entity.VesselHazardBookmarkDetails != null && Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))))
                {
                    List<VesselBookmarkDetail> bookmarkList = Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))).ToList();
                    if (bookmarkList != null && bookmarkList.Any())
                    {
                        foreach (VesselBookmarkDetail bookmarkDetail in bookmarkList)
                        {
                            foreach (BookmarkDetailViewModel operationalManual in OperationalManualsList)
                            {
                                if (operationalManual.BklId.Equals(bookmarkDetail.BklId))
                                {
                                    operationalManual.IsBookMarkOperationalManualExist = true;
                                    operationalManual.IsOperationalManualChecked = true;
                                }
                            }
                        }
                    }
                }

                // Manuals with no matching bookmark get IsInitialOperationalManualLoad set to
                // false.
                OperationalManualsList.Where(x => !x.IsBookMarkOperationalManualExist).ToList().ForEach(y => y.IsInitialOperationalManualLoad = false);
            }

            // As in SetSafetyCards, the busy count is decremented on every path.
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Maps a 1–6 risk level onto three colour bands: 1–2 Green, 3–4 Orange and 5–6 Pink. For
        /// example, 3 gives Orange and 6 gives Pink.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Green;

                case 3:
                case 4:
                    return KPI.Orange;

                case 5:
                case 6:
                    return KPI.Pink;
                // Anything outside 1–6, such as 0 for an unset count, falls back to Green.
                default:
                    return KPI.Green;
            }
        }

        /// <summary>
        /// Rebuilds the matrix through GetMatrixValues, then restores the selection stored on the
        /// entity. It recreates SelectedLikelihood, SelectedSeverity and SelectedRiskFactor from
        /// the hazard fields, fills in their definitions and marks the matching matrix cell as
        /// selected.
        /// </summary>
        private async Task GetHazardData()
        {
            await GetMatrixValues();
            // All three stored descriptions must be present. Otherwise the Selected properties
            // keep what they already held, which on a new wrapper is null, and the two blocks
            // below then do nothing.
            if (!string.IsNullOrWhiteSpace(HazardLikelihoodDescription) && !string.IsNullOrWhiteSpace(HazardseverityDescription) && !string.IsNullOrWhiteSpace(HazardRiskFactor))
            {
                SelectedLikelihood = new RiskTypeViewModel();
                SelectedLikelihood.LikelihoodId = HazardLikelihoodId;
                SelectedLikelihood.LikelihoodDescription = HazardLikelihoodDescription;

                SelectedSeverity = new RiskTypeViewModel();
                SelectedSeverity.SeverityId = HazardSeverityId;
                SelectedSeverity.SeverityDescription = HazardseverityDescription;

                SelectedRiskFactor = new RiskTypeViewModel();
                SelectedRiskFactor.RiskFactorDescription = HazardRiskFactor;

                if (_matrixValues != null && _matrixValues.Any())
                {
                    // This is an exact match on the description; if no row matches,
                    // RiskFactorDefinition becomes null.
                    RiskFactorDefinition = _matrixValues.Where(x => x.Entity.RAT_Description == HazardRiskFactor).Select(x => x.RAT_Definition).FirstOrDefault();
                }

                // Applies the banding of GetColorBrush to the leading digit of HazardRiskFactor,
                // so a stored factor starting with "2" gives Green. A first character that is not
                // a digit makes Convert.ToInt16 throw.
                switch (Convert.ToInt16(HazardRiskFactor.Substring(0, 1)))
                {
                    case 1:
                    case 2:
                        RiskFactorColor = KPI.Green;
                        break;

                    case 3:
                    case 4:
                        RiskFactorColor = KPI.Orange;
                        break;

                    case 5:
                    case 6:
                        RiskFactorColor = KPI.Pink;
                        break;

                    default:
                        RiskFactorColor = KPI.Green;
                        break;
                }
            }

            // Definitions are filled in only when both lists hold rows and both selections exist.
            // If a fetch returned nothing, the lists from an earlier fetch are used, and on a
            // first failed fetch this block is skipped.
            if (_likelihoodList != null && _likelihoodList.Any() && _severityList != null && _severityList.Any() && !string.IsNullOrEmpty(HazardLikelihoodDescription) && !string.IsNullOrEmpty(HazardseverityDescription) && SelectedLikelihood != null && SelectedSeverity != null)
            {
                // Unlike the exact match used for the risk factor, these lookups take the first
                // row whose RAT_Description contains the stored description, so a shorter stored
                // text can match a longer row. With no match the definition is null.
                SelectedLikelihood.LikelihoodDefinition = _likelihoodList.Where(x => x.RAT_Description.Contains(HazardLikelihoodDescription)).Select(y => y.RAT_Definition).FirstOrDefault();
                SelectedSeverity.SeverityDefinition = _severityList.Where(x => x.RAT_Description.Contains(HazardseverityDescription)).Select(y => y.RAT_Definition).FirstOrDefault();
            }

            // The else-if chain marks at most one cell per matrix row: the first column, in
            // Minor-to-Disaster order, whose likelihood and severity IDs both equal the
            // selection's. Existing IsSelected flags are not cleared here.
            if (RiskMatrix != null && RiskMatrix.Any() && SelectedLikelihood != null && SelectedSeverity != null)
            {
                foreach (RiskTypeDetailMatrixViewModel data in RiskMatrix)
                {
                    if (SelectedLikelihood.LikelihoodId == data.Minor.LikelihoodId && SelectedSeverity.SeverityId == data.Minor.SeverityId)
                    {
                        data.Minor.IsSelected = true;
                    }
                    else if (SelectedLikelihood.LikelihoodId == data.Moderate.LikelihoodId && SelectedSeverity.SeverityId == data.Moderate.SeverityId)
                    {
                        data.Moderate.IsSelected = true;
                    }
                    else if (SelectedLikelihood.LikelihoodId == data.Severe.LikelihoodId && SelectedSeverity.SeverityId == data.Severe.SeverityId)
                    {
                        data.Severe.IsSelected = true;
                    }
                    else if (SelectedLikelihood.LikelihoodId == data.Major.LikelihoodId && SelectedSeverity.SeverityId == data.Major.SeverityId)
                    {
                        data.Major.IsSelected = true;
                    }
                    else if (SelectedLikelihood.LikelihoodId == data.Critical.LikelihoodId && SelectedSeverity.SeverityId == data.Critical.SeverityId)
                    {
                        data.Critical.IsSelected = true;
                    }
                    else if (SelectedLikelihood.LikelihoodId == data.Disaster.LikelihoodId && SelectedSeverity.SeverityId == data.Disaster.SeverityId)
                    {
                        data.Disaster.IsSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Fetches all risk-type rows from the vessel service and, when any come back, rebuilds
        /// _matrixValues, _likelihoodList, _severityList and a new RiskMatrix. An empty result, a
        /// null result or a cancellation leaves the previous lists and matrix in place.
        /// </summary>
        public async Task GetMatrixValues()
        {
            this.ReleaseCurrentCancelationToken();
            // A token is created for this call after ReleaseCurrentCancelationToken runs, and it
            // is passed to GetRiskTypeDetail.
            CancellationToken token = this.CreateCurrentCancelationToken();
            List<RiskTypeDetail> matrixValues = null;
            // Busy is raised before the call and lowered in finally, so the count balances whether
            // the call returns, is cancelled or throws.
            this.AddIsBusy();
            // A cancelled request is swallowed and leaves matrixValues null, so nothing below
            // runs; any other exception still propagates once finally has lowered the busy count.
            try
            {
                matrixValues = await this.VMService.DataService.VesselServiceCoreAPI.GetRiskTypeDetail(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (matrixValues != null && matrixValues.Any())
            {
                _matrixValues = new List<RiskTypeDetailViewModel>();
                _likelihoodList = new List<RiskTypeDetailViewModel>();
                _severityList = new List<RiskTypeDetailViewModel>();

                // Each row is wrapped in a RiskTypeDetailViewModel that shares this wrapper's
                // NavigationContext.
                _matrixValues = matrixValues.Select(x => new RiskTypeDetailViewModel(x, NavigationContext)).ToList();
                if (_matrixValues != null && _matrixValues.Any())
                {
                    // RAT_Type 3 rows are the likelihoods and 4 the severities. Likelihoods are
                    // sorted by RAT_Risk, so matrix rows run from lowest to highest, while
                    // severities keep the service's order.
                    _likelihoodList = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("3")).OrderBy(x => x.RAT_Risk).ToList();
                    _severityList = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("4")).ToList();
                    // A new collection instance replaces the old one, and the RiskMatrix setter
                    // raises PropertyChanged so the grid rebinds to it.
                    RiskMatrix = new SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel>();

                    RiskTypeDetailMatrixViewModel likelihoodData = new RiskTypeDetailMatrixViewModel();
                    foreach (RiskTypeDetailViewModel likelihood in _likelihoodList)
                    {
                        likelihoodData = new RiskTypeDetailMatrixViewModel();
                        likelihoodData.LikelihoodDescription = likelihood.Entity.RAT_Description;
                        // Each severity becomes one cell in this likelihood's row. The cell
                        // carries both IDs and both descriptions, so a click on it recovers the
                        // full pair.
                        foreach (RiskTypeDetailViewModel severe in _severityList)
                        {
                            RiskTypeViewModel severeData = new RiskTypeViewModel();
                            severeData.SeverityId = severe.Entity.RAT_ID;
                            severeData.SeverityDescription = severe.Entity.RAT_Description;
                            severeData.LikelihoodId = likelihood.Entity.RAT_ID;
                            severeData.LikelihoodDescription = likelihood.Entity.RAT_Description;
                            // The cell's risk factor combines the two RAT_Risk levels through
                            // StaticMethods.CalculateRiskFactor. The result keys the risk-factor
                            // lookups below and later chooses the cell's colour.
                            severeData.RiskFactor = StaticMethods.CalculateRiskFactor(likelihood.Entity.RAT_Risk, severe.Entity.RAT_Risk);
                            // Short code and description come from the first RAT_Type 5 row whose
                            // RAT_Risk equals the computed factor. When none matches, both are
                            // null, and a click on that cell then stores a null HazardRiskFactor.
                            severeData.ShortCode = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("5") && x.RAT_Risk == severeData.RiskFactor).Select(x => x.RAT_ShortCode).FirstOrDefault();
                            severeData.RiskFactorDescription = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("5") && x.RAT_Risk == severeData.RiskFactor).Select(x => x.RAT_Description).FirstOrDefault();

                            // The column is chosen by comparing the severity's RAT_Risk with the
                            // key value of each LikelihoodData member. A severity matching no
                            // member is left out of the row, and when two severities share a
                            // RAT_Risk, only the later one stays in that column.
                            if (severe.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Minor)))
                            {
                                likelihoodData.Minor = severeData;
                            }
                            else if (severe.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Moderate)))
                            {
                                likelihoodData.Moderate = severeData;
                            }
                            else if (severe.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Severe)))
                            {
                                likelihoodData.Severe = severeData;
                            }
                            else if (severe.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Major)))
                            {
                                likelihoodData.Major = severeData;
                            }
                            else if (severe.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Critical)))
                            {
                                likelihoodData.Critical = severeData;
                            }
                            else if (severe.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Disaster)))
                            {
                                likelihoodData.Disaster = severeData;
                            }
                        }

                        // Each likelihood row is added whether or not all six columns were filled;
                        // unfilled columns keep whatever value the new
                        // RiskTypeDetailMatrixViewModel started with.
                        RiskMatrix.Add(likelihoodData);
                    }
                }
            }
        }

        /// <summary>
        /// To execute the DataTemplateMouseUpCellSelection command
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding gets the
                // same instance.
                return this._dataTemplateMouseUpCommand
                       ?? (this._dataTemplateMouseUpCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(DataTemplateMouseUpCellSelection));
            }
        }

        private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;

        /// <summary>
        /// Selects the cell in the risk matrix.
        /// </summary>
        /// <param name="selectedCellRiskFactor">The selected cell risk factor.</param>
        private void DataTemplateMouseUpCellSelection(IEnumerable<GridViewCellInfo> selectedCellRiskFactor)
        {
            // Only the first selected cell is considered. An empty selection skips straight to the
            // write-back at the end, which then reuses the current selection.
            var cellRisk = selectedCellRiskFactor.FirstOrDefault();
            if (cellRisk != null)
            {
                if (RiskMatrix != null && RiskMatrix.Any())
                {
                    // Every cell in every row is deselected first, so only the clicked cell stays
                    // highlighted.
                    foreach (RiskTypeDetailMatrixViewModel data in RiskMatrix)
                    {
                        data.Minor.IsSelected = false;
                        data.Moderate.IsSelected = false;
                        data.Severe.IsSelected = false;
                        data.Major.IsSelected = false;
                        data.Critical.IsSelected = false;
                        data.Disaster.IsSelected = false;
                    }
                }

                // The value is taken from the CurrentCell of the grid that owns the clicked
                // column, which is the RiskTypeViewModel held in RiskMatrix, so setting IsSelected
                // on it highlights that matrix cell.
                var selectedData = (RiskTypeViewModel)cellRisk.Column.DataControl.CurrentCell.Value;
                if (selectedData != null)
                {
                    selectedData.IsSelected = true;

                    if (SelectedSeverity != null)
                    {
                        SelectedSeverity = null;
                    }

                    // Fresh RiskTypeViewModel objects are built instead of reusing the cell, so
                    // the Selected properties do not share instances with the matrix. Definitions
                    // are found by exact RAT_ID in _matrixValues and stay null when no row has
                    // that ID.
                    SelectedSeverity = new RiskTypeViewModel();
                    SelectedSeverity.SeverityId = selectedData.SeverityId;
                    SelectedSeverity.SeverityDescription = selectedData.SeverityDescription;
                    SelectedSeverity.SeverityDefinition = _matrixValues.Where(x => x.Entity.RAT_ID == SelectedSeverity.SeverityId).Select(x => x.Entity.RAT_Definition).FirstOrDefault();

                    if (SelectedLikelihood != null)
                    {
                        SelectedLikelihood = null;
                    }

                    SelectedLikelihood = new RiskTypeViewModel();
                    SelectedLikelihood.LikelihoodId = selectedData.LikelihoodId;
                    SelectedLikelihood.LikelihoodDescription = selectedData.LikelihoodDescription;
                    SelectedLikelihood.LikelihoodDefinition = _matrixValues.Where(x => x.Entity.RAT_ID == SelectedLikelihood.LikelihoodId).Select(x => x.Entity.RAT_Definition).FirstOrDefault();

                    if (SelectedRiskFactor != null)
                    {
                        SelectedRiskFactor = null;
                    }

                    SelectedRiskFactor = new RiskTypeViewModel();
                    SelectedRiskFactor.RiskFactorDescription = selectedData.RiskFactorDescription;
                    SelectedRiskFactor.RiskFactor = selectedData.RiskFactor;

                    // The risk-factor definition is found by exact description, as in
                    // GetHazardData.
                    RiskFactorDefinition = _matrixValues.Where(x => x.Entity.RAT_Description == SelectedRiskFactor.RiskFactorDescription).Select(x => x.RAT_Definition).FirstOrDefault();
                }

                // A risk factor of 0 leaves RiskFactorColor unchanged. Values 1–6 use the bands of
                // GetColorBrush, so 4 gives Orange.
                if (SelectedRiskFactor.RiskFactor != 0)
                {
                    switch (SelectedRiskFactor.RiskFactor)
                    {
                        case 1:
                        case 2:
                            RiskFactorColor = KPI.Green;
                            break;

                        case 3:
                        case 4:
                            RiskFactorColor = KPI.Orange;
                            break;

                        case 5:
                        case 6:
                            RiskFactorColor = KPI.Pink;
                            break;

                        default:
                            RiskFactorColor = KPI.Green;
                            break;
                    }
                }
            }

            // The selection is written back through the wrapper properties, so each changed field
            // marks the wrapper dirty and raises its own notification.
            if (SelectedLikelihood != null && SelectedSeverity != null)
            {
                HazardLikelihoodId = SelectedLikelihood.LikelihoodId;
                HazardLikelihoodDescription = SelectedLikelihood.LikelihoodDescription;
                HazardSeverityId = SelectedSeverity.SeverityId;
                HazardseverityDescription = SelectedSeverity.SeverityDescription;
                RiskCount = Convert.ToInt16(SelectedRiskFactor.RiskFactor);
                HazardRiskFactor = SelectedRiskFactor.RiskFactorDescription;
                // Reads back the count just stored through RiskCount, so RiskColor follows the
                // clicked cell.
                RiskColor = GetColorBrush(this.Entity.RiskCount);
                // On a hazard with no initial IDs, the first choice also becomes the initial risk.
                // For example, a first click on a factor-5 cell sets InitialRiskCount to 5; a
                // later click on a factor-2 cell changes only the current values and leaves the
                // initial risk at 5.
                if (string.IsNullOrWhiteSpace(HazardInitialLikelihoodId) && string.IsNullOrWhiteSpace(HazardInitialSeverityId))
                {
                    HazardInitialLikelihoodId = HazardLikelihoodId;
                    HazardInitialSeverityId = HazardSeverityId;
                    InitialRiskCount = RiskCount;
                    InitialHazardRiskFactor = HazardRiskFactor;
                }
            }
        }

        /// <summary>
        /// A change in the further control measures can raise the initial risk, and changes what
        /// the owner's commands can do.
        /// </summary>
        private void FCMListChanged()
        {
            // Wired to CollectionPropertyChanged in OnInitialised. Counts are updated before the
            // owner is notified, so its commands see the new initial risk.
            SetRiskCounts();
            RaiseCommandChanges();
        }

        private void SetRiskCounts()
        {
            // Nothing changes while there are no further control measures.
            if (FurtherControlMeasuresList != null && FurtherControlMeasuresList.Any())
            {
                // The initial risk only moves upward here. With InitialRiskCount 3 and a current
                // RiskCount of 5, the initial IDs, count and risk factor take the current values
                // and InitialRiskColor turns Pink; a current count of 3 or less leaves them
                // unchanged.
                if (RiskCount > InitialRiskCount)
                {
                    HazardInitialSeverityId = HazardSeverityId;
                    HazardInitialLikelihoodId = HazardLikelihoodId;
                    InitialRiskCount = RiskCount;
                    InitialRiskColor = GetColorBrush(InitialRiskCount);
                    InitialHazardRiskFactor = HazardRiskFactor;
                }
            }
        }

        /// <summary>
        /// Raise additional commands don't use unless needed.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            // No call is made until an owner sets ExternalRaiseCommand.
            if (this.ExternalRaiseCommand != null)
            {
                this.ExternalRaiseCommand();
            }
        }

        #endregion Initilization

        #region Custom Validations

        /// <summary>
        /// Removes the validation.
        /// </summary>
        public void RemoveValidation()
        {
            // Drops the blank check on HazardControls, so control-measure text is optional until
            // AddValidation runs.
            RemovePropertyValidation(() => this.HazardControls);
        }

        /// <summary>
        /// Adds the validation.
        /// </summary>
        public void AddValidation()
        {
            // The key check prevents a second HazardControls rule when one is already registered;
            // nothing is added if ValidationRules is null.
            if (this.ValidationRules != null && !this.ValidationRules.Any(x => x.Key.Equals("HazardControls")))
            {
                this.AddPropertyValidation(() => this.HazardControls, () => string.IsNullOrWhiteSpace(this.HazardControls) ? "Hazard control measure cannot be blank." : string.Empty);
            }
        }

        /// <summary>
        /// Creates the validations.
        /// </summary>
        private void CreateValidations()
        {
            // Registers the three required-text rules each time it runs. Each rule returns its
            // message for a null, empty or whitespace-only value and an empty string otherwise.
            this.AddPropertyValidation(() => this.HazardDescription, () => string.IsNullOrWhiteSpace(this.HazardDescription) ? "Hazard description cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.HazardControls, () => string.IsNullOrWhiteSpace(this.HazardControls) ? "Hazard control measure cannot be blank." : string.Empty);
            this.AddPropertyValidation(() => this.HazardConsequences, () => string.IsNullOrWhiteSpace(this.HazardConsequences) ? "Hazard consequences cannot be blank." : string.Empty);
        }

        #endregion Custom Validations

        /// <summary>
        /// Set from the leading digit of HazardLikelihoodDescription during initialisation; matrix
        /// clicks in DataTemplateMouseUpCellSelection do not update it.
        /// </summary>
        public KPI LikelihoodColor
        {
            get { return _likelihoodColor; }
            set
            {
                _likelihoodColor = value;
                RaisePropertyChanged(() => LikelihoodColor);
            }
        }

        public KPI SeverityColor
        {
            get { return _severityColor; }
            set
            {
                _severityColor = value;
                RaisePropertyChanged(() => SeverityColor);
            }
        }

        public KPI RiskColor
        {
            get { return _riskColor; }
            set
            {
                _riskColor = value;
                RaisePropertyChanged(() => RiskColor);
            }
        }

        /// <summary>
        /// Definition text of the risk-factor row matching the selection; it is null when no row's
        /// description matches.
        /// </summary>
        public string RiskFactorDefinition
        {
            get { return _riskFactorDefinition; }
            set
            {
                _riskFactorDefinition = value;
                RaisePropertyChanged(() => RiskFactorDefinition);
            }
        }

        public FurtherControlMeasureCollectionViewModel FurtherControlMeasuresList
        {
            get { return _furtherControlMeasuresList; }
            set
            {
                _furtherControlMeasuresList = value;
                RaisePropertyChanged(() => FurtherControlMeasuresList);
            }
        }

        public RiskTypeViewModel SelectedLikelihood
        {
            get { return _selectedLikelihood; }
            set
            {
                _selectedLikelihood = value;
                RaisePropertyChanged(() => SelectedLikelihood);
            }
        }

        public RiskTypeViewModel SelectedSeverity
        {
            get { return _selectedSeverity; }
            set
            {
                _selectedSeverity = value;
                RaisePropertyChanged(() => SelectedSeverity);
            }
        }

        public RiskTypeViewModel SelectedRiskFactor
        {
            get { return _selectedRiskFactor; }
            set
            {
                _selectedRiskFactor = value;
                RaisePropertyChanged(() => SelectedRiskFactor);
            }
        }

        public KPI RiskFactorColor
        {
            get { return _riskFactorColor; }
            set
            {
                _riskFactorColor = value;
                RaisePropertyChanged(() => RiskFactorColor);
            }
        }

        public SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel> RiskMatrix
        {
            get { return _riskMatrix; }
            set
            {
                _riskMatrix = value;
                RaisePropertyChanged(() => RiskMatrix);
            }
        }

        public KPI InitialRiskColor
        {
            get { return _initialRiskColor; }
            set
            {
                _initialRiskColor = value;
                RaisePropertyChanged(() => InitialRiskColor);
            }
        }

        public OperationalManualsCollectionViewModel OperationalManualsList
        {
            get { return _operationalManualsList; }
            set
            {
                _operationalManualsList = value;
                RaisePropertyChanged(() => OperationalManualsList);
            }
        }

        public SafetyCardsCollectionViewModel SafetyCardsList
        {
            get { return _safetyCardsList; }
            set
            {
                _safetyCardsList = value;
                RaisePropertyChanged(() => SafetyCardsList);
            }
        }

        public SafetyCardsCollectionViewModel SelectedSafetyCards
        {
            get { return _selectedSafetyCards; }
            set
            {
                _selectedSafetyCards = value;
                RaisePropertyChanged(() => SelectedSafetyCards);
            }
        }

        /// <summary>
        /// Its leading digit sets RiskFactorColor in GetHazardData, and it is matched exactly
        /// against RAT_Description to find RiskFactorDefinition.
        /// </summary>
        public string HazardRiskFactor
        {
            get { return Entity != null ? Entity.HazardRiskFactor : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardRiskFactor, value))
                    {
                        Entity.HazardRiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardRiskFactor);
                }
            }
        }

        public string HazardDescription
        {
            get { return Entity != null ? Entity.HazardDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardDescription, value))
                    {
                        Entity.HazardDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardDescription);
                }
            }
        }

        public string HazardLikelihoodDescription
        {
            get { return Entity != null ? Entity.HazardLikelihoodDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardLikelihoodDescription, value))
                    {
                        Entity.HazardLikelihoodDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardLikelihoodDescription);
                }
            }
        }

        public string HazardseverityDescription
        {
            get { return Entity != null ? Entity.HazardseverityDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardseverityDescription, value))
                    {
                        Entity.HazardseverityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardseverityDescription);
                }
            }
        }

        /// <summary>
        /// Numeric risk level of the current likelihood-and-severity pair, written from the clicked
        /// cell's RiskFactor and compared with InitialRiskCount in SetRiskCounts.
        /// </summary>
        public int RiskCount
        {
            get { return Entity != null ? Entity.RiskCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RiskCount);
                }
            }
        }

        public string HazardConsequences
        {
            get { return Entity != null ? Entity.HazardConsequences : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardConsequences, value))
                    {
                        Entity.HazardConsequences = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardConsequences);
                }
            }
        }

        public string HazardControls
        {
            get { return Entity != null ? Entity.HazardControls : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardControls, value))
                    {
                        Entity.HazardControls = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardControls);
                }
            }
        }

        /// <summary>
        /// Set by the first matrix click on a hazard and raised by SetRiskCounts; nothing in this
        /// class lowers it.
        /// </summary>
        public int InitialRiskCount
        {
            get { return Entity != null ? Entity.InitialRiskCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialRiskCount, value))
                    {
                        Entity.InitialRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialRiskCount);
                }
            }
        }

        /// <summary>
        /// When this and HazardInitialSeverityId are both blank, the next matrix click also records
        /// the initial risk.
        /// </summary>
        public string HazardInitialLikelihoodId
        {
            get { return Entity != null ? Entity.HazardInitialLikelihoodId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardInitialLikelihoodId, value))
                    {
                        Entity.HazardInitialLikelihoodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardInitialLikelihoodId);
                }
            }
        }

        public string HazardInitialSeverityId
        {
            get { return Entity != null ? Entity.HazardInitialSeverityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardInitialSeverityId, value))
                    {
                        Entity.HazardInitialSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardInitialSeverityId);
                }
            }
        }

        /// <summary>
        /// Compared with each cell's LikelihoodId in GetHazardData to mark the stored cell as
        /// selected.
        /// </summary>
        public string HazardLikelihoodId
        {
            get { return Entity != null ? Entity.HazardLikelihoodId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardLikelihoodId, value))
                    {
                        Entity.HazardLikelihoodId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardLikelihoodId);
                }
            }
        }

        public string HazardSeverityId
        {
            get { return Entity != null ? Entity.HazardSeverityId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardSeverityId, value))
                    {
                        Entity.HazardSeverityId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardSeverityId);
                }
            }
        }

        /// <summary>
        /// Backing field of SelectedOperationalManuals.
        /// </summary>
        private OperationalManualsCollectionViewModel _selectedOperationalManuals;

        public OperationalManualsCollectionViewModel SelectedOperationalManuals
        {
            get { return _selectedOperationalManuals; }
            set
            {
                _selectedOperationalManuals = value;
                RaisePropertyChanged(() => SelectedOperationalManuals);
            }
        }

        public string InitialHazardRiskFactor
        {
            get { return Entity != null ? Entity.InitialHazardRiskFactor : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InitialHazardRiskFactor, value))
                    {
                        Entity.InitialHazardRiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InitialHazardRiskFactor);
                }
            }
        }
        public bool HazardActiveStatus
        {
            get { return Entity != null ? Entity.HazardActiveStatus : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.HazardActiveStatus, value))
                    {
                        Entity.HazardActiveStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.HazardActiveStatus);
                }
            }
        }

        public bool IsHazardVisible
        {
            get { return _isHazardVisible; }
            set
            {
                _isHazardVisible = value;
                RaisePropertyChanged(() => IsHazardVisible);
            }
        }

        public string ReportedBy
        {
            get { return Entity != null ? Entity.ReportedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReportedBy, value))
                    {
                        Entity.ReportedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ReportedBy);
                }
            }
        }

        public bool IsControlMeasureMandatory
        {
            get { return Entity != null ? Entity.IsControlMeasureMandatory : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsControlMeasureMandatory, value))
                    {
                        Entity.IsControlMeasureMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsControlMeasureMandatory);
                }
            }
        }
        /// <summary>
        /// Initialisation runs inside the constructor, so control measures, bookmark selections,
        /// colours and validations are in place before the object is handed out, while the matrix
        /// may still be loading.
        /// </summary>
        public HazardsDetailViewModel(HazardsDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes true for isStartMarkingDirty.
        /// </summary>
        public HazardsDetailViewModel(HazardsDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }
    }

    #endregion Public ViewModel Methods
}
