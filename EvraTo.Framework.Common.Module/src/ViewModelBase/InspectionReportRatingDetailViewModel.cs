/*
 * Presents one inspection report rating detail for binding and lets the user open the inspection
 * details dialog for it. Entity-backed properties pass through to the wrapped rating detail,
 * writing back, marking dirty and raising notifications. A few values, such as InspectionId,
 * InspectionIds and DetailsList, live only on the view model. During construction, OnInitialised
 * compares the general current report value with the standard scale and with the first average to
 * set the below/above flags once. Whether the navigation command can run depends on
 * ReportRatingId, and its parameter dictionary is assembled when it executes; Cleanup tears down
 * the child list and drops the cached command.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class InspectionReportRatingDetailViewModel : BaseEntityWrapper<InspectionReportRatingDetail>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public InspectionReportRatingDetailViewModel(InspectionReportRatingDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
            // The comparison flags are computed here from the entity's values at construction.
            // Later changes to the compared values do not recompute them.
            OnInitialised();
        }

        /// <summary>
        /// Set through InspectionIds and handed to the details dialog under the InspectionIds key.
        /// The dictionary holds the same list object, not a copy.
        /// </summary>
        private List<string> _inspectionIds;
        /// <summary>
        /// Child rows of this wrapper, which cleans them up in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<InspectionReportRatingDetailViewModel> _detailsList;
        /// <summary>
        /// Read directly by GetInspectionParameters, so a value must be set through InspectionId
        /// before the command executes if it is to reach the dialog.
        /// </summary>
        private string _inspectionId;
        private bool _isCRBelowAverage;
        private bool _isCRAboveAverage;
        private bool _isPIBelowAverage;
        private bool _isPIAboveAverage;
        private bool _isGeneralStandardScaleBelowAverage;
        private bool _isOperationalStandardScaleBelowAverage;

        /// <summary>
        /// Created on first read and cached. After Cleanup clears the field, the next read builds a
        /// fresh RelayCommand with the same execute and can-execute methods.
        /// </summary>
        public RelayCommand NavigationInspectionDetailsCommand => _navigateInspectionDetailsCommand ?? (_navigateInspectionDetailsCommand = new RelayCommand(NavigationInspectionDetails, CanNavigationInspectionDetails));
        private RelayCommand _navigateInspectionDetailsCommand;

        /// <summary>
        /// Builds the parameters at call time, so the dialog sees the current values. The keys are
        /// strings that the receiving view must match exactly. IsComponentMapped is sent under the
        /// differently named key IsComponentRating, ParentId carries this wrapper's ID, and null
        /// values such as an unset InspectionId go in as null entries rather than being left out.
        /// </summary>
        private Dictionary<string, object> GetInspectionParameters()
        {
            var parameterValues = new Dictionary<string, object>()
                {
                    { "VesselId", VesselId },
                    { "ParentId", ID },
                    { "ReportId", ReportRatingId },
                    { "InspectionId", _inspectionId},
                    { "SectionId", SectionId },
                    { "AreaId", AreaId},
                    { "InspectionIds", InspectionIds},
                    { "IsComponentRating" , IsComponentMapped},
                };

            return parameterValues;
        }

        /// <summary>
        /// Opens the inspection details dialog of this rating's report, section and area.
        /// </summary>
        private void NavigationInspectionDetails()
        {
            // Opens the dialog within this wrapper's NavigationContext, with a newly built
            // parameter dictionary on each invocation.
            VMService.DialogService.ShowInContext("Inspection", "InspectionDetailsDialogView", GetInspectionParameters(), NavigationContext);
        }

        /// <summary>
        /// Details open only for a rating that belongs to a report.
        /// </summary>
        private bool CanNavigationInspectionDetails()
        {
            // Null or whitespace-only ReportRatingId disables the command; for example "  " gives
            // false and "R1" gives true.
            return !string.IsNullOrWhiteSpace(ReportRatingId);
        }

        /// <summary>
        /// Always replaces DetailsList with a new collection, so after this call it is never null.
        /// A null or empty input gives an empty collection built from the context alone; otherwise
        /// the collection is built over the given items.
        /// </summary>
        public void AddDetailsList(List<InspectionReportRatingDetailViewModel> detailsList)
        {
            if (detailsList != null && detailsList.Any())
            {
                DetailsList = new SpecialisedObservableCollection<InspectionReportRatingDetailViewModel>
                    (NavigationContext, detailsList);
            }
            else
            {
                DetailsList = new SpecialisedObservableCollection<InspectionReportRatingDetailViewModel>(NavigationContext);
            }            
        }

        public override void Cleanup()
        {
            // The null check lets Cleanup run before AddDetailsList was ever called, or a second
            // time, without touching a missing list. Nulling the field makes a second call skip
            // this step.
            if (_detailsList != null)
            {
                _detailsList.Cleanup();
                _detailsList = null;
            }
                        
            // Dropping the cached command means any later read of
            // NavigationInspectionDetailsCommand creates a new one.
            _navigateInspectionDetailsCommand = null;

            base.Cleanup();
        }

        #region Properties

        /// <summary>
        /// Entity-backed setters here all follow one pattern. They write the entity and call
        /// AddConditionalIsDirty only when Equals reports a change, and they raise
        /// RaisePropertyChanged on every set. When Entity is null they do nothing at all, and the
        /// getters return null, false or an empty nullable.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        } 

        public string ReportRatingId
        {
            get => Entity?.ReportRatingId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReportRatingId, value))
                    {
                        Entity.ReportRatingId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReportRatingId);
                }
            }
        }

        public string CodeNo
        {
            get => Entity?.CodeNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CodeNo, value))
                    {
                        Entity.CodeNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CodeNo);
                }
            }
        }

        public string SectionName
        {
            get => Entity?.SectionName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionName, value))
                    {
                        Entity.SectionName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SectionName);
                }
            }
        }

        public string InspectedAreaName
        {
            get => Entity?.InspectedAreaName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InspectedAreaName, value))
                    {
                        Entity.InspectedAreaName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => InspectedAreaName);
                }
            }
        }             

        /// <summary>
        /// These nullable decimals feed the comparisons in OnInitialised. Equals on two nulls
        /// counts as unchanged, so clearing an already empty value does not mark the wrapper dirty.
        /// </summary>
        public decimal? GeneralStandardScaleValue
        {
            get => Entity?.GeneralStandardScaleValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralStandardScaleValue, value))
                    {
                        Entity.GeneralStandardScaleValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralStandardScaleValue);
                }
            }
        }

        public decimal? GeneralFirstAverageValue
        {
            get => Entity?.GeneralFirstAverageValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralFirstAverageValue, value))
                    {
                        Entity.GeneralFirstAverageValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralFirstAverageValue);
                }
            }
        }

        public decimal? GeneralSecondAverageValue
        {
            get => Entity?.GeneralSecondAverageValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralSecondAverageValue, value))
                    {
                        Entity.GeneralSecondAverageValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralSecondAverageValue);
                }
            }
        }

        public decimal? GeneralCurrentReportValue
        {
            get => Entity?.GeneralCurrentReportValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralCurrentReportValue, value))
                    {
                        Entity.GeneralCurrentReportValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralCurrentReportValue);
                }
            }
        }
        public decimal? OperationalCurrentReportValue
        {
            get => Entity?.OperationalCurrentReportValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OperationalCurrentReportValue, value))
                    {
                        Entity.OperationalCurrentReportValue = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OperationalCurrentReportValue);
                }
            }
        }

        public string GeneralCurrentReportGrade
        {
            get => Entity?.GeneralCurrentReportGrade;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.GeneralCurrentReportGrade, value))
                    {
                        Entity.GeneralCurrentReportGrade = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => GeneralCurrentReportGrade);
                }
            }
        }

        public string SectionId
        {
            get => Entity?.SectionId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SectionId, value))
                    {
                        Entity.SectionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SectionId);
                }
            }
        }

        public string AreaId
        {
            get => Entity?.AreaId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AreaId, value))
                    {
                        Entity.AreaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AreaId);
                }
            }
        }

        public int? TotalFindings
        {
            get => Entity?.TotalFindings;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalFindings, value))
                    {
                        Entity.TotalFindings = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalFindings);
                }
            }
        }

        public int? TotalTechnicalDefects
        {
            get => Entity?.TotalTechnicalDefects;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalTechnicalDefects, value))
                    {
                        Entity.TotalTechnicalDefects = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalTechnicalDefects);
                }
            }
        }

        /// <summary>
        /// Non-nullable flags read false when there is no Entity.
        /// </summary>
        public bool CouldNotInspect
        {
            get => Entity?.CouldNotInspect ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CouldNotInspect, value))
                    {
                        Entity.CouldNotInspect = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CouldNotInspect);
                }
            }
        }

        /// <summary>
        /// Also sent to the details dialog, under the key IsComponentRating.
        /// </summary>
        public bool IsComponentMapped
        {
            get => Entity?.IsComponentMapped ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsComponentMapped, value))
                    {
                        Entity.IsComponentMapped = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsComponentMapped);
                }
            }
        }

        public int? TotalAttachmentCount
        {
            get => Entity?.TotalAttachmentCount;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAttachmentCount, value))
                    {
                        Entity.TotalAttachmentCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAttachmentCount);
                }
            }
        }

        public string Remarks
        {
            get => Entity?.Remarks;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        private void OnInitialised()
        {
            // Both values must be present for the flag to be written; otherwise it keeps its
            // default of false. For example, current 2.5 against standard 3.0 sets it true, while
            // 3.0 against 3.0 sets it false because the comparison is strict.
            if(this.GeneralCurrentReportValue.HasValue && this.GeneralStandardScaleValue.HasValue)
            {
                this.IsGeneralStandardScaleBelowAverage = 
                    (this.GeneralCurrentReportValue < this.GeneralStandardScaleValue) && 
                    (this.GeneralCurrentReportValue.HasValue && this.GeneralStandardScaleValue.HasValue);
            }

            // Only the first average takes part in these flags; the second average and the
            // operational value are not compared.
            if(this.GeneralFirstAverageValue.HasValue && this.GeneralCurrentReportValue.HasValue)
            {
                this.IsCRBelowAverage = (this.GeneralCurrentReportValue < this.GeneralFirstAverageValue) && 
                    (this.GeneralCurrentReportValue.HasValue && this.GeneralFirstAverageValue.HasValue);
                // The above flag is the plain negation of the below flag, so a current value equal
                // to the first average counts as above: current 3.0 with average 3.0 gives below
                // false and above true. When either value is missing, both flags stay false.
                this.IsCRAboveAverage = !this.IsCRBelowAverage;
            }
        }
        #endregion

        /// <summary>
        /// View-model-only values. These setters store and notify without an equality check and
        /// without marking the wrapper dirty.
        /// </summary>
        public string InspectionId
        {
            get { return _inspectionId; }
            set
            {
                _inspectionId = value;
                RaisePropertyChanged(() => InspectionId);
            }
        }

        public List<string> InspectionIds
        {
            get { return _inspectionIds; }
            set
            {
                _inspectionIds = value;
                RaisePropertyChanged(() => InspectionIds);
            }
        }

        /// <summary>
        /// Cleanup reads the backing field, so whatever collection is assigned here is the one that
        /// gets cleaned up.
        /// </summary>
        public SpecialisedObservableCollection<InspectionReportRatingDetailViewModel> DetailsList
        {
            get { return _detailsList; }
            set
            {
                _detailsList = value;
                RaisePropertyChanged(() => DetailsList);
            }
        }

        public bool IsCRBelowAverage
        {
            get { return _isCRBelowAverage; }
            set
            {
                _isCRBelowAverage = value;
                RaisePropertyChanged(() => IsCRBelowAverage);
            }
        }

        public bool IsCRAboveAverage
        {
            get { return _isCRAboveAverage; }
            set
            {
                _isCRAboveAverage = value;
                RaisePropertyChanged(() => IsCRAboveAverage);
            }
        }

        public bool IsGeneralStandardScaleBelowAverage
        {
            get { return _isGeneralStandardScaleBelowAverage; }
            set
            {
                _isGeneralStandardScaleBelowAverage = value;
                RaisePropertyChanged(() => IsGeneralStandardScaleBelowAverage);
            }
        }
    }
}
