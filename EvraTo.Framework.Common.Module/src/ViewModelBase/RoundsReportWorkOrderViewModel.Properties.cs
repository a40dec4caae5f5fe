/*
 * Wraps a rounds report work order entity for binding. The entity properties pass reads and writes
 * through to the wrapped entity and mark the wrapper dirty only on a real change, while the custom
 * properties hold view state such as attachments, safety precautions and the hazard activity list.
 * The constructors give the base class either a supplied entity (isNew false) or a freshly built
 * one (isNew true), then call OnInitialised, which needs Entity to be set and reads VesselId,
 * ReportEformRequired and ParentReportEformEtpId once. Changing IsActivated recounts hazards and
 * redraws each activity's risk panel. Changing SelectedWorkActivity expands the panel, creates the
 * shared DetailsView on first use and broadcasts a SelectionMessage.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared;

using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;

using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Common;

using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Helpers;
using CommonServiceLocator;

using EvraTo.Framework.Common.DataServices;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance.MapRA;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Rounds Report Work Order (RoundsReportWorkOrder) Wrapper
    /// </summary>
    public partial class RoundsReportWorkOrderViewModel : BaseEntityWrapper<RoundsReportWorkOrder>
    {

        #region Member Declarations

        #endregion Member Declarations

        #region Entity Initialisation

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string VesselId
        {
            // With no wrapped entity the getter returns null without dereferencing, so a binding
            // evaluated before an entity exists sees an empty value.
            get { return Entity != null ? Entity.VesselId : null; }
            // VesselId is copied into the attachment parameters only when OnInitialised first
            // builds the attachment collection, so a later change here leaves the attachments
            // filed under the earlier vessel.
            set
            {
                if (Entity != null)
                {
                    // Object.Equals accepts null on either side. Null over null counts as
                    // unchanged, while an empty string over null counts as a change and marks the
                    // wrapper dirty.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // The entity is written before the dirty mark, so anything the base class
                        // does when marking dirty already sees the new value.
                        AddConditionalIsDirty();
                    }
                    // PropertyChanged is raised even when the value is unchanged, but only the
                    // assignment that differs marks the wrapper dirty. With no entity the
                    // assignment is ignored and nothing is raised. The other entity properties
                    // below follow the same rule.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string DueDateIntervalTypeId
        {
            // The type id and the type text below are separate entity fields, and setting one does
            // not update the other.
            get { return Entity != null ? Entity.DueDateIntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalTypeId);
                }
            }
        }
        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public Int32 DueInterval
        {
            // With no entity the interval reads as 0, not null, because the property is not
            // nullable.
            get { return Entity != null ? Entity.DueInterval : 0; }
            set
            {
                if (Entity != null)
                {
                    // For this Int32 both sides are boxed and compared by value. Writing 7 over 7
                    // leaves the wrapper clean, while 7 over 8 marks it dirty.
                    if (!Object.Equals(Entity.DueInterval, value))
                    {
                        Entity.DueInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueInterval);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string DueDateIntervalType
        {
            get { return Entity != null ? Entity.DueDateIntervalType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DueDateIntervalType, value))
                    {
                        Entity.DueDateIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDateIntervalType);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string JobType
        {
            get { return Entity != null ? Entity.JobType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobType, value))
                    {
                        Entity.JobType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobType);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string GuidelineText
        {
            get { return Entity != null ? Entity.GuidelineText : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.GuidelineText, value))
                    {
                        Entity.GuidelineText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GuidelineText);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string JobDescription
        {
            get { return Entity != null ? Entity.JobDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public bool IsHSERequired
        {
            // The flags read false with no entity, so an unwrapped instance looks as if no HSE,
            // JSA or e-form step is required.
            get { return Entity != null ? Entity.IsHSERequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsHSERequired, value))
                    {
                        Entity.IsHSERequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHSERequired);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public bool IsJSARequired
        {
            get { return Entity != null ? Entity.IsJSARequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsJSARequired, value))
                    {
                        Entity.IsJSARequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsJSARequired);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public bool IsHseAndSafetyPrecautionsAcknowledged
        {
            // This flag is independent of HseAndSafetyPrecautionsAcknowledgeDate. Setting it does
            // not stamp a date, and OnInitialised defaults that date to now whether or not this
            // flag is true.
            get { return Entity != null ? Entity.IsHseAndSafetyPrecautionsAcknowledged : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsHseAndSafetyPrecautionsAcknowledged, value))
                    {
                        Entity.IsHseAndSafetyPrecautionsAcknowledged = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHseAndSafetyPrecautionsAcknowledged);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string ComponentId
        {
            get { return Entity != null ? Entity.ComponentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string WorkOrderHistoryId
        {
            get { return Entity != null ? Entity.WorkOrderHistoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string ParentWorkOrderHistoryId
        {
            get { return Entity != null ? Entity.ParentWorkOrderHistoryId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentWorkOrderHistoryId, value))
                    {
                        Entity.ParentWorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentWorkOrderHistoryId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public bool ReportEformRequired
        {
            // Together with ParentReportEformEtpId this feeds ReportEformMappedToJob, but only
            // when OnInitialised runs. Setting either one here afterwards leaves that flag as it
            // was.
            get { return Entity != null ? Entity.ReportEformRequired : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportEformRequired, value))
                    {
                        Entity.ReportEformRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportEformRequired);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string ParentReportEformEtpId
        {
            get { return Entity != null ? Entity.ParentReportEformEtpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentReportEformEtpId, value))
                    {
                        Entity.ParentReportEformEtpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentReportEformEtpId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string EfhId
        {
            get { return Entity != null ? Entity.EfhId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EfhId, value))
                    {
                        Entity.EfhId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EfhId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string EtpId
        {
            get { return Entity != null ? Entity.EtpId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EtpId, value))
                    {
                        Entity.EtpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EtpId);
                }
            }
        }

        /// <summary>
        /// Entity property (strongly typed)
        /// </summary>
        public string ReportEformName
        {
            get { return Entity != null ? Entity.ReportEformName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ReportEformName, value))
                    {
                        Entity.ReportEformName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReportEformName);
                }
            }
        }
        #endregion Entity Initialisation

        #region Constructor and Initialisation Methods
        /// <summary>
        /// Public Constructor - RoundsReportWorkOrder
        /// Called by ListViewModel NewEntity
        /// </summary>
        public RoundsReportWorkOrderViewModel(RoundsReportWorkOrder entity, INavigationContext context)
            : this(entity, context, true) { }

        /// <summary>
        /// Public Constructor - RoundsReportWorkOrder
        /// Called by ListViewModel CreateViewModel
        /// </summary>
        public RoundsReportWorkOrderViewModel(RoundsReportWorkOrder entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // The base constructor runs first and stores the entity, which OnInitialised needs, so
            // the entity passed here must not be null. With none, the acknowledge-date getter
            // reads null and the direct write to Entity.HseAndSafetyPrecautionsAcknowledgeDate
            // then throws.
            OnInitialised();
        }

        /// <summary>
        /// Public Constructor - RoundsReportWorkOrder
        /// Called by Edit/New ViewModel
        /// </summary>
        public RoundsReportWorkOrderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Public Constructor - RoundsReportWorkOrder
        /// Called by Edit/New ViewModel
        /// </summary>
        public RoundsReportWorkOrderViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new RoundsReportWorkOrder(), context, true, isStartMarkingDirty, true)
        {
            // Initialisation is the same as on the loaded-entity path, but the base is told isNew
            // true and given a freshly constructed entity, so OnInitialised clears and defaults
            // the dates on that new object.
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so no validation rule, attachments, acknowledge
        /// date default or e-form mapping flag are set up.
        /// </summary>
        public RoundsReportWorkOrderViewModel() : base() { }

        /// <summary>
        /// Reached only from the WorkDoneDate setter after a real change. SetDefaultWorkDoneDate
        /// writes the entity directly, so it never comes through here and never reaches
        /// OnWorkDoneChanged.
        /// </summary>
        private void OnWorkDoneDateChanged()
        {           
            RaiseOnWorkDoneDateChanged();
        }

        #endregion Constructor and Initialisation Methods

        #region Custom Properties
        /// <summary>
        /// InitialiseAttachments builds this collection only when it is null, and Cleanup cleans up
        /// whichever collection is held at that moment.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments { get { return _attachments; } set { Set(() => Attachments, ref _attachments, value); } }

        public SpecialisedObservableCollection<RoundsScheduleTaskViewModel> SelectedWorkOrdersToReport { get { return _selectedWorkOrdersToReport; } set { Set(() => SelectedWorkOrdersToReport, ref _selectedWorkOrdersToReport, value); } }

        public SpecialisedObservableCollection<ParameterGenericColumn> ColumnList { get { return _columnList; } set { Set(() => ColumnList, ref _columnList, value); } }

        public SpecialisedObservableCollection<SafetyPrecautionWrapper> SelectedSafetyPrecautions { get { return _selectedSafetyPrecautions; } set { Set(() => SelectedSafetyPrecautions, ref _selectedSafetyPrecautions, value); } }

        /// <summary>
        /// The flag and the text below are plain stored values. Selecting the other option neither
        /// clears the text nor requires it here.
        /// </summary>
        public bool IsOtherSafetyPrecautionSelected { get { return _isOtherSafetyPrecautionSelected; } set { Set(() => IsOtherSafetyPrecautionSelected, ref _isOtherSafetyPrecautionSelected, value); } }

        public string OtherSafetyPrecaution { get { return _otherSafetyPrecaution; } set { Set(() => OtherSafetyPrecaution, ref _otherSafetyPrecaution, value); } }

        /// <summary>
        /// SelectedWorkActivity overwrites this flag on each change to a non-null activity, so a
        /// value set from outside lasts only until the next selection.
        /// </summary>
        public bool IsShowDetails { get { return _isShowDetails; } set { Set(() => IsShowDetails, ref _isShowDetails, value); } }

        /// <summary>
        /// Every change of SelectedWorkActivity sets this to true, including a change to null, and
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool IsExpanded { get { return isExpanded; } set { Set(() => IsExpanded, ref isExpanded, value); } }

        /// <summary>
        /// Stays null until SelectedWorkActivity first changes, so bindings to DetailsView members
        /// must allow for a null view before then.
        /// </summary>
        public HazardSideDetailViewModel DetailsView { get { return _detailsView; } set { Set(() => DetailsView, ref _detailsView, value); } }

        public bool IsActivated
        {
            get { return _isActivated; }
            // The recount and visibility refresh run only when the value really changes. Setting
            // the same value again, or replacing WorkActivityList, refreshes nothing;
            // SetHazardCount is public so callers can recount themselves.
            set { if (Set(() => IsActivated, ref _isActivated, value))
                {
                    // Set has already stored the new value in _isActivated when it returns true,
                    // so SetHazardCount and SetHazardsVisibility both read the new activation
                    // state.
                    SetHazardCount();                    
                    SetHazardsVisibility();
                } }
        }
        /// <summary>
        /// Each item's ActiveHazards and DeActiveHazards lists are what SetHazardCount totals and
        /// SetHazardsVisibility checks against IsActivated.
        /// </summary>
        public SpecialisedObservableCollection<HazardDetailViewModel> WorkActivityList { get { return _workActivityList; } set { Set(() => WorkActivityList, ref _workActivityList, value); } }

        public HazardDetailViewModel SelectedWorkActivity
        {
            get { return _selectedWorkActivity; }
            set
            {                
                // Any change, including to null, expands the panel. A null selection leaves the
                // details view and IsShowDetails as they were.
                if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
                {
                    IsExpanded = true;
                    // The side detail view is created once, on first selection, and then reused.
                    if (DetailsView == null)
                    {
                        // The view is given this wrapper's NavigationContext, the same context
                        // whose ID travels with the selection messages below.
                        DetailsView = new HazardSideDetailViewModel(NavigationContext, false);
                    }
                    // For a null selection no message is sent, so listeners keep showing the last
                    // activity they were told about.
                    if (SelectedWorkActivity != null)
                    {
                        // Details are shown when the activity has no risk area. They are also
                        // shown when it has a risk area but neither hazard list is loaded (both
                        // null). Otherwise the panel is hidden.
                        if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) || ( !string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null))
                        {
                            // An activity with a risk area and an empty but non-null ActiveHazards
                            // list fails the test and falls through to the hidden branch. The
                            // panel opens only when the risk area is blank or whitespace, or when
                            // both lists are null.
                            IsShowDetails = true;
                            DetailsView.IsVisible = true;
                            // The message carries the navigation context id, so listeners can tell
                            // which view the selection belongs to. With no context the id is null.
                            Messenger.Default.Send<SelectionMessage<HazardDetailViewModel>>(new SelectionMessage<HazardDetailViewModel>(SelectedWorkActivity, NavigationContext?.ID, null));
                        }
                        else
                        {
                            IsShowDetails = false;
                            DetailsView.IsVisible = false;
                            // A null selection is broadcast so listeners clear what they showed
                            // for the previous activity.
                            Messenger.Default.Send<SelectionMessage<HazardDetailViewModel>>(new SelectionMessage<HazardDetailViewModel>(null, NavigationContext?.ID, null));
                        }
                    }                    
                }                
            }
        }
        /// <summary>
        /// SetHazardCount writes this through the property, starting from zero and adding once per
        /// activity, so each step raises a change notice. A value set from outside is replaced on
        /// the next recount.
        /// </summary>
        public int HazardCount { get { return _hazardCount; } set { Set(() => HazardCount, ref _hazardCount, value); } }

        public KPI RiskColor { get { return _riskColor; } set { Set(() => RiskColor, ref _riskColor, value); } }

        public string RiskDesription { get { return _riskDescription; } set { Set(() => RiskDesription, ref _riskDescription, value); } }

        /// <summary>
        /// Nullable, so an unknown total (null) is kept apart from a total of zero.
        /// </summary>
        public float? TotalManHours { get { return _totalManHours; } set { Set(() => TotalManHours, ref _totalManHours, value); } }

        /// <summary>
        /// Cleanup calls Clear on the very list assigned here before dropping it, so any other
        /// holder of the same list instance sees it emptied.
        /// </summary>
        public List<WorkOrderRank> WorkOrderRanks { get { return _workOrderRanks; } set { Set(() => WorkOrderRanks, ref _workOrderRanks, value); } }

        public string LatestReportEFormId { get { return _latestReportEFormId; } set { Set(() => LatestReportEFormId, ref _latestReportEFormId, value); } }

        /// <summary>
        /// Computed once in OnInitialised and exposed read-only. ReportEformRequired true with a
        /// non-blank ParentReportEformEtpId gives true. The same with a whitespace id gives false,
        /// and ReportEformRequired false gives false whatever the id.
        /// </summary>
        public bool ReportEformMappedToJob => _reportEformMappedToJob;

        public bool ReportEformHistoryAvailable => _reportEformHistoryAvailable;

        #endregion Custom Properties
        #region Commands
        #endregion Commands
        #region Method's
        #region Overrides
        #endregion Overrides

        #endregion Method's
    }
}
