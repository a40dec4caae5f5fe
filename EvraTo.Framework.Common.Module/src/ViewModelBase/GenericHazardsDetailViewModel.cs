/*
 * Wraps one generic hazard entity for editing in a risk assessment. Its fields are exposed as
 * notifying properties that mark the wrapper dirty when they change, and a likelihood-by-severity
 * risk matrix is built from risk type lookups. Two lookup lists are cached in static fields shared
 * by all instances. FetchStaticLookupAsync must finish before instances are built, or
 * RiskTypeDetails is empty and no matrix is created. The constructor runs OnInitialised, which
 * loads bookmarked manuals and safety cards from the entity, sets the KPI colours, calls
 * SetHazardData (which calls SetMatrixValues and marks the stored cell) and registers validations.
 * A click in the matrix grid flows through DataTemplateMouseUpCommand into
 * DataTemplateMouseUpCellSelection, which rewrites the selections, the colours and the entity's
 * likelihood, severity and risk fields.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.DataServices.Shared.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Contracts.Custom.Risk_Assessment;
    using Common.Extensions;
    using static Common.Module.ViewModel.Data.Enumerations;
    using Common.Module.ViewModel.Vessel;
    using Common.Services;
    using Common.ViewModel;
    using Common.Model;
    using GalaSoft.MvvmLight.Command;
    using Telerik.Windows.Controls;
    using System.Threading;
    using KPI = EvraTo.Framework.Common.Model.KPI;

    ///<summary>
    /// GenericHazardsDetailViewModel
    /// </summary>
    public partial class GenericHazardsDetailViewModel : BaseEntityWrapper<GenericHazardsDetail>
    {
        #region [--Variables ---]

        /// <summary>
        /// Callback run by RaiseCommandChanges before the base refresh, so an owner can re-evaluate
        /// its own commands whenever this hazard's commands change. When it is null, no owner is
        /// notified.
        /// </summary>
        public Action ExternalRaiseCommand;

        /// <summary>
        /// Likelihood rows (RAT_Type 3) from the lookup, ordered by RAT_Risk. SetMatrixValues
        /// replaces this list, and SetHazardData reads definitions from it.
        /// </summary>
        private List<RiskTypeDetailViewModel> _likelihoodList;

        /// <summary>
        /// Severity rows (RAT_Type 4) in lookup order. Each one becomes a cell in every matrix row.
        /// </summary>
        private List<RiskTypeDetailViewModel> _severityList;

        /// <summary>
        /// All lookup rows wrapped as view models. The cell selection handler searches it by RAT_ID
        /// for definitions. It stays null until SetMatrixValues runs with a non-empty lookup.
        /// </summary>
        private List<RiskTypeDetailViewModel> _matrixValues;

        /// <summary>
        /// Shared by every instance. FetchRiskTypeDetailAsync fills it once and CleanupStaticData
        /// empties it. Instances read it only through RiskTypeDetails.
        /// </summary>
        private static List<RiskTypeDetail> _riskTypeDetails;

        /// <summary>
        /// Shared answer type lookup, filled and cleaned up the same way as _riskTypeDetails, and
        /// read through AnswerTypes.
        /// </summary>
        private static List<GenericHazardAnswerType> _answerTypes;

        /// <summary>
        /// The three KPI colours come from GetColorBrush, applied either to the leading digit of a
        /// description or to a risk count.
        /// </summary>
        private KPI _likelihoodColor;

        private KPI _severityColor;

        private KPI _riskColor;

        private int _serialNumber;

        private bool _isHazardVisible;

        /// <summary>
        /// One row per likelihood, each holding up to six severity cells. SetMatrixValues replaces
        /// the whole collection each time it builds one.
        /// </summary>
        private SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel> _riskMatrix;

        /// <summary>
        /// These three selections are always fresh RiskTypeViewModel objects, never the matrix
        /// cells themselves, so changing them does not alter the grid.
        /// </summary>
        private RiskTypeViewModel _selectedLikelihood;

        private RiskTypeViewModel _selectedSeverity;

        private RiskTypeViewModel _selectedRiskFactor;

        private OperationalManualsCollectionViewModel _operationalManualsList;

        private OperationalManualsCollectionViewModel selectedOperationalManuals;

        private SafetyCardsCollectionViewModel _safetyCardsList;

        private SafetyCardsCollectionViewModel _selectedSafetyCards;

        /// <summary>
        /// Created by InitialiseHazardAnswers. Validate requires it for office templates.
        /// </summary>
        private GenericHazardAnswerDetailCollectionViewModel _hazardAnswers;

        private string _rghLikelihoodDefinition;

        private string _rghRiskFactorDefinition;

        private string _rghSeverityDefinition;

        /// <summary>
        /// Created lazily on the first read of DataTemplateMouseUpCommand.
        /// </summary>
        private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;

        #endregion[ Variables ]

        #region[ -- Properties -- ]

        /// <summary>
        /// The last date of entry
        /// </summary>
        public DateTime RghUpdatedOn
        {
            // Without an entity this returns default(DateTime), which is DateTime.MinValue.
            get { return Entity?.RghUpdatedOn ?? new DateTime(); }
            // Every entity-backed setter in this class follows one pattern. With no Entity the
            // value is dropped and nothing is raised. The entity is written and the wrapper marked
            // dirty only when the value differs. PropertyChanged is raised on every set, whether
            // or not the value changed.
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RghUpdatedOn, value))
                    {
                        Entity.RghUpdatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RghUpdatedOn);
                }
            }
        }

        /// <summary>
        /// The level of hazard application
        /// 1 - Crew
        /// </summary>
        public int? RghLevel
        {
            // Null both when the entity has no level and when there is no entity.
            // InitialiseHazardAnswers passes RghLevel == 1 to the answer collection, and Validate
            // writes 1 or 0 back.
            get { return Entity?.RghLevel; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RghLevel, value))
                    {
                        Entity.RghLevel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RghLevel);
                }
            }
        }

        #endregion [ -- Properties -- ]

        #region [-- Public Methods--]

        ///<summary>
        /// OnInitialised
        /// </summary>
        private void OnInitialised()
        {
            // Assign isHazard boolean to check if the generic or other hazards for visibility purpose.
            if (RghActive)
            {
                // This method only ever raises the flag and never clears it, so an inactive hazard
                // keeps whatever IsHazardVisible already held, which is false for a new instance.
                IsHazardVisible = true;
            }

            if (SelectedOperationalManuals == null)
            {
                // Creates the collection before any bookmarks are added, so the null check in the
                // next condition always passes at this point.
                SelectedOperationalManuals = new OperationalManualsCollectionViewModel(NavigationContext);
            }

            //If operational manuals exist in the hazards then assign to the operational manuals list
            if (SelectedOperationalManuals != null && Entity?.GenHazardsBookmarkDetail != null && Entity.GenHazardsBookmarkDetail.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManuals))))
            {
                SelectedOperationalManuals.Reset();
                // Each operational manual bookmark on the entity is copied field by field into a
                // new BookmarkDetail wrapped in a BookmarkDetailViewModel. The collection
                // therefore holds new objects, not the entity's GenericBookmarkDetail items.
                SelectedOperationalManuals.AddRange(Entity.GenHazardsBookmarkDetail.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManuals))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail
                {
                    BklDocumentUrl = y.BklDocumentUrl,
                    BklId = y.BklId,
                    BklNumber = y.BklNumber,
                    BklTitle = y.BklTitle,
                    BklType = y.BklType
                }, NavigationContext)).ToList());
            }

            if (SelectedSafetyCards == null)
            {
                SelectedSafetyCards = new SafetyCardsCollectionViewModel(NavigationContext);
            }

            // If SafeteyCards exist in the hazards then assign to the safetycards list
            if (SelectedSafetyCards != null && Entity?.GenHazardsBookmarkDetail != null && Entity.GenHazardsBookmarkDetail.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))))
            {
                // Safety card bookmarks are copied the same way as the operational manuals above,
                // filtered by the SafetyCards bookmark type.
                SelectedSafetyCards.AddRange(Entity.GenHazardsBookmarkDetail.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail
                {
                    BklDocumentUrl = y.BklDocumentUrl,
                    BklId = y.BklId,
                    BklNumber = y.BklNumber,
                    BklTitle = y.BklTitle,
                    BklType = y.BklType
                }, NavigationContext)).ToList());
            }

            // Setting the risk color of the Risk and RAG KPI
            RiskColor = GetColorBrush(RghRiskCount);

            // Find risk factor in Likelihood
            if (!string.IsNullOrWhiteSpace(RghLikelihoodDescription))
            {
                // The first character of the description is read as a number for GetColorBrush: a
                // description starting with 4 gives 4 and KPI.Warning. A first character that is
                // not a digit makes Convert.ToInt16 throw FormatException.
                LikelihoodColor = GetColorBrush(Convert.ToInt16(RghLikelihoodDescription.Substring(0, 1)));
            }

            // Find risk factor in Severity
            if (!string.IsNullOrWhiteSpace(RghSeverityDescription))
            {
                // Same leading-digit rule as the likelihood colour.
                SeverityColor = GetColorBrush(Convert.ToInt16(RghSeverityDescription.Substring(0, 1)));
            }

            // SetHazardData Method Call to set the selected rows
            SetHazardData();

            // Validations are registered last, after the stored values have been loaded into the
            // selections and colours.
            CreateValidations();
        }

        /// <summary>
        /// Returns GetClone's result for the shared static list, or a new empty list before the
        /// fetch has run or after CleanupStaticData, so it never returns null.
        /// </summary>
        private List<RiskTypeDetail> RiskTypeDetails
        {
            get { return _riskTypeDetails != null ? _riskTypeDetails.GetClone() : new List<RiskTypeDetail>(); }
        }

        /// <summary>
        /// Same pattern as RiskTypeDetails, applied to the answer types. It never returns null.
        /// </summary>
        private List<GenericHazardAnswerType> AnswerTypes
        {
            get { return _answerTypes != null ? _answerTypes.GetClone() : new List<GenericHazardAnswerType>(); }
        }

        /// <summary>
        /// Bound to the matrix grid's mouse-up. The command is built on the first read and the same
        /// instance is returned afterwards.
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> DataTemplateMouseUpCommand
        {
            get
            {
                return _dataTemplateMouseUpCommand
                    ?? (_dataTemplateMouseUpCommand =
                        new RelayCommand<IEnumerable<GridViewCellInfo>>(DataTemplateMouseUpCellSelection));
            }
        }

        /// <summary>
        /// Invokes the owner's callback, if one is set, and then the base refresh of this wrapper's
        /// commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (ExternalRaiseCommand != null)
            {
                ExternalRaiseCommand();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Validates current observation
        /// </summary>
        /// <returns>
        /// Returns true if valid
        /// </returns>
        public override bool Validate()
        {
            // Starts true so that hazards that are not office templates depend only on
            // base.Validate.
            var valid = true;

            if (IsOfficeTemplate)
            {
                // A missing answer collection counts as invalid for office templates, so
                // InitialiseHazardAnswers must have run first.
                valid = HazardAnswers != null && HazardAnswers.IsAllDetailsValid();
                if (!valid)
                {
                    //Inform error
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Answer details missing.");
                }

                // On success, the answers' edited list replaces the entity's answer details, ready
                // for saving.
                if (valid && Entity != null)
                {
                    Entity.GenericHazardAnswerDetails = HazardAnswers.GetEditedListForFinalSave();

                    // Written straight to the entity rather than through the RghLevel property, so
                    // this change raises no dirty mark and no PropertyChanged. The value is 1 when
                    // the answers are applicable for crew and 0 otherwise.
                    Entity.RghLevel = HazardAnswers.IsApplicableForCrew ? 1 : 0;
                }
            }

            // base.Validate() is the left operand, so it runs on every call even when the answer
            // check has already failed, and its own validation messages still appear.
            return base.Validate() && valid;
        }

        #endregion[--Public Methods--]

        #region [-- Private Methods --]

        /// <summary>
        /// Method for assigning clicked safetcard status
        /// </summary>
        private void SetSafetyCards()
        {
            // Marks each card in SafetyCardsList whose BklId matches a non-deleted safety card
            // bookmark on the entity as both existing and checked. It then clears the initial-load
            // flag on every card whose exist flag is still false. With a null or empty list
            // nothing is marked.
            if (SafetyCardsList != null && SafetyCardsList.Any())
            {
                // Checking is safetycards exists
                if (Entity != null && Entity.GenHazardsBookmarkDetail != null && Entity.GenHazardsBookmarkDetail.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))))
                {
                    List<GenericBookmarkDetail> bookMarkDetails = Entity.GenHazardsBookmarkDetail.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCards))).ToList();

                    // Executing if safe cards exist
                    if (bookMarkDetails != null && bookMarkDetails.Any())
                    {
                        // The nested loop compares every bookmark with every card, so the cost
                        // grows with bookmarks times cards. A card matched by several bookmarks is
                        // simply set true again.
                        foreach (GenericBookmarkDetail details in bookMarkDetails)
                        {
                            foreach (var safetyCard in SafetyCardsList)
                            {
                                if (safetyCard.BklId.Equals(details.BklId) && !details.RgbDeleted)
                                {
                                    // Assigning safety cards boolean as true, if exist
                                    safetyCard.IsBookmarkSafetyCardExist = true;
                                    safetyCard.IsSafetyCardsChecked = true;
                                }
                            }
                        }
                    }
                }

                // Checking if the summary is null or no safety cards exists for the current summary
                // if so assign the safety cards boolean as false
                SafetyCardsList.Where(x => !x.IsBookmarkSafetyCardExist).ToList().ForEach(y => y.IsInitialSafetyCardLoad = false);
            }

            // Clears the busy state whether or not any cards were processed.
            RemoveIsBusy();
        }

        /// <summary>
        /// Same matching as SetSafetyCards, applied to OperationalManualsList with the operational
        /// manual bookmark type and flags.
        /// </summary>
        private void SetOperationalManuals()
        {
            //Setting All Operational Manuals if the list not empty and has items
            if (OperationalManualsList != null && OperationalManualsList.Any())
            {
                // Checking is Operation Manuals exists
                if (Entity != null && Entity.GenHazardsBookmarkDetail != null && Entity.GenHazardsBookmarkDetail.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManuals))))
                {
                    List<GenericBookmarkDetail> bookMarkDetails = Entity.GenHazardsBookmarkDetail.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManuals))).ToList();

                    // Executing is Operation Maual exist
                    if (bookMarkDetails != null && bookMarkDetails.Any())
                    {
                        foreach (GenericBookmarkDetail details in bookMarkDetails)
                        {
                            foreach (var operationalManual in OperationalManualsList)
                            {
                                if (operationalManual.BklId.Equals(details.BklId) && !details.RgbDeleted)
                                {
                                    // Assigning operational manuals boolean as true, if exist
                                    operationalManual.IsBookMarkOperationalManualExist = true;
                                    operationalManual.IsOperationalManualChecked = true;
                                }
                            }
                        }
                    }
                }

                // Checking if the summary is null or no operational manuals exists for the current summary
                // if so assign the operational manuals boolean as false
                OperationalManualsList.Where(x => !x.IsBookMarkOperationalManualExist).ToList().ForEach(y => y.IsInitialOperationalManualLoad = false);
            }

            // As with the safety cards, the busy state is removed on every path.
            RemoveIsBusy();
        }

        /// <summary>
        /// Method for performing multi select operation
        /// </summary>
        /// <param name="selectedCellRiskFactor">selected rows</param>
        private void DataTemplateMouseUpCellSelection(IEnumerable<GridViewCellInfo> selectedCellRiskFactor)
        {
            // Only the first cell of the selection is used. An empty selection does nothing.
            GridViewCellInfo selectedCell = selectedCellRiskFactor.FirstOrDefault();
            if (selectedCell != null)
            {
                // Checking Risk Factor exist
                if (RiskMatrix != null && RiskMatrix.Any())
                {
                    // Clears the highlight from all six cells of every row first, so that only the
                    // clicked cell ends up selected.
                    foreach (var item in RiskMatrix)
                    {
                        item.Minor.IsSelected = false;
                        item.Moderate.IsSelected = false;
                        item.Severe.IsSelected = false;
                        item.Major.IsSelected = false;
                        item.Critical.IsSelected = false;
                        item.Disaster.IsSelected = false;
                    }
                }

                // Get the selected row values of the Risk Factor
                var selectedRow = (RiskTypeViewModel)selectedCell.Column.DataControl.CurrentCell.Value;
                //Assigning selection to RiskFactor
                if (selectedRow != null)
                {
                    // The clicked value is read from the grid's current cell, not from
                    // selectedCell itself. That matrix cell is marked selected, while the three
                    // selections below are built as separate objects.
                    selectedRow.IsSelected = true;

                    // SelectedSeverity if not empty then set it to null
                    if (SelectedSeverity != null)
                    {
                        // Assigning null first raises PropertyChanged with a null value before the
                        // new object is assigned, so bound views see the selection cleared and
                        // then replaced.
                        SelectedSeverity = null;
                    }

                    // Assigning selected Severity values
                    SelectedSeverity = new RiskTypeViewModel();
                    SelectedSeverity.SeverityId = selectedRow.SeverityId;
                    SelectedSeverity.SeverityDescription = selectedRow.SeverityDescription;
                    // The definition is the first match by RAT_ID in the full lookup list, or null
                    // if there is none.
                    SelectedSeverity.SeverityDefinition = _matrixValues.Where(x => x.Entity.RAT_ID == SelectedSeverity.SeverityId).Select(x => x.Entity.RAT_Definition).FirstOrDefault();

                    // SelectedLikelihood if not empty then set it to null
                    if (SelectedLikelihood != null)
                    {
                        SelectedLikelihood = null;
                    }

                    // Assigning selected LIkelihood values
                    SelectedLikelihood = new RiskTypeViewModel();
                    SelectedLikelihood.LikelihoodId = selectedRow.LikelihoodId;
                    SelectedLikelihood.LikelihoodDescription = selectedRow.LikelihoodDescription;
                    // Same RAT_ID lookup as for the severity definition.
                    SelectedLikelihood.LikelihoodDefinition = _matrixValues.Where(x => x.Entity.RAT_ID == SelectedLikelihood.LikelihoodId).Select(x => x.Entity.RAT_Definition).FirstOrDefault();

                    // SelectedRiskFactor if not empty then set it to null
                    if (SelectedRiskFactor != null)
                    {
                        SelectedRiskFactor = null;
                    }

                    // Assigning selected Risk Factor values
                    SelectedRiskFactor = new RiskTypeViewModel();
                    // Only the description and the numeric factor are copied; the risk factor
                    // selection carries no ids.
                    SelectedRiskFactor.RiskFactorDescription = selectedRow.RiskFactorDescription;
                    SelectedRiskFactor.RiskFactor = selectedRow.RiskFactor;
                }

                // Find risk factor in Likelihood
                if (SelectedLikelihood != null && !string.IsNullOrWhiteSpace(SelectedLikelihood.LikelihoodDescription))
                {
                    // Colours are recomputed from the leading digit of the new descriptions, using
                    // the same rule as OnInitialised.
                    LikelihoodColor = GetColorBrush(Convert.ToInt16(SelectedLikelihood.LikelihoodDescription.Substring(0, 1)));
                }

                // Find risk factor in Severity
                if (SelectedSeverity != null && !string.IsNullOrWhiteSpace(SelectedSeverity.SeverityDescription))
                {
                    SeverityColor = GetColorBrush(Convert.ToInt16(SelectedSeverity.SeverityDescription.Substring(0, 1)));
                }

                // Checking if selected Likelihood and Severity is not null
                if (SelectedLikelihood != null && SelectedSeverity != null)
                {
                    // Assigning the Risk Category and Count
                    RghLikelihood = SelectedLikelihood.LikelihoodId;
                    // These writes go through the entity-backed setters, so each changed value
                    // marks the wrapper dirty and is saved with the entity. The ids go to
                    // RghLikelihood and RghSeverity, and the texts to the matching description
                    // properties.
                    RghLikelihoodDescription = SelectedLikelihood.LikelihoodDescription;
                    RghSeverity = SelectedSeverity.SeverityId;
                    RghSeverityDescription = SelectedSeverity.SeverityDescription;
                    // The cell's RiskFactor becomes the stored risk count, and RiskColor is then
                    // taken from that count. For example, a factor of 5 gives a count of 5 and
                    // KPI.Failure.
                    RghRiskCount = Convert.ToInt16(SelectedRiskFactor.RiskFactor);
                    RghRiskFactor = SelectedRiskFactor.RiskFactorDescription;

                    // Setting the risk color of the Risk and RAG KPI
                    RiskColor = GetColorBrush(Entity.RghRiskCount);
                }
            }
        }

        private void CreateValidations()
        {
            // Each rule returns an empty string when the text is valid, and a message when it is
            // null, empty or whitespace.
            AddPropertyValidation(() => RghDescription, () => string.IsNullOrWhiteSpace(RghDescription) ? "Hazard description cannot be blank." : string.Empty);
            AddPropertyValidation(() => RghControls, () => string.IsNullOrWhiteSpace(RghControls) ? "Hazard control measure cannot be blank." : string.Empty);
            AddPropertyValidation(() => RghConsequences, () => string.IsNullOrWhiteSpace(RghConsequences) ? "Hazard consequences cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Drops only the control measure rule, so a hazard can be valid with blank controls until
        /// AddValidation restores it.
        /// </summary>
        public void RemoveValidation()
        {
            RemovePropertyValidation(() => RghControls);
        }

        public void AddValidation()
        {
            // Registers the same control measure rule and message as CreateValidations.
            AddPropertyValidation(() => RghControls, () => string.IsNullOrWhiteSpace(RghControls) ? "Hazard control measure cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Maps a 1 to 6 scale in pairs: 1 and 2 give KPI.Successfull, 3 and 4 give KPI.Warning, 5
        /// and 6 give KPI.Failure. Any other value falls back to KPI.Successfull, including 0,
        /// which is what RghRiskCount returns without an entity.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Successfull;
                case 3:
                case 4:
                    return KPI.Warning;
                case 5:
                case 6:
                    return KPI.Failure;
                default:
                    return KPI.Successfull;
            }
        }

        /// <summary>
        /// Method for calculating and checking the selected rows in the RA matrix
        /// </summary>
        private void SetHazardData()
        {
            // Builds the matrix first, because the selection loop below marks cells inside
            // RiskMatrix.
            SetMatrixValues();

            // Checking if HazardDetails are not null or empty and assigning first value to the current hazard properties
            if (!string.IsNullOrWhiteSpace(RghLikelihoodDescription) && !string.IsNullOrWhiteSpace(RghSeverityDescription) && !string.IsNullOrWhiteSpace(RghRiskFactor))
            {
                // Selections are rebuilt from the stored entity values only when the likelihood,
                // severity and risk factor descriptions are all present. Otherwise any earlier
                // selections stay as they are.
                SelectedLikelihood = new RiskTypeViewModel() { LikelihoodId = RghLikelihood, LikelihoodDescription = RghLikelihoodDescription };
                SelectedSeverity = new RiskTypeViewModel() { SeverityId = RghSeverity, SeverityDescription = RghSeverityDescription };
                SelectedRiskFactor = new RiskTypeViewModel() { RiskFactorDescription = RghRiskFactor };

                // Setting the risk color of the Risk and RAG KPI
                RiskColor = GetColorBrush(Convert.ToInt16(RghRiskFactor.Substring(0, 1)));
            }

            // The earlier block sets SelectedLikelihood and SelectedSeverity only when the risk
            // factor is also present. This block does not check the risk factor, so it checks
            // that both selections exist before setting their definitions.
            if (SelectedLikelihood != null && SelectedSeverity != null && _likelihoodList != null && _likelihoodList.Any() && _severityList != null && _severityList.Any() && !string.IsNullOrEmpty(RghLikelihoodDescription) && !string.IsNullOrEmpty(RghSeverityDescription))
            {
                // Definitions are matched by substring, so the first row whose description
                // contains the stored description wins. The result is null when nothing matches.
                SelectedLikelihood.LikelihoodDefinition = _likelihoodList.Where(x => x.RAT_Description.Contains(RghLikelihoodDescription)).Select(y => y.RAT_Definition).FirstOrDefault();
                SelectedSeverity.SeverityDefinition = _severityList.Where(x => x.RAT_Description.Contains(RghSeverityDescription)).Select(y => y.RAT_Definition).FirstOrDefault();
            }

            // Cells are compared by id. The else-if chain stops at the first matching column, so
            // each row gets at most one selected cell. Cells are only set here, never cleared.
            // RiskMatrix is still null when the lookup was empty, so the loop is skipped.
            if (RiskMatrix != null && RiskMatrix.Any())
            {
                foreach (var item in RiskMatrix)
                {
                    // Checking that SelectedLikelihood SelectedSeverity from assigned properties
                    if (SelectedLikelihood != null && SelectedSeverity != null && SelectedLikelihood.LikelihoodId == item.Minor.LikelihoodId && SelectedSeverity.SeverityId == item.Minor.SeverityId)
                    {
                        item.Minor.IsSelected = true;
                    }
                    else if (SelectedLikelihood != null && SelectedSeverity != null && SelectedLikelihood.LikelihoodId == item.Moderate.LikelihoodId && SelectedSeverity.SeverityId == item.Moderate.SeverityId)
                    {
                        item.Moderate.IsSelected = true;
                    }
                    else if (SelectedLikelihood != null && SelectedSeverity != null && SelectedLikelihood.LikelihoodId == item.Severe.LikelihoodId && SelectedSeverity.SeverityId == item.Severe.SeverityId)
                    {
                        item.Severe.IsSelected = true;
                    }
                    else if (SelectedLikelihood != null && SelectedSeverity != null && SelectedLikelihood.LikelihoodId == item.Major.LikelihoodId && SelectedSeverity.SeverityId == item.Major.SeverityId)
                    {
                        item.Major.IsSelected = true;
                    }
                    else if (SelectedLikelihood != null && SelectedSeverity != null && SelectedLikelihood.LikelihoodId == item.Critical.LikelihoodId && SelectedSeverity.SeverityId == item.Critical.SeverityId)
                    {
                        item.Critical.IsSelected = true;
                    }
                    else if (SelectedLikelihood != null && SelectedSeverity != null && SelectedLikelihood.LikelihoodId == item.Disaster.LikelihoodId && SelectedSeverity.SeverityId == item.Disaster.SeverityId)
                    {
                        item.Disaster.IsSelected = true;
                    }
                }
            }
        }

        public void SetMatrixValues()
        {
            // Takes one GetClone result of the static lookup. When it is empty nothing here
            // changes, so RiskMatrix and the three lists keep their earlier values, which are null
            // for a new instance.
            var riskTypeDetails = RiskTypeDetails;

            if (riskTypeDetails != null && riskTypeDetails.Any())
            {
                _matrixValues = new List<RiskTypeDetailViewModel>();
                _likelihoodList = new List<RiskTypeDetailViewModel>();
                _severityList = new List<RiskTypeDetailViewModel>();

                _matrixValues = riskTypeDetails.Select(x => new RiskTypeDetailViewModel(x, NavigationContext)).ToList();
                if (_matrixValues != null && _matrixValues.Any())
                {
                    // Likelihood rows are sorted by RAT_Risk, so the matrix rows appear in
                    // ascending risk order. Severity rows keep lookup order but are placed into
                    // fixed columns below, so their order only matters when two share a RAT_Risk;
                    // then the later one overwrites the earlier one.
                    _likelihoodList = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("3")).OrderBy(x => x.RAT_Risk).ToList();
                    _severityList = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("4")).ToList();

                    // Assigning a new collection raises RiskMatrix PropertyChanged once; the rows
                    // are then added to that collection.
                    RiskMatrix = new SpecialisedObservableCollection<RiskTypeDetailMatrixViewModel>();
                    var matrixList = new RiskTypeDetailMatrixViewModel();

                    foreach (var likelihood in _likelihoodList)
                    {
                        matrixList = new RiskTypeDetailMatrixViewModel()
                        {
                            LikelihoodDescription = likelihood.Entity.RAT_Description,
                        };

                        foreach (var severity in _severityList)
                        {
                            // Each cell holds the ids and descriptions of both its likelihood and
                            // its severity. Its risk factor is computed by
                            // StaticMethods.CalculateRiskFactor from the two RAT_Risk values.
                            var severeData = new RiskTypeViewModel()
                            {
                                SeverityId = severity.Entity.RAT_ID,
                                SeverityDescription = severity.Entity.RAT_Description,
                                LikelihoodId = likelihood.Entity.RAT_ID,
                                LikelihoodDescription = likelihood.Entity.RAT_Description,
                                RiskFactor = StaticMethods.CalculateRiskFactor(likelihood.Entity.RAT_Risk, severity.Entity.RAT_Risk)
                            };

                            // The short code and description come from the first RAT_Type 5 row
                            // whose RAT_Risk equals the computed factor. Without such a row both
                            // stay null.
                            severeData.ShortCode = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("5") && x.RAT_Risk == severeData.RiskFactor).Select(x => x.RAT_ShortCode).FirstOrDefault();
                            severeData.RiskFactorDescription = _matrixValues.Where(x => x.RAT_Type == Convert.ToInt16("5") && x.RAT_Risk == severeData.RiskFactor).Select(x => x.RAT_Description).FirstOrDefault();

                            //Assgining to the corrospoding property of the matrix list

                            if (severity.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Minor)))
                            {
                                // The column is chosen by comparing the severity's RAT_Risk with
                                // the key value of each LikelihoodData member. A severity that
                                // matches none of the six is left out of the row, and that column
                                // stays unset.
                                matrixList.Minor = severeData;
                            }
                            else if (severity.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Moderate)))
                            {
                                matrixList.Moderate = severeData;
                            }
                            else if (severity.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Severe)))
                            {
                                matrixList.Severe = severeData;
                            }
                            else if (severity.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Major)))
                            {
                                matrixList.Major = severeData;
                            }
                            else if (severity.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Critical)))
                            {
                                matrixList.Critical = severeData;
                            }
                            else if (severity.Entity.RAT_Risk == Convert.ToInt16(EnumsHelper.GetKeyValue(LikelihoodData.Disaster)))
                            {
                                matrixList.Disaster = severeData;
                            }
                        }

                        // Each likelihood adds exactly one row, so the matrix has as many rows as
                        // _likelihoodList has entries.
                        RiskMatrix.Add(matrixList);
                    }
                }
            }
        }

        /// <summary>
        /// A change in the answers refreshes this hazard's commands, and through them the parent's.
        /// </summary>
        private void OnHazardAnswersExternalRaiseCommand()
        {
            RaiseCommandChanges();
        }

        public void InitialiseHazardAnswers()
        {
            // Requires a non-null Entity. The answer collection receives the entity's answer
            // details, the results of RiskTypeDetails and AnswerTypes, and RghLevel == 1 as its
            // crew flag. Validate later reads IsApplicableForCrew back into RghLevel.
            HazardAnswers = new GenericHazardAnswerDetailCollectionViewModel(NavigationContext,
                Entity.GenericHazardAnswerDetails, RiskTypeDetails, AnswerTypes,
                RghLevel == 1);
            // Wiring this callback makes an answer change refresh this hazard's commands first and
            // then the owner's, through ExternalRaiseCommand.
            HazardAnswers.ExternalRaiseCommand = OnHazardAnswersExternalRaiseCommand;
        }

        #endregion [-- Private Methods --]

        #region [-- Static Methods --]

        public static Task FetchStaticLookupAsync(IViewModelService service, CancellationToken token)
        {
            // Both lookups are fetched at once, and the returned task completes when both have
            // finished. Await it before constructing instances so that RiskTypeDetails and
            // AnswerTypes are populated.
            return Task.WhenAll(new[]
            {
                FetchAnswerTypesAsync(service, token),
                FetchRiskTypeDetailAsync(service, token)
            });
        }

        private static async Task FetchRiskTypeDetailAsync(IViewModelService service, CancellationToken token)
        {
            // Once the cache is filled, later calls return without a service call until
            // CleanupStaticData resets it.
            if (_riskTypeDetails == null)
            {
                try
                {
                    _riskTypeDetails = await service.DataService.VesselServiceCoreAPI.GetRiskTypeDetail(token);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled fetch leaves the cache null, so a later call tries again. Other
                    // exceptions propagate through the returned task.
                    _riskTypeDetails = null;
                }
            }
        }

        private static async Task FetchAnswerTypesAsync(IViewModelService service, CancellationToken token)
        {
            if (_answerTypes == null)
            {
                try
                {
                    // Same fill-once and cancellation rules as the risk type fetch.
                    _answerTypes = await service.DataService.VesselServiceCoreAPI.GetGenericHazardAnswerTypes(false, token);
                }
                catch (OperationCanceledException)
                {
                    _answerTypes = null;
                }
            }
        }

        public static void CleanupStaticData()
        {
            // Clear empties the shared list before the reference is dropped, so anything still
            // holding that same list instance sees it empty. The next FetchStaticLookupAsync loads
            // both lookups again.
            if (_riskTypeDetails != null)
            {
                _riskTypeDetails.Clear();
                _riskTypeDetails = null;
            }
            if (_answerTypes != null)
            {
                _answerTypes.Clear();
                _answerTypes = null;
            }
        }

        #endregion

        /// <summary>
        /// The three colour properties are plain fields that raise PropertyChanged on every set and
        /// are not saved to the entity.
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

        public bool IsHazardVisible
        {
            get { return _isHazardVisible; }
            set
            {
                _isHazardVisible = value;
                RaisePropertyChanged(() => IsHazardVisible);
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

        /// <summary>
        /// Read by SetOperationalManuals, which marks the entries that match the entity's
        /// bookmarks.
        /// </summary>
        public OperationalManualsCollectionViewModel OperationalManualsList
        {
            get { return _operationalManualsList; }
            set
            {
                _operationalManualsList = value;
                RaisePropertyChanged(() => OperationalManualsList);
            }
        }

        /// <summary>
        /// Read by SetSafetyCards, which marks the cards that match the entity's bookmarks.
        /// </summary>
        public SafetyCardsCollectionViewModel SafetyCardsList
        {
            get { return _safetyCardsList; }
            set
            {
                _safetyCardsList = value;
                RaisePropertyChanged(() => SafetyCardsList);
            }
        }

        /// <summary>
        /// Holds the copies of the entity's safety card bookmarks that OnInitialised adds.
        /// </summary>
        public SafetyCardsCollectionViewModel SelectedSafetyCards
        {
            get { return _selectedSafetyCards; }
            set
            {
                _selectedSafetyCards = value;
                RaisePropertyChanged(() => SelectedSafetyCards);
            }
        }

        public GenericHazardAnswerDetailCollectionViewModel HazardAnswers
        {
            get { return _hazardAnswers; }
            set
            {
                _hazardAnswers = value;
                RaisePropertyChanged(() => HazardAnswers);
            }
        }

        public bool RghActive
        {
            // OnInitialised makes the hazard visible when this is true.
            get { return Entity != null ? Entity.RghActive : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghActive, value))
                    {
                        Entity.RghActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghActive);
                }
            }
        }

        /// <summary>
        /// Holds the likelihood id chosen in the matrix; RghSeverity likewise holds the severity
        /// id. SetHazardData compares both with the cell ids to mark the stored cell.
        /// </summary>
        public string RghLikelihood
        {
            get { return Entity != null ? Entity.RghLikelihood : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghLikelihood, value))
                    {
                        Entity.RghLikelihood = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghLikelihood);
                }
            }
        }

        /// <summary>
        /// Its first character is parsed for LikelihoodColor, and SetHazardData matches it by
        /// substring against the likelihood descriptions.
        /// </summary>
        public string RghLikelihoodDescription
        {
            get { return Entity != null ? Entity.RghLikelihoodDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghLikelihoodDescription, value))
                    {
                        Entity.RghLikelihoodDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghLikelihoodDescription);
                }
            }
        }

        /// <summary>
        /// Written from the clicked cell's risk factor. OnInitialised colours RiskColor from it.
        /// </summary>
        public int RghRiskCount
        {
            get { return Entity != null ? Entity.RghRiskCount : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghRiskCount, value))
                    {
                        Entity.RghRiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghRiskCount);
                }
            }
        }

        /// <summary>
        /// Holds the risk factor description. SetHazardData parses its first character for
        /// RiskColor and needs it non-blank to restore the selections.
        /// </summary>
        public string RghRiskFactor
        {
            get { return Entity != null ? Entity.RghRiskFactor : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghRiskFactor, value))
                    {
                        Entity.RghRiskFactor = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghRiskFactor);
                }
            }
        }

        public string RghSeverity
        {
            get { return Entity != null ? Entity.RghSeverity : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghSeverity, value))
                    {
                        Entity.RghSeverity = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghSeverity);
                }
            }
        }

        /// <summary>
        /// Its first character drives SeverityColor, as with the likelihood description.
        /// </summary>
        public string RghSeverityDescription
        {
            get { return Entity != null ? Entity.RghSeverityDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghSeverityDescription, value))
                    {
                        Entity.RghSeverityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghSeverityDescription);
                }
            }
        }

        /// <summary>
        /// Consequences, controls and description each have a non-blank rule from
        /// CreateValidations. RemoveValidation and AddValidation can remove and restore the
        /// controls rule.
        /// </summary>
        public string RghConsequences
        {
            get { return Entity != null ? Entity.RghConsequences : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghConsequences, value))
                    {
                        Entity.RghConsequences = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghConsequences);
                }
            }
        }

        public string RghControls
        {
            get { return Entity != null ? Entity.RghControls : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghControls, value))
                    {
                        Entity.RghControls = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghControls);
                }
            }
        }

        public string RghDescription
        {
            get { return Entity != null ? Entity.RghDescription : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RghDescription, value))
                    {
                        Entity.RghDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RghDescription);
                }
            }
        }

        private OperationalManualsCollectionViewModel _selectedOperationalManuals;
        public OperationalManualsCollectionViewModel SelectedOperationalManuals
        {
            get { return _selectedOperationalManuals; }
            // Uses Set, which raises PropertyChanged only when the value actually changes, unlike
            // the other plain properties here, which raise on every assignment.
            set { Set(() => SelectedOperationalManuals, ref _selectedOperationalManuals, value); }
        }

        public bool IsOfficeTemplate
        {
            // When true, Validate requires valid hazard answers and writes them to the entity.
            get { return Entity != null ? Entity.IsOfficeTemplate : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsOfficeTemplate, value))
                    {
                        Entity.IsOfficeTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeTemplate);
                }
            }
        }
        public GenericHazardsDetailViewModel(GenericHazardsDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity and NavigationContext are already
            // available to OnInitialised.
            OnInitialised();
        }

        /// <summary>
        /// Stored only on the wrapper, not on the entity, so it is not saved with the hazard.
        /// </summary>
        public int SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                RaisePropertyChanged(() => SerialNumber);
            }
        }

        /// <summary>
        /// RagId, RghId and RghNumber follow the same entity-backed pattern as the other Rgh
        /// properties.
        /// </summary>
        public string RagId
        {
            get { return Entity != null ? Entity.RagId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RagId, value))
                    {
                        Entity.RagId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RagId);
                }
            }
        }

        public string RghId
        {
            get { return Entity != null ? Entity.RghId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RghId, value))
                    {
                        Entity.RghId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RghId);
                }
            }
        }

        public int RghNumber
        {
            get { return Entity != null ? Entity.RghNumber : default(int); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RghNumber, value))
                    {
                        Entity.RghNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RghNumber);
                }
            }
        }
    }
}
