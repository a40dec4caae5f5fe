/*
 * Drives the wizard step where a job safety analysis gets its hazards. Mapped risk assessments
 * become root rows in WorkActivityList, each holding its hazards in ActiveHazards and
 * DeActiveHazards. User-entered hazards sit under one root whose RiskArea is "Additional Job
 * Hazards". Rows are loaded from the job's entity or from a library job when the step is built,
 * then changed through dialogs whose results arrive as Messenger messages. After each change the
 * same refresh chain runs: per-root averages and maxima, setHazardCount, setHazardsVisibility,
 * GetMaxRiskDescription and command updates. GoNext hands rows to SharedData, and setSharedData
 * writes them back into SharedData.Entity records.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Models;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// Wizard step to map risk assessments and additional hazards
    /// </summary>
    public class MapRiskAssessmentWizardStepViewModel : WizardStepViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// Risk matrix rows fetched by GetMatrixValues. SelectedWorkActivityChanged looks up
        /// severity, likelihood and risk factor definitions here, and skips the lookup while the
        /// list is still null.
        /// </summary>
        private List<RiskTypeDetail> _matrixValues;
        private bool _isShowDetails;
        /// <summary>
        /// True shows active hazards and false shows deactivated ones. setHazardCount,
        /// setHazardsVisibility, the context menu label and HazardTypeChanged all branch on this
        /// flag.
        /// </summary>
        private bool _isActivated;
        private HazardDetailsViewModel _detailsView;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _workActivityList;
        private JSAHazardDetailViewModel _selectedWorkActivity;
        /// <summary>
        /// Root row grouping user-entered hazards. HazardAdded and GetJsaLibraryHazards build it
        /// here, while GetHazards builds its own local root instead.
        /// </summary>
        private JSAHazardDetailViewModel _additionalHazard;
        /// <summary>
        /// The last hazard built by HazardAdded, held here until it is attached to the additional
        /// hazards root.
        /// </summary>
        private JSAHazardDetailViewModel _childAdditionalHazard;
        private SpecialisedObservableCollection<JSAHazardDetailViewModel> _additionalHazardList;
        private int _hazardCount;
        /// <summary>
        /// Right-click menu for the current selection, emptied and rebuilt on each selection in
        /// SelectedWorkActivityChanged.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _masterContextMenu;
        private bool isExpanded;
        private KPI _riskColor;
        private string _riskDescription;
        private bool _isRiskAssessmentAcknowledgeEnabled;
        private RelayCommand _mapRiskAssessmentCommand;
        private RelayCommand _removeRiskAssessmentCommand;
        private RelayCommand _addFCMCommand;
        private RelayCommand _addHazardCommand;
        private RelayCommand _editHazardCommand;
        private RelayCommand _removeHazardCommand;
        private RelayCommand _hazardTypeCommand;
        private RelayCommand<string> _setSelectedRowCommand;
        private RelayCommand _hazardsIdentificationCommand;

        /// <summary>
        /// Matrix Values
        /// </summary>
        public List<RiskTypeDetail> matrixValues
        {
            get
            {
                return _matrixValues;
            }
            set
            {
                this.Set(() => matrixValues, ref _matrixValues, value);
            }
        }

        public bool IsShowDetails
        {
            get { return _isShowDetails; }
            set
            {
                Set(() => IsShowDetails, ref _isShowDetails, value);
            }
        }

        /// <summary>
        /// Switching the view mode recounts and re-filters rows. The refresh runs only when the
        /// value actually changes, because MVVM Light's Set returns false for an equal value.
        /// CanGoBack, CanGoNext and the load, add and edit handlers set it back to true.
        /// </summary>
        public bool IsActivated
        {
            get { return _isActivated; }
            set
            {
                if (Set(() => IsActivated, ref _isActivated, value))
                {
                    setHazardCount();
                    setHazardsVisibility();
                }
            }
        }

        public HazardDetailsViewModel DetailsView
        {
            get
            {
                return _detailsView;
            }
            set
            {
                Set(() => DetailsView, ref _detailsView, value);
            }
        }

        /// <summary>
        /// List of hazard wizard step list
        /// </summary>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> WorkActivityList
        {
            get
            {
                return _workActivityList;
            }
            set
            {
                Set(() => WorkActivityList, ref _workActivityList, value);
            }
        }

        /// <summary>
        /// Hazard Detail Selected from the list of hazard wizard step list
        /// </summary>
        public JSAHazardDetailViewModel SelectedWorkActivity
        {
            get
            {
                return _selectedWorkActivity;
            }
            set
            {
                // A new selection rebuilds the context menu, the details visibility and the
                // command states in SelectedWorkActivityChanged. Assigning the row that is already
                // selected does nothing.
                if (Set(() => SelectedWorkActivity, ref _selectedWorkActivity, value))
                {
                    SelectedWorkActivityChanged();
                }
            }
        }

        /// <summary>
        /// Additional Hazard
        /// </summary>
        public JSAHazardDetailViewModel AdditionalHazard
        {
            get
            {
                return _additionalHazard;
            }
            set
            {
                Set(() => AdditionalHazard, ref _additionalHazard, value);
            }
        }

        /// <summary>
        /// Child Additional Hazard for the Root Additional Hazard
        /// </summary>
        public JSAHazardDetailViewModel ChildAdditionalHazard
        {
            get { return _childAdditionalHazard; }
            set
            {
                Set(() => ChildAdditionalHazard, ref _childAdditionalHazard, value);
            }
        }

        /// <summary>
        /// List of Additional Hazards
        /// </summary>
        public SpecialisedObservableCollection<JSAHazardDetailViewModel> AdditionalHazardList
        {
            get
            {
                return _additionalHazardList;
            }
            set
            {
                Set(() => AdditionalHazardList, ref _additionalHazardList, value);
            }
        }

        /// <summary>
        /// Number of hazards shown in the current mode, kept by setHazardCount. GoNext computes its
        /// own active-only total for SharedData instead of reading this value.
        /// </summary>
        public int HazardCount
        {
            get { return _hazardCount; }
            set { Set(() => HazardCount, ref _hazardCount, value); }
        }

        /// <summary>
        /// Master context menu for Unmap menu item.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get
            {
                return _masterContextMenu;
            }
            set
            {
                Set(() => MasterContextMenu, ref _masterContextMenu, value);
            }
        }

        public bool IsExpanded
        {
            get { return isExpanded; }
            set { Set(() => IsExpanded, ref isExpanded, value); }
        }

        /// <summary>
        /// Colour of the highest active risk factor across all rows, set by GetMaxRiskDescription
        /// together with RiskDesription.
        /// </summary>
        public KPI RiskColor
        {
            get
            {
                return _riskColor;
            }
            set
            {
                Set(() => RiskColor, ref _riskColor, value);
            }
        }

        /// <summary>
        /// Full description of the highest active risk factor, or empty when GetMaxRiskDescription
        /// finds no active hazard.
        /// </summary>
        public string RiskDesription
        {
            get
            {
                return _riskDescription;
            }
            set
            {
                Set(() => RiskDesription, ref _riskDescription, value);
            }
        }

        /// <summary>
        /// Set to true when rows are loaded, mapped or added. Set to false, together with
        /// SharedData.IsControlMeasuresAcknowledged, when the last row is removed.
        /// </summary>
        public bool IsRiskAssessmentAcknowledgeEnabled
        {
            get { return _isRiskAssessmentAcknowledgeEnabled; }
            set
            {
                Set(() => IsRiskAssessmentAcknowledgeEnabled, ref _isRiskAssessmentAcknowledgeEnabled, value);
            }
        }
        /// <summary>
        /// Map Risk Assessment Command to map selected risk assessment
        /// </summary>
        public RelayCommand MapRiskAssessmentCommand
        {
            get
            {
                // Each command is created on first read and then cached in its field. The commands
                // built with a CanExecute predicate are re-evaluated by RaiseCommandChange on
                // every selection.
                return _mapRiskAssessmentCommand
                    ?? (_mapRiskAssessmentCommand = new RelayCommand(MapRiskAssessment));
            }
        }

        /// <summary>
        /// Removes the selected risk assessment
        /// </summary>
        public RelayCommand RemoveRiskAssessmentCommand
        {
            get
            {
                return _removeRiskAssessmentCommand
                    ?? (_removeRiskAssessmentCommand = new RelayCommand(RemoveRiskAssessment, CanRemoveRiskAssessment));
            }
        }

        /// <summary>
        /// Opens a window with Additional control measures
        /// </summary>
        public RelayCommand AddFCMCommand
        {
            get
            {
                return _addFCMCommand
                    ?? (_addFCMCommand = new RelayCommand(AddFCM, CanAddFCM));
            }
        }

        /// <summary>
        /// Open a new window to create a new hazard
        /// </summary>
        public RelayCommand AddHazardCommand
        {
            get
            {
                return _addHazardCommand
                    ?? (_addHazardCommand = new RelayCommand(AddHazard));
            }
        }

        /// <summary>
        /// Open a new window to Edit a hazard
        /// </summary>
        public RelayCommand EditHazardCommand
        {
            get
            {
                return _editHazardCommand
                    ?? (_editHazardCommand = new RelayCommand(EditHazard, CanEditHazard));
            }
        }

        /// <summary>
        /// Remove the selected additional hazard.
        /// </summary>
        public RelayCommand RemoveHazardCommand
        {
            get
            {
                return _removeHazardCommand
                    ?? (_removeHazardCommand = new RelayCommand(RemoveHazard, CanRemovehazard));
            }
        }

        /// <summary>
        /// Deactivates or reactivates the selected hazard of a mapped risk assessment. Which of the
        /// two happens depends on the current IsActivated mode.
        /// </summary>
        public RelayCommand HazardTypeCommand
        {
            get
            {
                return _hazardTypeCommand
                    ?? (_hazardTypeCommand = new RelayCommand(HazardTypeChanged, CanHazardTypeChanged));
            }
        }
        /// <summary>
        /// Command called when clicking on the left of the data grid (hide hazard)
        /// </summary>
        public RelayCommand<string> SetSelectedRowCommand
        {
            get
            {
                // The string parameter is compared with RiskArea in ShowDetails, so it has to be
                // the RiskArea text of a root row.
                return _setSelectedRowCommand
                    ?? (_setSelectedRowCommand = new RelayCommand<string>(ShowDetails));
            }
        }

        /// <summary>
        /// Command for Hazards Identification
        /// </summary>
        public RelayCommand HazardsIdentificationCommand
        {
            get
            {
                return _hazardsIdentificationCommand
                    ?? (_hazardsIdentificationCommand = new RelayCommand(HazardsIdentification));
            }
        }

        /// <summary>
        /// Constructor Registers the command to be raised on wizard
        /// </summary>
        /// <param name="raiseCommandChanges"></param>
        public MapRiskAssessmentWizardStepViewModel(INavigationContext context, Action raiseCommandChanges, JSAJobDetailViewModel sharedData)
           : base(context, "Risk Assessment", raiseCommandChanges, sharedData, 3)
        {

            // Each registration carries a token, so only messages sent with that same token reach
            // these handlers. Cleanup unregisters the same four handler and token pairs.
            Messenger.Default.Register<JSARiskAssessmentDetailViewModel>(this, "RiskAssessmentMapped", RiskAssessmentMapped);
            Messenger.Default.Register<HazardsDetailViewModel>(this, "HazardAdded", HazardAdded);
            Messenger.Default.Register<HazardsDetailViewModel>(this, "HazardEdited", HazardEdited);
            Messenger.Default.Register<HazardsDetail>(this, "AddFCM", FCMAdded);

            WorkActivityList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(NavigationContext);
            // DetailsView starts with isFromRiskAssessment set to false.
            // SelectedWorkActivityChanged creates one with true only when this property is null.
            DetailsView = new HazardDetailsViewModel(NavigationContext, isFromRiskAssessment: false);
            HazardCount = 0;
            // This changes IsActivated from its default of false, so its setter already runs
            // setHazardCount and setHazardsVisibility on the empty list.
            IsActivated = true;

            // The matrix request is started here but not awaited, so the constructor returns
            // before matrixValues is filled. The null check on the matrix in
            // SelectedWorkActivityChanged covers that window.
            var loadedTask = Task.WhenAll(new Task[] { GetMatrixValues() });

            // An existing job, one with a non-blank JobId, is read synchronously from
            // SharedData.Entity. Otherwise rows come from the library job in JsaLibraryJobDetails
            // and are loaded asynchronously.
            if (SharedData != null && !string.IsNullOrWhiteSpace(SharedData.JobId))
            {
                GetHazards();
            }
            else if (SharedData.JsaLibraryJobDetails != null)
            {
                SetSharedDataFromLibrary();
            }

        }

        /// <summary>
        /// Default constructor for the design mode
        /// </summary>
        public MapRiskAssessmentWizardStepViewModel()
        {
            // Parameterless path for designers. It sets up no context, shared data, lists or
            // message registrations.
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Going back resets the view to active hazards. The IsActivated setter recounts only if
        /// the mode was actually changed.
        /// </summary>
        public override bool CanGoBack()
        {
            IsActivated = true;
            return true;
        }

        /// <summary>
        /// Moving on needs at least one row, either a mapped risk assessment or the additional
        /// hazards root. The mode is reset to active first, as a side effect of the check.
        /// </summary>
        public override bool CanGoNext()
        {
            IsActivated = true;
            return WorkActivityList != null && WorkActivityList.Any();
        }

        public override void GoNext()
        {
            // SharedData gets a new collection that holds the same row objects. Only rows with at
            // least one active hazard are kept, so a root whose hazards are all deactivated is not
            // passed on.
            SharedData.WorkActivityList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(NavigationContext);
            foreach (var item in WorkActivityList)
            {
                if (item.ActiveHazards != null && item.ActiveHazards.Any())
                {
                    SharedData.WorkActivityList.Add(item);
                }

            }

            // The total counts active hazards of every row, whatever the current mode. For
            // example, roots with 3 and 2 active hazards plus one root with none give 5.
            SharedData.HazardCount = 0;
            foreach (JSAHazardDetailViewModel item in WorkActivityList)
            {
                SharedData.HazardCount = SharedData.HazardCount + (item.ActiveHazards != null ? item.ActiveHazards.Count() : 0);

            }
            
            base.GoNext();
        }

        /// <summary>
        /// Clears the dirty flags of every view model this step holds, including the menu items,
        /// before the base step clears its own.
        /// </summary>
        public override void ClearStepIsDirty()
        {
            if (DetailsView != null)
            {
                DetailsView.ClearIsDirty();
            }

            if (WorkActivityList != null) WorkActivityList.ToList().ForEach(x => x.ClearIsDirty());

            if (SelectedWorkActivity != null) SelectedWorkActivity.ClearIsDirty();

            if (AdditionalHazard != null) AdditionalHazard.ClearIsDirty();

            if (ChildAdditionalHazard != null) ChildAdditionalHazard.ClearIsDirty();

            if (AdditionalHazardList != null) AdditionalHazardList.ToList().ForEach(x => x.ClearIsDirty());

            if (MasterContextMenu != null) MasterContextMenu.ToList().ForEach(x => x.ClearIsDirty());

            base.ClearStepIsDirty();
        }

        private void SelectedWorkActivityChanged()
        {
            // Re-evaluates CanExecute on the five commands that have predicates, since each
            // predicate reads SelectedWorkActivity.
            RaiseCommandChange();

            IsExpanded = true;


            // DetailsView is rebuilt when it is null, this time with isFromRiskAssessment set to
            // true.
            if (DetailsView == null)
            {
                DetailsView = new HazardDetailsViewModel(NavigationContext, isFromRiskAssessment: true);
            }

            if (SelectedWorkActivity != null)
            {
              
                // A row counts as a single hazard when RiskArea is blank, or when it has a
                // RiskArea but neither hazard collection. Roots from SetWorkActivity and the
                // additional hazards roots set RiskArea and ActiveHazards, so they take the else
                // branch, which hides the details and broadcasts a null selection.
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) ||
                    (!string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null)
                    )
                {
                    IsShowDetails = true;
                    DetailsView.IsVisible = true;
                    if (_matrixValues != null)
                    {
                        // Severity and likelihood definitions are looked up by ID, but the risk
                        // factor definition is looked up by its description text. A value with no
                        // matching matrix row becomes null.
                        SelectedWorkActivity.SeverityDefinition = _matrixValues.Where(x => x.RAT_ID == SelectedWorkActivity.SeverityId).Select(x => x.RAT_Definition).FirstOrDefault();
                        SelectedWorkActivity.LikelihoodDefinition = _matrixValues.Where(x => x.RAT_ID == SelectedWorkActivity.LikelihoodId).Select(x => x.RAT_Definition).FirstOrDefault();
                        SelectedWorkActivity.RiskFactorDefinition = _matrixValues.Where(x => x.RAT_Description == SelectedWorkActivity.RiskFactorDescription).Select(x => x.RAT_Definition).FirstOrDefault();
                    }
                    // Broadcasts the selected hazard with the navigation context ID, or with a
                    // null ID when there is no context. The root branch below broadcasts a null
                    // hazard instead.
                    Messenger.Default.Send(new SelectionMessage<JSAHazardDetailViewModel>(SelectedWorkActivity, NavigationContext != null ? NavigationContext.ID : null));

                }
                else
                {
                    
                    IsShowDetails = false;
                    DetailsView.IsVisible = false;
                    Messenger.Default.Send(new SelectionMessage<JSAHazardDetailViewModel>(null, NavigationContext != null ? NavigationContext.ID : null));
                }


                if (MasterContextMenu == null)
                {
                    MasterContextMenu = new SpecialisedObservableCollection<MenuItem>();
                }
                // The menu is emptied on every selection, and at most one of the three branches
                // below adds items. The additional hazards root matches none of the branches and
                // so gets an empty menu.
                MasterContextMenu.Clear();

                // Root of a mapped risk assessment: ParentId is blank and RiskArea is not the
                // additional hazards label. The only item offered is unmapping.
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && (!SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards")))
                {

                    MasterContextMenu.Add(new MenuItem()
                    {
                        Label = " Unmap RA",
                        Command = RemoveRiskAssessmentCommand,
                        Icon = new ResourceIcon("RemoveGeometry")
                    });
                }

                else if (!string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId) && (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea)) && !SelectedWorkActivity.ParentId.Equals("Additional Job Hazards"))
                {


                    // Hazard of a mapped risk assessment. SetWorkActivity gives such hazards a
                    // ParentId taken from the hazard description, so ParentId is set but is not
                    // the additional hazards label.
                    MasterContextMenu.Add(new MenuItem()
                    {
                        Label = "Add Further Control Measures",
                        Command = AddFCMCommand,
                        Icon = new ResourceIcon("PlusGeometry")
                    });

                    // The label and icon follow the current mode, which matches the status that
                    // HazardTypeChanged will toggle.
                    MasterContextMenu.Add(new MenuItem()
                    {
                        Label = IsActivated ? "De-Activate" : "Re-Activate",
                        Command = HazardTypeCommand,
                        Icon = IsActivated ? new ResourceIcon("DeactivateRiskAssessmentGeometry") : new ResourceIcon("ActivateRiskAssessmentGeometry"),

                    });

                    if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                    {
                        // Menu entries supplied by DetailsView are appended after this step's own
                        // items.
                        MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                    }

                }
                else if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ParentId.Equals("Additional Job Hazards") &&
                    SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null)
                {

                    // User-entered hazard under the additional hazards root, with no child
                    // collections. It can be edited or deleted but has no activation toggle.
                    MasterContextMenu.Add(new MenuItem()
                    {
                        Label = " Edit Additional Hazard",
                        Command = EditHazardCommand,
                        Icon = new ResourceIcon("EditGeometry")
                    });
                    MasterContextMenu.Add(new MenuItem()
                    {
                        Label = " Delete Additional Hazard",
                        Command = RemoveHazardCommand,
                        Icon = new ResourceIcon("RemoveGeometry")
                    });

                    if (DetailsView != null && DetailsView.ShowDetailsMenu != null)
                    {
                        MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
                    }
                }
            }
        }

        /// <summary>
        /// To get the matrix values
        /// </summary>
        /// <returns></returns>
        public async Task GetMatrixValues()
        {
            // Replaces the base's current cancellation token before the request.
            // GetJsaLibraryHazards uses the same release-and-create pair.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Cleared first, so a selection during the request sees null and skips the definitions
            // instead of using old rows.
            matrixValues = null;
            AddIsBusy();
            try
            {
                // A cancelled request leaves matrixValues null and is swallowed below. Any other
                // exception leaves the task faulted after RemoveIsBusy has run.
                matrixValues = await VMService.DataService.VesselServiceCoreAPI.GetRiskTypeDetail(token);

            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// True only for a hazard row of a mapped risk assessment: ParentId is set and is not the
        /// additional hazards label, and the row has no child collections. Roots with a blank
        /// ParentId and user-entered hazards return false.
        /// </summary>
        private bool CanHazardTypeChanged()
        {
            if (SelectedWorkActivity != null && (string.IsNullOrWhiteSpace(SelectedWorkActivity.ParentId)))
            {
                return false;
                
            }
            else if (SelectedWorkActivity != null && (!SelectedWorkActivity.ParentId.Equals("Additional Job Hazards")))
            {
                if ((SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null))
                {
                    return true;
                }
            }
            return false;
        }

        private void HazardTypeChanged()
        {
            if (SelectedWorkActivity != null)
            {
                // In active mode the hazard is deactivated, and in deactivated mode it is
                // reactivated. Both paths ask for confirmation and then call ChangeHazardStatus.
                if (IsActivated)
                {
                    // Deactivation is allowed when an additional hazards root exists, when some
                    // live mapped assessment has more than one active hazard, or when the selected
                    // hazard's own assessment does. With a single mapped assessment holding one
                    // active hazard and no additional hazards, the warning is shown and nothing
                    // changes.
                    if (WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards") || (WorkActivityList.Where(x => !x.IsDeleted && x.RiskArea != "Additional Job Hazards" && x.ActiveHazards.Count() > 1).Count() > 0) || WorkActivityList.FirstOrDefault(x => x.RagId == SelectedWorkActivity.RagId && x.IsDeleted == false).ActiveHazards.Count > 1)
                    {
                        VMService.DialogService.Confirm("Are you sure to de-activate the selected hazard ?", obj =>
                        {
                            if (obj.HasValue && obj.Value)
                            {
                                ChangeHazardStatus();                   
                            }
                        });
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "There should be at least one additional hazard or mapped RA with at least one active hazard");
                    }
                }
                else
                {
                    if (!IsActivated)
                    {
                        VMService.DialogService.Confirm("Are you sure to re-activate the selected hazard ?", obj =>
                        {
                            if (obj.HasValue && obj.Value)
                            {
                                ChangeHazardStatus();
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Flips HazardActive on the selected hazard inside its owning root, found by RagId and
        /// then RghId. It then rebuilds that root's active and deactivated collections.
        /// </summary>
        private void ChangeHazardStatus()
        {
            foreach (var activity in WorkActivityList)
            {
                if (activity.RagId == SelectedWorkActivity.RagId)
                {
                    foreach (var hazard in activity.Hazards)
                    {
                        if (hazard.RghId == SelectedWorkActivity.RghId)
                        {
                            // The new status is the opposite of the current mode: in active mode
                            // the hazard becomes inactive, and in deactivated mode it becomes
                            // active again.
                            hazard.HazardActive = !IsActivated;
                            if (IsActivated)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Hazard deactivated successfully");
                            }
                            else if (!IsActivated)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Hazard activated successfully");
                            }
                            // Stops scanning this root's hazards only. The outer loop still visits
                            // other roots with the same RagId.
                            break;
                        }
                    }

                    if (activity.Hazards != null && activity.Hazards.Any())
                    {
                        // Both collections are replaced and then refilled from Hazards, in the
                        // order of Hazards.
                        activity.ActiveHazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();

                        activity.DeActiveHazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
                        // Each collection is numbered from 1 on its own. For example, hazards A
                        // active, B inactive and C active give A=1 and C=2 in ActiveHazards, and
                        // B=1 in DeActiveHazards.
                        int activeHazCounter = 0;
                        int deActiveHazCounter = 0;
                        foreach (var hazard in activity.Hazards)
                        {
                            if (hazard.HazardActive)
                            {

                                activeHazCounter++;
                                hazard.HazardNumber = activeHazCounter;
                                activity.ActiveHazards.Add(hazard);


                            }
                            else if (!hazard.HazardActive)
                            {
                                deActiveHazCounter++;
                                hazard.HazardNumber = deActiveHazCounter;
                                activity.DeActiveHazards.Add(hazard);

                            }
                        }
                    }
                }
            }

            // RefreshWorkActivity recomputes the changed root's average and maximum. The counts,
            // the visibility and the overall maximum then follow the new collections.
            RefreshWorkActivity();
            setHazardsVisibility();
            setHazardCount();
            GetMaxRiskDescription(WorkActivityList);
        }

        /// <summary>
        /// Shows a row only when it has hazards for the current mode. With IsActivated true a root
        /// needs active hazards; with it false it needs deactivated ones. Rows with neither
        /// collection are hidden.
        /// </summary>
        private void setHazardsVisibility()
        {
            if (WorkActivityList != null && WorkActivityList.Any())
            {
                foreach (var activity in WorkActivityList)
                {
                    if (activity.ActiveHazards != null && activity.ActiveHazards.Any() && IsActivated)
                    {
                        activity.IsRiskVisible = true;
                    }
                    else if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any() && !IsActivated)
                    {
                        activity.IsRiskVisible = true;
                    }
                    else
                    {
                        activity.IsRiskVisible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Takes in further control measure results sent with the "AddFCM" token and applies them
        /// to SelectedWorkActivity. A null payload does nothing.
        /// </summary>
        private void FCMAdded(HazardsDetail fcmAddedHazard)
        {
            if (fcmAddedHazard != null)
            {
                if (SelectedWorkActivity != null && SelectedWorkActivity.Entity.FurtherControlMeasure == null && (!(SelectedWorkActivity.Entity.FurtherControlMeasure != null && SelectedWorkActivity.Entity.FurtherControlMeasure.Any())))
                    SelectedWorkActivity.Entity.FurtherControlMeasure = new List<JSAFurtherControlMeasure>();

                // Before the list is rebuilt, each incoming measure whose
                // AdditionalControlRARNumber matches an existing measure takes over that measure's
                // JfmId, so measures already stored keep their ID. The old list is then cleared.
                if (SelectedWorkActivity != null && SelectedWorkActivity.Entity.FurtherControlMeasure != null && SelectedWorkActivity.Entity.FurtherControlMeasure.Any())
                {
                    foreach (JSAFurtherControlMeasure fcm in SelectedWorkActivity.Entity.FurtherControlMeasure)
                    {
                        foreach (AdditionalControlMeasure item in fcmAddedHazard.AdditionalControlMeasureDetails)
                        {
                            if (fcm != null && item != null && fcm.AdditionalControlRARNumber.Equals(item.AdditionalControlRARNumber))
                            {
                                item.AdditionalControlMeasureId = fcm.JfmId;
                            }
                        }
                    }
                    SelectedWorkActivity.Entity.FurtherControlMeasure.Clear();
                }

                // This is to handle the risk count returned from db

                if (SelectedWorkActivity != null)
                {
                    // The payload's current and initial likelihood, severity, risk factor and
                    // counts replace the hazard's values. RiskColor comes from the first digit of
                    // HazardRiskFactor; for example, a factor starting with 5 gives HighRisk.
                    SelectedWorkActivity.LikelihoodDescription = fcmAddedHazard.HazardLikelihoodDescription;
                    SelectedWorkActivity.InitialLikelihoodId = fcmAddedHazard.HazardInitialLikelihoodId;
                    SelectedWorkActivity.SeverityDescription = fcmAddedHazard.HazardseverityDescription;
                    SelectedWorkActivity.InitialSeverityId = fcmAddedHazard.HazardInitialSeverityId;
                    SelectedWorkActivity.LikelihoodId = fcmAddedHazard.HazardLikelihoodId;
                    SelectedWorkActivity.SeverityId = fcmAddedHazard.HazardSeverityId;
                    SelectedWorkActivity.RiskFactorDescription = fcmAddedHazard.HazardRiskFactor;
                    SelectedWorkActivity.InitialRiskFactorDescription = fcmAddedHazard.InitialHazardRiskFactor;
                    SelectedWorkActivity.InitialRiskCount = fcmAddedHazard.InitialRiskCount;
                    SelectedWorkActivity.RiskCount = fcmAddedHazard.RiskCount;
                    SelectedWorkActivity.RiskColor = GetRiskColor(Convert.ToInt32(fcmAddedHazard.HazardRiskFactor.Substring(0, 1)));

                    if (fcmAddedHazard != null && fcmAddedHazard != null && fcmAddedHazard.AdditionalControlMeasureDetails != null)
                    {
                        if (fcmAddedHazard.AdditionalControlMeasureDetails != null && fcmAddedHazard.AdditionalControlMeasureDetails.Any())
                        {
                            foreach (AdditionalControlMeasure item in fcmAddedHazard.AdditionalControlMeasureDetails)
                            {
                                // Every incoming measure becomes a new JSAFurtherControlMeasure
                                // linked to the hazard through its JahId. JfmId is the one carried
                                // over above, or whatever the payload held for new measures.
                                JSAFurtherControlMeasure fcm = new JSAFurtherControlMeasure()
                                {
                                    ActionDate = item.ActionDate,
                                    AdditionalControlRARNumber = item.AdditionalControlRARNumber,
                                    FurtherRisk = item.FurtherRisk,
                                    JfmId = item.AdditionalControlMeasureId,
                                    JahId = SelectedWorkActivity.JahId,
                                    ReviewDate = item.ReviewDate,
                                    UpdatedBy = item.UpdatedBy,
                                    UpdatedSite = item.UpdatedSite,

                                };
                                SelectedWorkActivity.Entity.FurtherControlMeasure.Add(fcm);
                            }
                        }
                    }
                    // The owning root's average and maximum and the page-wide maximum are
                    // recalculated. The selection message is then sent again, so the hazard is
                    // broadcast with its new values.
                    RefreshWorkActivity();
                    GetMaxRiskDescription(WorkActivityList);
                    RaiseCommandChanges();
                    Messenger.Default.Send(new SelectionMessage<JSAHazardDetailViewModel>(SelectedWorkActivity, NavigationContext != null ? NavigationContext.ID : null));
                }

            }
        }

        /// <summary>
        /// Refreshes the selected work activity
        /// </summary>
        private void RefreshWorkActivity()
        {
            // Recomputes AvgCount, ParentriskFactorDescription and ParentRiskColor for every root
            // that shares the selected row's RagId, using only active hazards. Each
            // RiskFactorDescription must start with a digit, because Convert.ToInt32 parses its
            // first character.
            foreach (var activity in WorkActivityList)
            {
                if (activity.RagId == SelectedWorkActivity.RagId)
                {
                    int maxRiskCount = 0;
                    string maxRiskDesc = "";
                    double sum = 0;
                    foreach (JSAHazardDetailViewModel hazard in activity.ActiveHazards)
                    {
                        // Risk factors starting 2, 5 and 3 give a sum of 10 and a maximum of 5.
                        // The comparison is strict, so the first hazard that reaches the maximum
                        // supplies the description.
                        sum += Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                        if (maxRiskCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                        {

                            maxRiskCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            maxRiskDesc = hazard.RiskFactorDescription;
                            // ParentRiskColor changes only when a hazard raises the maximum. A
                            // root left with no active hazards therefore keeps its previous
                            // colour, while its description becomes empty and AvgCount becomes
                            // "0".
                            activity.ParentRiskColor = GetRiskColor(maxRiskCount);
                        }
                    }
                    // 10/3 prints as 3.3333333333333335, which is longer than four characters, so
                    // it is cut to its first three: 3.3. A value of 2.25 has four characters and
                    // stays as it is, while 2.125 becomes 2.1. The text uses the current culture's
                    // decimal separator.
                    activity.AvgCount = (activity.ActiveHazards.Count > 0 ? sum / activity.ActiveHazards.Count : 0).ToString();
                    if (activity.AvgCount.Length > 4)
                    {
                        activity.AvgCount = activity.AvgCount.Substring(0, 3);
                    }
                    activity.ParentriskFactorDescription = maxRiskDesc;

                }
            }
        }

        /// <summary>
        /// AddFurtherControlMeasures Command action - To add further controls measure
        /// </summary>
        private void AddFCM()
        {
            // Opens the further control measures dialog for the selected hazard's entity and its
            // RagId on the job's vessel. This class takes the resulting changes in through
            // FCMAdded.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddFCMDialog(NavigationContext, SharedData.VesselId, SelectedWorkActivity.RagId, SelectedWorkActivity.Entity, 2, "CreateJobView");
        }

        /// <summary>
        /// Check if the currently selected item is a hazard of a mapped risk assessment
        /// </summary>
        /// <returns></returns>
        private bool CanAddFCM()
        {
            // Allowed only on a hazard row: RiskArea is blank and there are no child collections.
            // Both mapped and user-entered hazards pass this check, although the menu offers the
            // item only for mapped hazards.
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.DeActiveHazards==null && SelectedWorkActivity.ActiveHazards==null)                                       
                {
                    return true;                
                }
            } 
            return false;
        }
        /// <summary>
        /// Get risk assessment from shared data
        /// </summary>
        private void GetHazards()
        {
            // Builds the rows for an existing job from SharedData.Entity, replacing the list
            // created in the constructor.
            WorkActivityList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(NavigationContext);
            if (SharedData.Entity.RiskAssessments != null && SharedData.Entity.RiskAssessments.Any())
            {
                IsRiskAssessmentAcknowledgeEnabled = true;
                // Records marked deleted are skipped. Each live assessment is wrapped in
                // JSARiskAssessmentDetailViewModel, and its WorkActivity becomes the row.
                foreach (var risk in SharedData.Entity.RiskAssessments.Where(x => !x.IsDeleted))
                {
                    JSARiskAssessmentDetailViewModel wizardStep = new JSARiskAssessmentDetailViewModel(risk, NavigationContext, false);
                    WorkActivityList.Add(wizardStep.WorkActivity);
                    IsExpanded = false;
                }
            }

            if (SharedData.Entity.AdditionalHazardList != null && SharedData.Entity.AdditionalHazardList.Any())
            {
                IsRiskAssessmentAcknowledgeEnabled = true;
                // User-entered hazards are grouped under a local root row created without a
                // context. One collection is assigned to both ActiveHazards and Hazards, and each
                // child carries the additional hazards label as ParentId.
                JSAHazardDetailViewModel ar = new JSAHazardDetailViewModel();
                var hazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
                foreach (var item in SharedData.Entity.AdditionalHazardList.Where(x => !x.IsDeleted))
                {
                    hazards.Add(new JSAHazardDetailViewModel(item, NavigationContext, false) { ParentId = "Additional Job Hazards" });
                }
                ar.ActiveHazards = hazards;
                ar.Hazards = hazards;


                int maxRiskCount = 0;
                string maxRiskDesc = "";
                double sum = 0;
                int HazardNum = 0;
                // Hazards are numbered 1 to n in list order, while the sum and maximum of their
                // first risk digits are gathered the same way as in RefreshWorkActivity.
                foreach (JSAHazardDetailViewModel hazard in hazards)
                {
                    HazardNum++;
                    hazard.HazardNumber = HazardNum;

                    sum += Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                    if (maxRiskCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                    {

                        maxRiskCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                        maxRiskDesc = hazard.RiskFactorDescription;
                        ar.ParentRiskColor = GetRiskColor(maxRiskCount);
                        ar.ParentriskFactorDescription = maxRiskDesc;
                    }
                }
                // The average divides the digit sum by ItemsCount of the collection. The cut below
                // keeps values of up to four characters, and longer values are cut to three, as in
                // RefreshWorkActivity.
                ar.AvgCount = (sum / hazards.ItemsCount).ToString();
                if (ar.AvgCount.Length > 4)
                {
                    ar.AvgCount = ar.AvgCount.Substring(0, 3);
                }
                ar.RiskArea = "Additional Job Hazards";


                WorkActivityList.Add(ar);
            }


            IsExpanded = false;
            // IsActivated is already true from the constructor, so its setter does not refresh
            // here. The explicit calls below do the refresh.
            IsActivated = true;
            // The first row becomes the selection, which runs SelectedWorkActivityChanged. An
            // empty list selects null.
            SelectedWorkActivity = WorkActivityList.FirstOrDefault();
            setHazardCount();
            setHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Opens the hazards identification view in this context. No data is passed and no result
        /// handler for it is registered in this class.
        /// </summary>
        private void HazardsIdentification()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationHazardsIdentification(NavigationContext);
        }

        /// <summary>
        /// To show the details of the selected work activity by iterating the ID
        /// </summary>
        /// <param name="workActivityID"></param>
        private void ShowDetails(string workActivityID)
        {
            // Blank IDs are ignored. Otherwise the first row whose RiskArea equals the text is
            // selected; when no row matches, the selection is cleared.
            if (!string.IsNullOrWhiteSpace(workActivityID))
            {
                SelectedWorkActivity = WorkActivityList.FirstOrDefault(x => x.RiskArea == workActivityID);
            }
        }

        /// <summary>
        /// Command check action with nullable value.
        /// Only enable remove hazards when the selected item is an additional hazard.
        /// </summary>
        /// <returns>return true if we can remove the hazards</returns>
        private bool CanRemovehazard()
        {
            // Only a user-entered hazard row qualifies: RiskArea is blank, there are no child
            // collections, and ParentId is the additional hazards label.
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards")
                {
                    return true;
                }
            }
            return false;
        }

        private void RemoveHazard()
        {
            //The action to be performed if the OK button is clicked
            VMService.DialogService.Confirm("Are you sure to remove the selected additional hazard ?", obj =>
            {
                //if the OK button was clicked, then delete the hazard model
                if (obj.HasValue && obj.Value)
                {
                    //remove the hazard from the additional hazards root
                    WorkActivityList.FirstOrDefault(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").ActiveHazards.Remove(SelectedWorkActivity);
                    // The root then becomes the selection. If it has no hazards left it is removed
                    // from the list; otherwise setAdditionalHazardData renumbers it and recomputes
                    // its figures from Hazards, which the roots built in this class were given as
                    // the same collection as ActiveHazards.
                    SelectedWorkActivity = WorkActivityList.Where(x => x.ParentId == null && x.RiskArea == "Additional Job Hazards").FirstOrDefault();
                    if (!SelectedWorkActivity.ActiveHazards.Any())
                    {
                        WorkActivityList.Remove(SelectedWorkActivity);
                    }
                    else
                    {
                        setAdditionalHazardData();
                    }
                    // With no rows left, the control measures acknowledgement is withdrawn and
                    // disabled. Mapping or adding a row later enables it again.
                    if (WorkActivityList == null || (WorkActivityList != null && !WorkActivityList.Any()))
                    {
                        IsRiskAssessmentAcknowledgeEnabled = false;
                        if (SharedData != null)
                        {
                            SharedData.IsControlMeasuresAcknowledged = false;
                        }
                    }
                    setHazardCount();
                    setHazardsVisibility();
                    GetMaxRiskDescription(WorkActivityList);
                    RaiseCommandChanges();
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Additional hazard removed successfully.");
                }
            });

        }

        /// <summary>
        /// Raise Command changes
        /// </summary>
        private void RaiseCommandChange()
        {
            // Only commands with a CanExecute predicate need this. The map, add hazard, select row
            // and hazards identification commands have none, so MVVM Light treats them as always
            // executable.
            if (RemoveRiskAssessmentCommand != null)
            {
                RemoveRiskAssessmentCommand.RaiseCanExecuteChanged();
            }

            if (RemoveHazardCommand != null)
            {
                RemoveHazardCommand.RaiseCanExecuteChanged();
            }
            if (AddFCMCommand != null)
            {
                AddFCMCommand.RaiseCanExecuteChanged();
            }
            if (EditHazardCommand != null)
            {
                EditHazardCommand.RaiseCanExecuteChanged();
            }

            if (HazardTypeCommand != null)
            {
                HazardTypeCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Applies an edited hazard sent with the "HazardEdited" token to SelectedWorkActivity. The
        /// selection therefore has to still be the hazard that EditHazard passed to the dialog.
        /// </summary>
        private void HazardEdited(HazardsDetailViewModel hazardEdited)
        {
            if (hazardEdited != null)
            {

            SelectedWorkActivity.ReportedDate = hazardEdited.ReportedDate;
            SelectedWorkActivity.Description = hazardEdited.HazardDescription;
            SelectedWorkActivity.Consequences = hazardEdited.HazardConsequences;
            SelectedWorkActivity.ControlMeasures = hazardEdited.HazardControls;
            // HazardActive comes from the dialog's status, but the hazard is not moved between the
            // root's collections here.
            SelectedWorkActivity.HazardActive = hazardEdited.HazardActiveStatus;
            // Each edited likelihood, severity and risk factor is written to both the current and
            // the Initial fields, so after an edit the initial and current risk are equal.
            SelectedWorkActivity.LikelihoodDescription = hazardEdited.SelectedLikelihood.LikelihoodDescription;
            SelectedWorkActivity.InitialLikelihoodDescription = hazardEdited.SelectedLikelihood.LikelihoodDescription;
            SelectedWorkActivity.SeverityDescription = hazardEdited.SelectedSeverity.SeverityDescription;
            SelectedWorkActivity.InitialSeverityDescription = hazardEdited.SelectedSeverity.SeverityDescription;
            SelectedWorkActivity.LikelihoodId = hazardEdited.SelectedLikelihood.LikelihoodId;
            SelectedWorkActivity.InitialLikelihoodId = hazardEdited.SelectedLikelihood.LikelihoodId;
            SelectedWorkActivity.SeverityId = hazardEdited.SelectedSeverity.SeverityId;
            SelectedWorkActivity.InitialSeverityId = hazardEdited.SelectedSeverity.SeverityId;
            SelectedWorkActivity.RiskFactorDescription = hazardEdited.SelectedRiskFactor.RiskFactorDescription;
            SelectedWorkActivity.InitialRiskFactorDescription = hazardEdited.SelectedRiskFactor.RiskFactorDescription;
            // Both colours come from the first digit of the chosen risk factor through
            // GetRiskColor.
            SelectedWorkActivity.RiskColor = GetRiskColor(Convert.ToInt32(hazardEdited.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1)));
            SelectedWorkActivity.InitialRiskColor = GetRiskColor(Convert.ToInt32(hazardEdited.SelectedRiskFactor.RiskFactorDescription.Substring(0, 1)));

            // The hazard stays under the additional hazards root, and the root is then renumbered
            // and its average and maximum recomputed.
            SelectedWorkActivity.ParentId = "Additional Job Hazards";
            setAdditionalHazardData();

            IsActivated = true;
            setHazardCount();
            setHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
            RaiseCommandChanges();
            Messenger.Default.Send(new SelectionMessage<JSAHazardDetailViewModel>(SelectedWorkActivity, NavigationContext != null ? NavigationContext.ID : null));
            }
        }

        /// <summary>
        /// Hazard Added in the Hazard Details Window 
        /// </summary>
        /// <param name="hazardAdded"></param>
        private void HazardAdded(HazardsDetailViewModel hazardAdded)
        {
            // Adds a new user-entered hazard, sent with the "HazardAdded" token, as a child of the
            // additional hazards root. The root is created when the list has none.
            if (WorkActivityList == null)
            {
                WorkActivityList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
            }

            if (!WorkActivityList.Any(x => x.RiskArea == "Additional Job Hazards"))
            {
                // A fresh root and child list are prepared only when no row carries the additional
                // hazards label. Otherwise the existing root is reused below.
                AdditionalHazard = new JSAHazardDetailViewModel();
                AdditionalHazardList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>();
            }

            //adding one more child to the existing root
            ChildAdditionalHazard = new JSAHazardDetailViewModel(NavigationContext)
            {
                ReportedDate = hazardAdded.ReportedDate,
                Description = hazardAdded.HazardDescription,
                Consequences = hazardAdded.HazardConsequences,
                ControlMeasures = hazardAdded.HazardControls,
                HazardActive = true,
                LikelihoodDescription = hazardAdded.SelectedLikelihood.LikelihoodDescription,
                InitialLikelihoodDescription = hazardAdded.SelectedLikelihood.LikelihoodDescription,
                SeverityDescription = hazardAdded.SelectedSeverity.SeverityDescription,
                InitialSeverityDescription = hazardAdded.SelectedSeverity.SeverityDescription,
                LikelihoodId = hazardAdded.SelectedLikelihood.LikelihoodId,
                InitialLikelihoodId = hazardAdded.SelectedLikelihood.LikelihoodId,
                SeverityId = hazardAdded.SelectedSeverity.SeverityId,
                InitialSeverityId = hazardAdded.SelectedSeverity.SeverityId,
                RiskFactorDescription = hazardAdded.SelectedRiskFactor.RiskFactorDescription,
                InitialRiskFactorDescription = hazardAdded.SelectedRiskFactor.RiskFactorDescription,
                IsAdditionalHazard = true,
                ParentId = "Additional Job Hazards"
            };

            // Without an existing root, the child goes into the new list. That list becomes both
            // ActiveHazards and Hazards of the new root, which is then appended as the last row.
            if (!WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards").Any(x => x.RiskArea == "Additional Job Hazards"))
            {
                AdditionalHazardList.Add(ChildAdditionalHazard);
                AdditionalHazard.ActiveHazards = AdditionalHazardList;
                AdditionalHazard.Hazards = AdditionalHazardList;
                AdditionalHazard.RiskArea = "Additional Job Hazards";
                WorkActivityList.Add(AdditionalHazard);

            }
            else
            {
                foreach (var x in WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards"))
                {
                    // With an existing root, the child is appended and numbered one past the
                    // current count. setAdditionalHazardData then renumbers the root from its
                    // Hazards.
                    ChildAdditionalHazard.HazardNumber = x.ActiveHazards.Count() + 1;
                    x.ActiveHazards.Add(ChildAdditionalHazard);
                }
            }

            // Adding enables the acknowledgement and returns to active mode. The child is not
            // given a JahId here, and setSharedData appends hazards without one as new
            // AdditionalHazardList records.
            IsRiskAssessmentAcknowledgeEnabled = true;
            IsActivated = true;
            setAdditionalHazardData();
            setHazardCount();
            setHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Renumbers each additional hazards root's Hazards from 1 and recomputes its AvgCount,
        /// maximum description and ParentRiskColor. For example, risk factors starting 2, 4 and 4
        /// give numbers 1 to 3, a sum of 10, AvgCount "3.3", and the first 4 as maximum with
        /// MedianRisk, since ties keep the earlier hazard.
        /// </summary>
        private void setAdditionalHazardData()
        {
            int MaxCount = 0;
            string MaxCountDescription = "";
            double Sum = 0;
            int HazardNum = 0;
            foreach (var x in WorkActivityList)
            {
                if (x.RiskArea == "Additional Job Hazards")
                {

                    foreach (JSAHazardDetailViewModel hazard in x.Hazards)
                    {
                        HazardNum++;
                        hazard.HazardNumber = HazardNum;
                        Sum += Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                        if (MaxCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                        {

                            MaxCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            MaxCountDescription = hazard.RiskFactorDescription;
                            x.ParentRiskColor = GetRiskColor(MaxCount);
                        }
                    }
                    x.AvgCount = (Sum / x.Hazards.Count).ToString();
                    if (x.AvgCount.Length > 4)
                    {
                        x.AvgCount = x.AvgCount.Substring(0, 3);
                    }
                    x.ParentriskFactorDescription = MaxCountDescription;
                }
            }

        }

        /// <summary>
        /// command check action with nullable value. 
        /// Only enable edit hazards when selected work activity is a additional hazard.
        /// </summary>
        /// <returns></returns>
        private bool CanEditHazard()
        {
            // Same test as CanRemovehazard, so Edit and Delete are always enabled together.
            if (SelectedWorkActivity != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && SelectedWorkActivity.ActiveHazards == null && SelectedWorkActivity.DeActiveHazards == null && SelectedWorkActivity.ParentId == "Additional Job Hazards")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Command check to Edit Hazards.
        /// Navigate to Add/Edit Hazard to edit the selected hazard.
        /// </summary>
        private void EditHazard()
        {
            // Opens the add/edit hazard dialog on the selected hazard with the job's vessel. This
            // class applies the edits in HazardEdited, which writes into SelectedWorkActivity.
            if (WorkActivityList != null && WorkActivityList.Any() && SelectedWorkActivity != null)
            {
                VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddEditHazard(NavigationContext, SharedData.VesselId, null, SelectedWorkActivity, "CreateJobView");
            }
            // The page-wide maximum is recomputed from the current rows whenever the command runs,
            // whether or not the dialog was opened.
            GetMaxRiskDescription(WorkActivityList);
        }

        /// <summary>
        /// Command check to add a hazard.
        /// Naviagte to Add/Edit Hazard to create a new hazard.
        /// </summary>
        private void AddHazard()
        {
           
            // Passes an empty vessel ID and no hazard. This class takes new hazards in through
            // HazardAdded.
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddEditHazard(NavigationContext, string.Empty, null, null, "CreateJobView");
            
        }

        /// <summary>
        /// Adds a newly mapped risk assessment, sent with the "RiskAssessmentMapped" token. The
        /// message's entity is wrapped again in this context, and SetWorkActivity turns it into a
        /// root row.
        /// </summary>
        private void RiskAssessmentMapped(JSARiskAssessmentDetailViewModel risk)
        {
            if (risk != null)
            {
                WorkActivityList.Add(SetWorkActivity(new JSARiskAssessmentDetailViewModel(risk.Entity, NavigationContext)));
                // The selection jumps to the first row of the list, not to the row just added.
                SelectedWorkActivity = WorkActivityList.FirstOrDefault();
                IsActivated = true;
                IsRiskAssessmentAcknowledgeEnabled = true;
                setHazardCount();
                setHazardsVisibility();
                GetMaxRiskDescription(WorkActivityList);
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Sets a work activity
        /// </summary>
        /// <param name="risk"></param>
        /// <returns></returns>
        private JSAHazardDetailViewModel SetWorkActivity(JSARiskAssessmentDetailViewModel risk)
        {
            // Converts a risk assessment into a root row. An assessment with no hazards yields an
            // empty row without RiskArea or IDs.
            JSAHazardDetailViewModel workActivity = new JSAHazardDetailViewModel(NavigationContext);
            if (risk.Entity.HazardList != null && risk.Entity.HazardList.Any())
            {
                // RiskArea joins the risk number and the work activity description with a space;
                // for example, number R1 and description Lifting give "R1 Lifting". setSharedData
                // later takes its first character as Originator.
                workActivity.RiskArea = risk.RiskNumber + " " + risk.WorkActivityDescription;
                workActivity.ParentriskFactorDescription = risk.MaxRiskFactorDescription;
                // The root colour comes from the first digit of the assessment's maximum risk
                // factor description.
                workActivity.ParentRiskColor = GetRiskColor(Convert.ToInt32(risk.MaxRiskFactorDescription.Substring(0, 1)));
                workActivity.NextAssessment = risk.NextAssessment;
                workActivity.SystemAreaDescription = risk.SystemAreaDescription;
                // Each hazard gets its own description as ParentId, which marks it as a mapped
                // hazard for the context menu and for CanHazardTypeChanged.
                workActivity.Hazards = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(
                    risk.Entity.HazardList.Select(x => new JSAHazardDetailViewModel(x, NavigationContext) { ParentId = x.Description }));
                if (workActivity.Hazards != null && workActivity.Hazards.Any())
                {
                    // Newly mapped hazards all start active, and their current risk values are
                    // copied into the Initial fields, so initial and current risk start out equal.
                    foreach (var hazard in workActivity.Hazards)
                    {
                        hazard.HazardActive = true;
                        hazard.InitialLikelihoodDescription = hazard.LikelihoodDescription;
                        hazard.InitialLikelihoodId = hazard.LikelihoodId;
                        hazard.InitialRiskColor = hazard.RiskColor;
                        hazard.InitialRiskCount = hazard.RiskCount;
                        hazard.InitialRiskFactorDescription = hazard.RiskFactorDescription;
                        hazard.InitialSeverityDescription = hazard.SeverityDescription;
                        hazard.InitialSeverityId = hazard.SeverityId;
                    }
                    // ActiveHazards is given the same collection as Hazards. DeActiveHazards stays
                    // unset until ChangeHazardStatus rebuilds both collections.
                    workActivity.ActiveHazards = workActivity.Hazards;
                }
                // The average comes from the assessment and is cut like the computed ones, so
                // 3.3333 becomes 3.3.
                workActivity.AvgCount = risk.AverageRiskCount.ToString();
                if (workActivity.AvgCount.Length > 4)
                {
                    workActivity.AvgCount = workActivity.AvgCount.Substring(0, 3);
                }
                // RAGId and RagId both carry the same ID. setSharedData matches records by RagId
                // and writes RAGId into each hazard record.
                workActivity.RAGId = risk.RagId;
                workActivity.RagId = risk.RagId;
                workActivity.RefNum = risk.RefNumber;
                workActivity.WorkActivityDescription = risk.WorkActivityDescription;
                workActivity.WorkActivityId = risk.WorkActivityId;
                workActivity.SystemAreaId = risk.SystemAreaId;
            }
            return workActivity;
        }

        /// <summary>
        /// Command check Remove Risk Assessment.
        /// Make sure selected work activity is not a "additional job hazards" workactivity.
        /// </summary>
        /// <returns></returns>
        private bool CanRemoveRiskAssessment()
        {
            // Allows unmapping any root row except the additional hazards root. Hazard rows have a
            // blank RiskArea and are excluded.
            return SelectedWorkActivity != null && !string.IsNullOrWhiteSpace(SelectedWorkActivity.RiskArea) && !SelectedWorkActivity.RiskArea.Equals("Additional Job Hazards");
        }

        /// <summary>
        /// Ask for confirmation and remove current selected risk assessment.
        /// </summary>
        private void RemoveRiskAssessment()
        {
            VMService.DialogService.Confirm("Are you sure to unmap the selected risk assessment ?", obj =>
            {
                if (obj.HasValue && obj.Value)
                {
                    // Only the row is removed here. setSharedData later marks the matching entity
                    // record deleted, in edit mode or for a saved job.
                    WorkActivityList.Remove(SelectedWorkActivity);
                    setHazardCount();
                    setHazardsVisibility();
                    GetMaxRiskDescription(WorkActivityList);
                    if (WorkActivityList == null || (WorkActivityList != null && !WorkActivityList.Any()))
                    {
                        IsRiskAssessmentAcknowledgeEnabled = false;
                        if (SharedData != null)
                        {
                            SharedData.IsControlMeasuresAcknowledged = false;
                        }
                    }

                    RaiseCommandChanges();
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Risk assessment unmapped successfully");
                }
            });
        }

        /// <summary>
        /// Navigate to RiskArea page 
        /// </summary>
        private void MapRiskAssessment()
        {
            JSANavigationParameter parameter = new JSANavigationParameter();
            parameter.vesselId = SharedData.VesselId;
            // JobId is passed only in edit mode, and the live row list goes along as sharedObject.
            // This class takes mapped assessments in through RiskAssessmentMapped.
            parameter.JobId = SharedData.IsInEditMode ? SharedData.JobId : null;
            parameter.sharedObject = WorkActivityList;
            parameter.popupOrigin = "CreateJobView";
            parameter.TypeId = SharedData.JobTypeId;
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateMapRiskAssessmentView(NavigationContext, parameter);


        }

        /// <summary>
        /// Recounts the hazards of the current mode across all rows. For example, one root with 3
        /// active and 1 deactivated hazard plus another with 2 active give 5 in active mode and 1
        /// in deactivated mode. A null list leaves the count unchanged.
        /// </summary>
        public void setHazardCount()
        {
            if (WorkActivityList != null)
            {
                HazardCount = 0;
                foreach (var item in WorkActivityList)
                {
                    if (IsActivated)
                    {
                        HazardCount = HazardCount + (item.ActiveHazards != null ? item.ActiveHazards.Count() : 0);
                    }
                    else
                    {

                        HazardCount = HazardCount + (item.DeActiveHazards != null ? item.DeActiveHazards.Count() : 0);
                    }
                }
            }
        }

        /// <summary>
        /// Scans every row's Hazards and keeps the highest first digit among active hazards; on
        /// ties the first hazard wins. RiskDesription is reset to empty first, but RiskColor keeps
        /// its old value when no active hazard is found.
        /// </summary>
        public void GetMaxRiskDescription(SpecialisedObservableCollection<JSAHazardDetailViewModel> ActivityList)
        {
            int maxRiskCount = 0;
            RiskDesription = "";
            if (ActivityList != null && ActivityList.Any())
            {
                foreach (var item in ActivityList)
                {
                    if (item.Hazards != null && item.Hazards.Any())
                    {
                        foreach (JSAHazardDetailViewModel hazard in item.Hazards)
                        {
                            if (hazard.HazardActive && maxRiskCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                            {
                                maxRiskCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                                RiskDesription = hazard.RiskFactorDescription;
                                RiskColor = GetRiskColor(maxRiskCount);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the risk digit to a band: 1-2 low, 3-4 medium, 5-6 high. Zero, negatives and 7 or
        /// more also fall to low.
        /// </summary>
        private KPI GetRiskColor(int riskCount)
        {
            KPI color;
            switch (riskCount)
            {
                case 1:
                case 2:
                    color = KPI.LowRisk;
                    break;
                case 3:
                case 4:
                    color = KPI.MedianRisk;
                    break;
                case 5:
                case 6:
                    color = KPI.HighRisk;
                    break;
                default:
                    color = KPI.LowRisk;
                    break;
            }
            return color;
        }

        /// <summary>
        /// Function for binding the risk assessments object to shared data 
        /// </summary>
        public void setSharedData()
        {


            //Copying the items of the work activity list into shared data
            if (WorkActivityList != null && WorkActivityList.Any())
            {

                // True for a job that already has an ID but is not being edited. It lets measures
                // with an UpdatedSite through the filters below and, together with edit mode,
                // allows records to be marked deleted.
                bool shouldSavePublishedData = (SharedData != null && !SharedData.IsInEditMode && !String.IsNullOrWhiteSpace(SharedData.JobId));
                // Missing target lists are created, so the loops below can add to them.
                if (SharedData.Entity.RiskAssessments == null)
                {
                    SharedData.Entity.RiskAssessments = new List<JSARiskAssessmentDetail>();
                }
                if (SharedData.Entity.AdditionalHazardList == null)
                {
                    SharedData.Entity.AdditionalHazardList = new List<JSAHazardDetail>();
                }
                foreach (JSAHazardDetailViewModel activity in WorkActivityList)
                {

                    // Mapped assessment rows update RiskAssessments. The additional hazards root
                    // updates AdditionalHazardList further down.
                    if (activity.RiskArea != "Additional Job Hazards")
                    {
                        // When there is no live record with this RagId yet, a new one is built
                        // from the row. This covers rows mapped in this session and rows loaded
                        // from the library.
                        if (!SharedData.Entity.RiskAssessments.Any(x => x.RagId == activity.RagId && x.IsDeleted == false))
                        {

                            JSARiskAssessmentDetail ra = new JSARiskAssessmentDetail();
                            ra.AverageRiskCount = Convert.ToDouble(activity.AvgCount);
                            ra.AverageRiskFactorDescription = activity.AvgCount;

                            // MaxRiskCount is the first digit of the row's maximum description, or
                            // 0 when that description is blank.
                            ra.MaxRiskCount = !string.IsNullOrWhiteSpace(activity.ParentriskFactorDescription) ? Convert.ToInt32(activity.ParentriskFactorDescription.Substring(0, 1)) : 0;
                            ra.MaxRiskFactorDescription = activity.ParentriskFactorDescription;

                            ra.NextAssessment = activity.NextAssessment;
                            // Originator is the first character of RiskArea, which SetWorkActivity
                            // starts with the risk number.
                            ra.Originator = activity.RiskArea.Substring(0, 1);
                            ra.SystemAreaDescription = activity.SystemAreaDescription;
                            ra.RagId = activity.RagId;
                            ra.WorkActivityId = activity.WorkActivityId;
                            ra.WorkActivityDescription = activity.WorkActivityDescription;
                            ra.RefNumber = activity.RefNum;
                            ra.HazardList = new List<JSAHazardDetail>();

                            // Both active and deactivated hazards are written, each keeping its
                            // HazardActive flag, with JahId taken from the row.
                            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                            {
                                foreach (var hazard1 in activity.ActiveHazards)
                                {
                                    JSAHazardDetail hz1 = new JSAHazardDetail();
                                    hz1.Consequences = hazard1.Consequences;
                                    hz1.ControlMeasures = hazard1.ControlMeasures;
                                    hz1.Description = hazard1.Description;
                                    hz1.RagId = activity.RAGId;
                                    hz1.RghId = hazard1.RghId;
                                    hz1.JahId = activity.JahId;
                                    hz1.HazardNumber = hazard1.HazardNumber;
                                    hz1.LikelihoodDescription = hazard1.LikelihoodDescription;
                                    hz1.InitialLikelihoodDescription = hazard1.InitialLikelihoodDescription;
                                    hz1.SeverityDescription = hazard1.SeverityDescription;
                                    hz1.InitialSeverityDescription = hazard1.InitialSeverityDescription;
                                    hz1.RiskFactorDescription = hazard1.RiskFactorDescription;
                                    hz1.InitialRiskFactorDescription = hazard1.InitialRiskFactorDescription;
                                    hz1.RiskCount = hazard1.RiskCount;
                                    hz1.InitialRiskCount = hazard1.InitialRiskCount;
                                    hz1.LikelihoodId = hazard1.LikelihoodId;
                                    hz1.InitialLikelihoodId = hazard1.InitialLikelihoodId;
                                    hz1.SeverityId = hazard1.SeverityId;
                                    hz1.InitialSeverityId = hazard1.InitialSeverityId;
                                    hz1.ReportedDate = hazard1.ReportedDate;
                                    hz1.HazardActive = hazard1.HazardActive;
                                    hz1.FurtherControlMeasure = hazard1.Entity.FurtherControlMeasure;
                                    ra.HazardList.Add(hz1);
                                }
                            }

                            if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
                            {
                                foreach (var hazard in activity.DeActiveHazards)
                                {
                                    JSAHazardDetail hz = new JSAHazardDetail();
                                    hz.Consequences = hazard.Consequences;
                                    hz.ControlMeasures = hazard.ControlMeasures;
                                    hz.Description = hazard.Description;
                                    hz.RagId = activity.RAGId;
                                    hz.RghId = hazard.RghId;
                                    hz.JahId = activity.JahId;
                                    hz.HazardNumber = hazard.HazardNumber;
                                    hz.LikelihoodDescription = hazard.LikelihoodDescription;
                                    hz.InitialLikelihoodDescription = hazard.InitialLikelihoodDescription;
                                    hz.SeverityDescription = hazard.SeverityDescription;
                                    hz.InitialSeverityDescription = hazard.InitialSeverityDescription;
                                    hz.RiskFactorDescription = hazard.RiskFactorDescription;
                                    hz.InitialRiskFactorDescription = hazard.InitialRiskFactorDescription;
                                    hz.RiskCount = hazard.RiskCount;
                                    hz.InitialRiskCount = hazard.InitialRiskCount;
                                    hz.LikelihoodId = hazard.LikelihoodId;
                                    hz.InitialLikelihoodId = hazard.InitialLikelihoodId;
                                    hz.SeverityId = hazard.SeverityId;
                                    hz.InitialSeverityId = hazard.InitialSeverityId;
                                    hz.ReportedDate = hazard.ReportedDate;
                                    hz.HazardActive = hazard.HazardActive;
                                    hz.FurtherControlMeasure = hazard.Entity.FurtherControlMeasure;
                                    ra.HazardList.Add(hz);
                                }
                            }

                            SharedData.Entity.RiskAssessments.Add(ra);
                        }

                        // This also matches a record created just above. So every live record with
                        // this RagId, new or old, has its fields overwritten and its HazardList
                        // rebuilt here, and the list written here is the one kept.
                        if (SharedData.Entity.RiskAssessments.Any(x => x.RagId == activity.RagId && x.IsDeleted == false))
                        {
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).AverageRiskCount = Convert.ToDouble(activity.AvgCount);
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).AverageRiskFactorDescription = activity.AvgCount;
                            // A null maximum description leaves the stored maximum untouched,
                            // while an empty one sets MaxRiskCount to 0.
                            if (activity.ParentriskFactorDescription != null)
                            {
                                SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).MaxRiskCount = !string.IsNullOrWhiteSpace(activity.ParentriskFactorDescription) ? Convert.ToInt32(activity.ParentriskFactorDescription.Substring(0, 1)) : 0;
                                SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).MaxRiskFactorDescription = activity.ParentriskFactorDescription;
                            }
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).NextAssessment = activity.NextAssessment;
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).Originator = activity.RiskArea.Substring(0, 1);
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).SystemAreaDescription = activity.SystemAreaDescription;
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).RagId = activity.RagId;
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).WorkActivityId = activity.WorkActivityId;
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).WorkActivityDescription = activity.WorkActivityDescription;
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).RefNumber = activity.RefNum;
                            // HazardList is replaced, so a hazard record that is in neither of the
                            // row's collections drops out of the record.
                            SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).HazardList = new List<JSAHazardDetail>();

                            if (activity.ActiveHazards != null && activity.ActiveHazards.Any())
                            {
                                foreach (var hazard1 in activity.ActiveHazards)
                                {
                                    JSAHazardDetail hz1 = new JSAHazardDetail();
                                    hz1.Consequences = hazard1.Consequences;
                                    hz1.ControlMeasures = hazard1.ControlMeasures;
                                    hz1.Description = hazard1.Description;
                                    hz1.RagId = activity.RAGId;
                                    hz1.RghId = hazard1.RghId;
                                    // Here JahId comes from each hazard rather than from the row.
                                    hz1.JahId = hazard1.JahId;
                                    hz1.HazardNumber = hazard1.HazardNumber;
                                    hz1.LikelihoodDescription = hazard1.LikelihoodDescription;
                                    hz1.InitialLikelihoodDescription = hazard1.InitialLikelihoodDescription;
                                    hz1.SeverityDescription = hazard1.SeverityDescription;
                                    hz1.InitialSeverityDescription = hazard1.InitialSeverityDescription;
                                    hz1.RiskFactorDescription = hazard1.RiskFactorDescription;
                                    hz1.InitialRiskFactorDescription = hazard1.InitialRiskFactorDescription;
                                    hz1.RiskCount = hazard1.RiskCount;
                                    hz1.InitialRiskCount = hazard1.InitialRiskCount;
                                    hz1.LikelihoodId = hazard1.LikelihoodId;
                                    hz1.InitialLikelihoodId = hazard1.InitialLikelihoodId;
                                    hz1.SeverityId = hazard1.SeverityId;
                                    hz1.InitialSeverityId = hazard1.InitialSeverityId;
                                    hz1.ReportedDate = hazard1.ReportedDate;
                                    hz1.HazardActive = hazard1.HazardActive;
                                    // Measures without an UpdatedSite are always kept, and those
                                    // with one only when shouldSavePublishedData is true. A hazard
                                    // without an entity or without measures leaves
                                    // FurtherControlMeasure unset.
                                    if (hazard1 != null && hazard1.Entity != null && hazard1.Entity.FurtherControlMeasure != null)
                                    {
                                        List<JSAFurtherControlMeasure> control = new List<JSAFurtherControlMeasure>();
                                        foreach (var item in hazard1.Entity.FurtherControlMeasure)
                                        {
                                            if (String.IsNullOrWhiteSpace(item.UpdatedSite) || (!string.IsNullOrWhiteSpace(item.UpdatedSite) & shouldSavePublishedData))
                                            {
                                                control.Add(item);
                                            }
                                        }
                                        hz1.FurtherControlMeasure = control;
                                    }
                                    SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).HazardList.Add(hz1);
                                }
                            }

                            if (activity.DeActiveHazards != null && activity.DeActiveHazards.Any())
                            {
                                foreach (var hazard in activity.DeActiveHazards)
                                {
                                    JSAHazardDetail hz = new JSAHazardDetail();
                                    hz.Consequences = hazard.Consequences;
                                    hz.ControlMeasures = hazard.ControlMeasures;
                                    hz.Description = hazard.Description;
                                    hz.RagId = activity.RAGId;
                                    hz.RghId = hazard.RghId;
                                    hz.JahId = hazard.JahId;
                                    hz.HazardNumber = hazard.HazardNumber;
                                    hz.LikelihoodDescription = hazard.LikelihoodDescription;
                                    hz.InitialLikelihoodDescription = hazard.InitialLikelihoodDescription;
                                    hz.SeverityDescription = hazard.SeverityDescription;
                                    hz.InitialSeverityDescription = hazard.InitialSeverityDescription;
                                    hz.RiskFactorDescription = hazard.RiskFactorDescription;
                                    hz.InitialRiskFactorDescription = hazard.InitialRiskFactorDescription;
                                    hz.RiskCount = hazard.RiskCount;
                                    hz.InitialRiskCount = hazard.InitialRiskCount;
                                    hz.LikelihoodId = hazard.LikelihoodId;
                                    hz.InitialLikelihoodId = hazard.InitialLikelihoodId;
                                    hz.SeverityId = hazard.SeverityId;
                                    hz.InitialSeverityId = hazard.InitialSeverityId;
                                    hz.ReportedDate = hazard.ReportedDate;
                                    hz.HazardActive = hazard.HazardActive;
                                    if (hazard != null && hazard.Entity != null && hazard.Entity.FurtherControlMeasure != null)
                                    {
                                        List<JSAFurtherControlMeasure> control = new List<JSAFurtherControlMeasure>();
                                        foreach (var item in hazard.Entity.FurtherControlMeasure)
                                        {
                                            if (String.IsNullOrWhiteSpace(item.UpdatedSite) || (!string.IsNullOrWhiteSpace(item.UpdatedSite) & shouldSavePublishedData))
                                            {
                                                control.Add(item);
                                            }
                                        }
                                        hz.FurtherControlMeasure = control;
                                    }
                                    SharedData.Entity.RiskAssessments.FirstOrDefault(x => x.RagId == activity.RagId && x.IsDeleted == false).HazardList.Add(hz);
                                }
                            }

                        }
                    }
                    // Only the ActiveHazards of the additional hazards root are written. Each
                    // hazard is appended as new when it has no JahId, or copied onto the live
                    // record with the same JahId.
                    if (activity.RiskArea == "Additional Job Hazards" && !activity.IsDeleted)
                    {
                        foreach (JSAHazardDetailViewModel item in activity.ActiveHazards)
                        {
                            if (item.JahId == null)
                            {
                                // New records always start active and carry the hazard's measures
                                // unfiltered.
                                JSAHazardDetail additional = new JSAHazardDetail();
                                additional.HazardActive = true;
                                additional.Consequences = item.Consequences;
                                additional.ControlMeasures = item.ControlMeasures;
                                additional.Description = item.Description;
                                additional.HazardNumber = item.HazardNumber;
                                additional.LikelihoodDescription = item.LikelihoodDescription;
                                additional.InitialLikelihoodDescription = item.InitialLikelihoodDescription;
                                additional.SeverityDescription = item.SeverityDescription;
                                additional.InitialSeverityDescription = item.InitialSeverityDescription;
                                additional.RiskFactorDescription = item.RiskFactorDescription;
                                additional.InitialRiskFactorDescription = item.InitialRiskFactorDescription;
                                additional.RiskCount = item.RiskCount;
                                additional.InitialRiskCount = item.InitialRiskCount;
                                additional.LikelihoodId = item.LikelihoodId;
                                additional.InitialLikelihoodId = item.InitialLikelihoodId;
                                additional.SeverityId = item.SeverityId;
                                additional.InitialSeverityId = item.InitialSeverityId;
                                additional.ReportedDate = item.ReportedDate;
                                additional.FurtherControlMeasure = item.Entity.FurtherControlMeasure;
                                SharedData.Entity.AdditionalHazardList.Add(additional);
                            }
                            else
                            {
                                // A JahId with no live record is skipped, and nothing is written
                                // for it.
                                if (SharedData.Entity.AdditionalHazardList.Any(x => x.JahId == item.JahId && !x.IsDeleted))
                                {
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).HazardActive = item.HazardActive;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).Consequences = item.Consequences;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).ControlMeasures = item.ControlMeasures;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).Description = item.Description;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).HazardNumber = item.HazardNumber;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).LikelihoodDescription = item.LikelihoodDescription;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).InitialLikelihoodDescription = item.InitialLikelihoodDescription;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).SeverityDescription = item.SeverityDescription;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).InitialSeverityDescription = item.InitialSeverityDescription;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).RiskFactorDescription = item.RiskFactorDescription;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).RiskCount = item.RiskCount;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).InitialRiskCount = item.InitialRiskCount;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).InitialRiskFactorDescription = item.InitialRiskFactorDescription;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).LikelihoodId = item.LikelihoodId;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).InitialLikelihoodId = item.InitialLikelihoodId;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).SeverityId = item.SeverityId;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).InitialSeverityId = item.InitialSeverityId;
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).ReportedDate = item.ReportedDate;
                                    if (item != null && item.Entity != null && item.Entity.FurtherControlMeasure != null)
                                    {
                                        List<JSAFurtherControlMeasure> control = new List<JSAFurtherControlMeasure>();
                                        foreach (var fcm in item.Entity.FurtherControlMeasure)
                                        {
                                            if (String.IsNullOrWhiteSpace(fcm.UpdatedSite) || (!string.IsNullOrWhiteSpace(fcm.UpdatedSite) & shouldSavePublishedData))
                                            {
                                                control.Add(fcm);
                                            }
                                        }
                                        SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).FurtherControlMeasure = control;
                                    }
                                    // HazardActive was set from the item above and is then forced
                                    // to true for every updated record.
                                    SharedData.Entity.AdditionalHazardList.FirstOrDefault(x => x.JahId == item.JahId && !x.IsDeleted).HazardActive = true;
                                }
                            }

                        }
                    }
                }
                // Records whose RagId no longer matches any live row are marked deleted along with
                // their hazards, but only in edit mode or for a saved job. Otherwise they are left
                // as they are.
                foreach (var risk in SharedData.Entity.RiskAssessments)
                {
                    if (!WorkActivityList.Any(x => x.RagId == risk.RagId && !x.IsDeleted))
                    {
                        if (SharedData.IsInEditMode || shouldSavePublishedData)
                        {
                            risk.IsDeleted = true;
                            if (risk.HazardList != null && risk.HazardList.Any())
                            {
                                risk.HazardList.ForEach(x => x.IsDeleted = true);
                            }
                        }
                    }

                    if (!WorkActivityList.Any())
                    {

                        if (SharedData.IsInEditMode || shouldSavePublishedData)
                        {
                            risk.IsDeleted = true;
                            if (risk.HazardList != null && risk.HazardList.Any())
                            {
                                risk.HazardList.ForEach(x => x.IsDeleted = true);
                            }
                        }
                    }
                }

                // Under the same edit-mode or saved-job rule, an additional hazard record is
                // marked deleted when the root no longer lists its JahId among active hazards,
                // when the root has no active hazards, or when there is no root at all.
                foreach (var hazard in SharedData.Entity.AdditionalHazardList)
                {

                    if (WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).Any() && !WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).FirstOrDefault().ActiveHazards.Any(x => x.JahId == hazard.JahId && !x.IsDeleted))
                    {
                        if (SharedData.IsInEditMode || shouldSavePublishedData)
                        {
                            hazard.IsDeleted = true;
                        }

                    }

                    //Additional hazards list
                    if (WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).Any() && !WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).FirstOrDefault().ActiveHazards.Any())
                    {
                        if (SharedData.IsInEditMode || shouldSavePublishedData)
                        {
                            hazard.IsDeleted = true;
                        }

                    }


                    if (!WorkActivityList.Where(x => x.RiskArea == "Additional Job Hazards" && !x.IsDeleted).Any())
                    {
                        if (SharedData.IsInEditMode || shouldSavePublishedData)
                        {
                            hazard.IsDeleted = true;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Sets shared data from library
        /// </summary>
        private void SetSharedDataFromLibrary()
        {
            // Starts the library load without awaiting it, so the constructor finishes before the
            // rows appear.
            Task loadedTask = GetJsaLibraryHazards();
        }

        private async Task GetJsaLibraryHazards()
        {
            // Busy is raised once and lowered on each path: in the finally block when a library
            // job ID exists, and in the else branch otherwise.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            if (!string.IsNullOrWhiteSpace(SharedData.JsaLibraryJobDetails.JobId))
            {
                MappedMaintainerRiskAssessmentDetail riskAssessmentDetail = null;
                try
                {
                    // Requests the risk assessments mapped to the library job, using the source
                    // key for published JSA book details. A cancellation leaves the result null
                    // and the rows unchanged.
                    riskAssessmentDetail = await VMService.DataService.SSMarineAPI.GetMaintainerMappedRiskAssessmentDetail(new GetMappedMaintainerRiskAssessmentDetailRequest()
                    {
                        VlkIdSource = EnumsHelper.GetKeyValue<MaintainerRiskAssessmentSource>(MaintainerRiskAssessmentSource.PublishedJSABookDetail),
                        SourceId = SharedData.JsaLibraryJobDetails.JobId
                    }, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (riskAssessmentDetail != null)
                {
                    if (WorkActivityList != null && riskAssessmentDetail.RiskAssessments != null && riskAssessmentDetail.RiskAssessments.Any())
                    {
                        // Each library assessment is copied into a JSARiskAssessmentDetail and
                        // turned into a root row by SetWorkActivity. Nothing is added to
                        // SharedData.Entity here; setSharedData creates the records when it finds
                        // no live record with that RagId.
                        foreach (var risk in riskAssessmentDetail.RiskAssessments)
                        {
                            JSARiskAssessmentDetail ra = new JSARiskAssessmentDetail()
                            {
                                AverageRiskCount = risk.AverageRiskCount,
                                Interval = risk.Interval,
                                MaxRiskCount = risk.MaxRiskCount,
                                MaxRiskFactorDescription = risk.MaxRiskFactorDescription,
                                AverageRiskFactorDescription = risk.AverageRiskFactorDescription,
                                Originator = risk.Originator,
                                RagId = risk.RagId,
                                RefNumber = risk.RefNumber,
                                WorkActivityDescription = risk.WorkActivityDescription,
                                WorkActivityId = risk.WorkActivityId,
                                SystemAreaId = risk.SystemAreaId,
                                SystemAreaDescription = risk.SystemAreaDescription,
                            };

                            if (risk.HazardList != null && risk.HazardList.Any())
                            {

                                ra.HazardList = new List<JSAHazardDetail>();
                                foreach (var hazard in risk.HazardList)
                                {
                                    // RahId and RghId both take the library hazard's RghId, and
                                    // Controls maps to ControlMeasures.
                                    JSAHazardDetail hz = new JSAHazardDetail()
                                    {
                                        Description = hazard.Description,
                                        Consequences = hazard.Consequences,
                                        ControlMeasures = hazard.Controls,
                                        HazardActive = hazard.IsActive,
                                        HazardNumber = hazard.HazardNumber,
                                        RahId = hazard.RghId,
                                        RghId = hazard.RghId,
                                        RagId = hazard.RagId,
                                        LikelihoodDefinition = hazard.LikelihoodDefinition,
                                        LikelihoodId = hazard.LikelihoodId,
                                        LikelihoodDescription = hazard.LikelihoodDescription,
                                        InitialLikelihoodId = hazard.InitialLikelihoodId,
                                        InitialLikelihoodDescription = hazard.InitialLikelihoodDescription,
                                        SeverityId = hazard.SeverityId,
                                        SeverityDescription = hazard.SeverityDescription,
                                        InitialSeverityId = hazard.InitialSeverityId,
                                        InitialSeverityDescription = hazard.InitialSeverityDescription,
                                        RiskCount = hazard.RiskCount,
                                        RiskFactorDescription = hazard.RiskFactorDescription,
                                        InitialRiskCount = hazard.InitialRiskCount,
                                        InitialRiskFactorDescription = hazard.InitialRiskFactorDescription,
                                        ReportedDate = hazard.ReportedDate,
                                    };

                                    if (hazard.FurtherControlMeasure != null)
                                    {
                                        hz.FurtherControlMeasure = new List<JSAFurtherControlMeasure>();
                                        foreach (MaintainerFurtherControlMeasureDetail fcm in hazard.FurtherControlMeasure)
                                        {
                                            // ActionDate and ReviewDate are read with .Value, so
                                            // each library measure needs both dates. The measure
                                            // number becomes AdditionalControlRARNumber as text,
                                            // and UpdatedSite and JfmId are not set here.
                                            JSAFurtherControlMeasure jsaFcm = new JSAFurtherControlMeasure
                                            {
                                                AdditionalControlRARNumber = fcm.MfcNumber.ToString(),
                                                FurtherRisk = fcm.FurtherRisk,
                                                ActionDate = fcm.ActionDate.Value,
                                                ReviewDate = fcm.ReviewDate.Value,
                                                UpdatedBy = fcm.UpdatedBy,
                                            };
                                            hz.FurtherControlMeasure.Add(jsaFcm);
                                        }
                                    }
                                    ra.HazardList.Add(hz);
                                }

                            }
                            WorkActivityList.Add(SetWorkActivity(new JSARiskAssessmentDetailViewModel(ra, NavigationContext)));
                        }
                    }

                    if (WorkActivityList != null && riskAssessmentDetail.AdditionalHazardList != null && riskAssessmentDetail.AdditionalHazardList.Any())
                    {
                        // User-entered library hazards are grouped under a new additional hazards
                        // root. It is numbered and summarised as in GetHazards and appended after
                        // the mapped assessments.
                        AdditionalHazard = new JSAHazardDetailViewModel(NavigationContext);
                        AdditionalHazardList = new SpecialisedObservableCollection<JSAHazardDetailViewModel>(NavigationContext);
                        foreach (var hazard in riskAssessmentDetail.AdditionalHazardList)
                        {
                            JSAHazardDetail hz = new JSAHazardDetail()
                            {
                                Description = hazard.Description,
                                Consequences = hazard.Consequences,
                                ControlMeasures = hazard.Controls,
                                HazardActive = hazard.IsActive,
                                HazardNumber = hazard.HazardNumber,
                                RahId = hazard.RghId,
                                RghId = hazard.RghId,
                                RagId = hazard.RagId,
                                LikelihoodDefinition = hazard.LikelihoodDefinition,
                                LikelihoodId = hazard.LikelihoodId,
                                LikelihoodDescription = hazard.LikelihoodDescription,
                                InitialLikelihoodId = hazard.InitialLikelihoodId,
                                InitialLikelihoodDescription = hazard.InitialLikelihoodDescription,
                                SeverityId = hazard.SeverityId,
                                SeverityDescription = hazard.SeverityDescription,
                                InitialSeverityId = hazard.InitialSeverityId,
                                InitialSeverityDescription = hazard.InitialSeverityDescription,
                                RiskCount = hazard.RiskCount,
                                RiskFactorDescription = hazard.RiskFactorDescription,
                                InitialRiskCount = hazard.InitialRiskCount,
                                InitialRiskFactorDescription = hazard.InitialRiskFactorDescription,
                                ReportedDate = hazard.ReportedDate,
                            };

                            if (hazard.FurtherControlMeasure != null)
                            {
                                hz.FurtherControlMeasure = new List<JSAFurtherControlMeasure>();
                                foreach (MaintainerFurtherControlMeasureDetail fcm in hazard.FurtherControlMeasure)
                                {
                                    JSAFurtherControlMeasure jsaFcm = new JSAFurtherControlMeasure
                                    {
                                        AdditionalControlRARNumber = fcm.MfcNumber.ToString(),
                                        FurtherRisk = fcm.FurtherRisk,
                                        ActionDate = fcm.ActionDate.Value,
                                        ReviewDate = fcm.ReviewDate.Value,
                                        UpdatedBy = fcm.UpdatedBy,
                                    };
                                    hz.FurtherControlMeasure.Add(jsaFcm);
                                }
                            }

                            AdditionalHazardList.Add(new JSAHazardDetailViewModel(hz, NavigationContext, false) { ParentId = "Additional Job Hazards" });

                        }
                        AdditionalHazard.ActiveHazards = AdditionalHazardList;
                        AdditionalHazard.Hazards = AdditionalHazardList;

                        int MaxCount = 0;
                        string MaxCountDescription = "";
                        double Sum = 0;
                        int HazardNum = 0;
                        foreach (JSAHazardDetailViewModel hazard in AdditionalHazardList)
                        {
                            HazardNum++;
                            hazard.HazardNumber = HazardNum;
                            Sum += Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                            if (MaxCount < Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1)))
                            {

                                MaxCount = Convert.ToInt32(hazard.RiskFactorDescription.Substring(0, 1));
                                MaxCountDescription = hazard.RiskFactorDescription;
                                AdditionalHazard.ParentRiskColor = GetRiskColor(MaxCount);
                                AdditionalHazard.ParentriskFactorDescription = MaxCountDescription;
                            }
                        }
                        AdditionalHazard.AvgCount = (Sum / AdditionalHazardList.ItemsCount).ToString();
                        if (AdditionalHazard.AvgCount.Length > 4)
                        {
                            AdditionalHazard.AvgCount = AdditionalHazard.AvgCount.Substring(0, 3);
                        }
                        AdditionalHazard.RiskArea = "Additional Job Hazards";
                        WorkActivityList.Add(AdditionalHazard);
                    }
                }
            }
            else
            {
                RemoveIsBusy();
            }

            // These resets run on every path, including a missing library job ID and a failed or
            // cancelled request. The acknowledgement is therefore enabled even when no rows were
            // loaded.
            IsExpanded = false;
            IsActivated = true;
            IsRiskAssessmentAcknowledgeEnabled = true;
            // Selecting the first row runs SelectedWorkActivityChanged, which also fills the
            // matrix definitions if the matrix has arrived by then.
            SelectedWorkActivity = WorkActivityList.FirstOrDefault();
            setHazardCount();
            setHazardsVisibility();
            GetMaxRiskDescription(WorkActivityList);
            RaiseCommandChanges();
        }

        /// <summary>
        /// Undoes the constructor: the four message handlers are unregistered with their tokens,
        /// owned view models are cleaned up, most cached command fields are cleared, and the base
        /// cleans up last.
        /// </summary>
        public override void Cleanup()
        {
            #region Unregister

            // Tokens and handlers have to match the Register calls, or the messenger keeps
            // delivering those messages to this instance.
            Messenger.Default.Unregister<JSARiskAssessmentDetailViewModel>(this, "RiskAssessmentMapped", RiskAssessmentMapped);

            Messenger.Default.Unregister<HazardsDetailViewModel>(this, "HazardAdded", HazardAdded);
            Messenger.Default.Unregister<HazardsDetailViewModel>(this, "HazardEdited", HazardEdited);
            Messenger.Default.Unregister<HazardsDetail>(this, "AddFCM", FCMAdded);

            #endregion

            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }

            if (_mapRiskAssessmentCommand != null)
            {
                _mapRiskAssessmentCommand = null;
            }
            if (_removeRiskAssessmentCommand != null)
            {
                _removeRiskAssessmentCommand = null;
            }
            if (_addHazardCommand != null)
            {
                _addHazardCommand = null;
            }

            if (_editHazardCommand != null)
            {
                _editHazardCommand = null;
            }

            if (_addFCMCommand != null)
            {

                _addFCMCommand = null;
            }

            if (_removeHazardCommand != null)
            {
                _removeHazardCommand = null;
            }

            if (_hazardsIdentificationCommand != null)
            {
                _hazardsIdentificationCommand = null;
            }

            // The row list is cleaned through its own Cleanup before the reference is dropped.
            if (WorkActivityList != null)
            {
                WorkActivityList.Cleanup();
                WorkActivityList = null;
            }

            if (matrixValues != null)
            {
                matrixValues.Clear();
                matrixValues = null;
            }
            if (SelectedWorkActivity != null)
            {
                SelectedWorkActivity.Cleanup();
                SelectedWorkActivity = null;

            }




            // Input WizardStep must be cleaned up after other clean up elements - This should always be last line in this method
            base.Cleanup();
        }
    }
}
