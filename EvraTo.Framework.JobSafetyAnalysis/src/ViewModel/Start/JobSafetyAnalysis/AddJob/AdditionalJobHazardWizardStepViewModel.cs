/*
 * Runs one wizard step that lists, filters and scores the hazards attached to a selected work
 * activity. Other screens reach it through MvvmLight Messenger tokens: a work-activity change
 * reloads or clears HazardList, an AddEditHazard message inserts a new hazard or copies edits onto
 * the matching row, and other tokens empty the list or re-query command states. List changes lead
 * to CalculateAverageAndMaxRisk, which reads the leading digit of each active hazard's risk texts
 * to colour rows and fill AverageRisk and MaxRisk. HazardListType switches the view between active
 * and inactive hazards. SetSaveData copies the hazard entities into SharedObject, and Cleanup
 * unregisters handlers and releases the child view models.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Riskassessment;
using BookmarkType = EvraTo.DataServices.Shared.Enumerations.Vessel.BookmarkType;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    /// <summary>
    /// The constructor with arguments registers Messenger handlers and builds the list, menu and
    /// risk holders; Cleanup undoes this and leaves HazardList, DetailsView, SharedObject, MaxRisk
    /// and MasterContextMenu null, so no member that reads them should run after Cleanup.
    /// </summary>
    public class AdditionalJobHazardWizardStepViewModel : Common.Module.Patterns.Wizard.WizardStepViewModel
    {
        #region "Variables"

        /// <summary>
        /// Detail panel view model; Initialise replaces the instance the constructor creates, and
        /// Cleanup disposes whichever one is current.
        /// </summary>
        private HazardDetailsViewModel _detailsView = null;
        private WorkActivityHazardCollectionViewModel _hazardList = null;
        /// <summary>
        /// Counts only rows whose IsHazardVisible is true, not every row in HazardList; it is
        /// recomputed by the HazardListType setter and HazardList_CollectionChanged and set to zero
        /// by EmptyHazardList.
        /// </summary>
        private int _hazardListCount = 0;
        private string _vesselName;
        /// <summary>
        /// Copied onto received hazards and onto their additional control measure entities only
        /// when it is not blank, and passed to the edit navigation in EditHazard.
        /// </summary>
        private string _vesselId = null;
        private decimal _averageRisk = 0.0M;
        /// <summary>
        /// Its ActivityDescription is read by CanAddHazard, and its Entity receives the hazard
        /// entities in SetSaveData.
        /// </summary>
        private VesselAssessmentViewModel _sharedObject = null;
        /// <summary>
        /// Holds the highest risk digit among active hazards and the colour for it;
        /// CalculateAverageAndMaxRisk resets it to 0 before each recalculation.
        /// </summary>
        private ResidualRiskViewModel _maxRisk = null;
        private SpecialisedObservableCollection<MenuItem> _masterContextMenu = null;
        /// <summary>
        /// Points at the first further control measure of the hazard most recently added or edited
        /// through HazardListAddEditChanged.
        /// </summary>
        private AdditionalControlMeasureViewModel _selectedFurtherControlMeasure = null;
        /// <summary>
        /// Last hazard built from an AddEditHazard message; it stays referenced until the next
        /// message or Cleanup.
        /// </summary>
        private HazardsDetailViewModel _hazard = null;
        /// <summary>
        /// True shows hazards whose HazardActiveStatus is true and false shows the inactive ones;
        /// the initial true means the list opens on active hazards.
        /// </summary>
        private bool _hazardListType = true;
        /// <summary>
        /// Both commands are created on first read of their properties and then reused; Cleanup
        /// drops them.
        /// </summary>
        private RelayCommand _addHazardCommand;
        private RelayCommand _editHazardCommand;

        #endregion

        #region "Public Properties"

        public HazardDetailsViewModel DetailsView
        {
            get { return _detailsView; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when the value
            // differs, and returns whether it changed; every property here relies on that.
            set { Set(() => DetailsView, ref _detailsView, value); }
        }

        public WorkActivityHazardCollectionViewModel HazardList
        {
            get { return _hazardList; }
            set { Set(() => HazardList, ref _hazardList, value); }
        }

        public int HazardListCount
        {
            get { return _hazardListCount; }
            set { Set(() => HazardListCount, ref _hazardListCount, value); }
        }

        public bool HazardListType
        {
            get { return _hazardListType; }
            set
            {
                // The filtering, renumbering and menu relabelling below run only when the value
                // actually changes, so assigning the current value again does nothing.
                if (Set(() => HazardListType, ref _hazardListType, value))
                {
                    // Serial numbers restart at 1 for each filter change and count only visible
                    // rows. Example: statuses [true, false, true] with the type set to true give
                    // the first and third rows serials 1 and 2, the middle row is hidden, and
                    // HazardListCount becomes 2.
                    int _serialNumber = 1;

                    HazardListCount = 0;
                    if (HazardList != null && HazardList.Any())
                    {
                        // ToList copies the references, so the flags and serials are written onto
                        // the same row objects the collection holds.
                        HazardList.ToList().ForEach(x =>
                        {
                            x.IsHazardVisible = (x.HazardActiveStatus == _hazardListType);
                            if (x.IsHazardVisible)
                            {
                                x.SerialNumber = _serialNumber++;
                            }
                        });

                        HazardListCount = HazardList.Where(x => x.IsHazardVisible).Count();

                        //#54204 - Hazard Selection change when fired the Hazard ListType
                        HazardList.SelectedItem = HazardList.ToList().Where(x => (x.HazardActiveStatus == _hazardListType)).FirstOrDefault();
                    }

                    if (_hazardListType)
                    {
                        if (MasterContextMenu != null && MasterContextMenu.Any())
                        {
                            // Labels are compared exactly, and the loop stops after the first
                            // match, so only one menu item is relabelled per switch.
                            foreach (var menuItem in MasterContextMenu)
                            {
                                if (menuItem.Label.Equals("Re-Activate"))
                                {
                                    menuItem.Label = "De-Activate";
                                    menuItem.Icon = new ResourceIcon("DeactivateRiskAssessmentGeometry");

                                    break;
                                }
                            }
                        }

                        // Risk totals are recalculated only when switching to the active view;
                        // switching to inactive leaves AverageRisk and MaxRisk at their last
                        // values.
                        CalculateAverageAndMaxRisk();
                    }
                    else
                    {
                        if (MasterContextMenu != null && MasterContextMenu.Any())
                        {
                            foreach (var menuItem in MasterContextMenu)
                            {
                                if (menuItem.Label.Equals("De-Activate"))
                                {
                                    menuItem.Label = "Re-Activate";
                                    menuItem.Icon = new ResourceIcon("ActivateRiskAssessmentGeometry");

                                    break;
                                }
                            }
                        }
                    }

                    // Re-queries both commands because the selection may have changed above.
                    RaiseCommandChanges();
                }
            }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public decimal AverageRisk
        {
            get { return _averageRisk; }
            set { Set(() => AverageRisk, ref _averageRisk, value); }
        }

        public VesselAssessmentViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        public ResidualRiskViewModel MaxRisk
        {
            get { return _maxRisk; }
            set { Set(() => MaxRisk, ref _maxRisk, value); }
        }

        public SpecialisedObservableCollection<MenuItem> MasterContextMenu
        {
            get { return _masterContextMenu; }
            set { Set(() => MasterContextMenu, ref _masterContextMenu, value); }
        }

        public AdditionalControlMeasureViewModel SelectedFurtherControlMeasure
        {
            get { return _selectedFurtherControlMeasure; }
            set { Set(() => SelectedFurtherControlMeasure, ref _selectedFurtherControlMeasure, value); }
        }

        #endregion

        #region "Public Command"

        public RelayCommand AddHazardCommand
        {
            // CanAddHazard decides when AddHazard may run; RaiseCommandChanges makes the UI ask
            // again.
            get { return _addHazardCommand ?? (_addHazardCommand = new RelayCommand(AddHazard, CanAddHazard)); }
        }

        public RelayCommand EditHazardCommand
        {
            // Enabled only while a row is selected, as checked by CanEditHazard.
            get { return _editHazardCommand ?? (_editHazardCommand = new RelayCommand(EditHazard, CanEditHazard)); }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Passes the step title and the wizard's raiseCommandChanges callback to the base, then
        /// subscribes to five Messenger tokens; each handler receives only messages sent with its
        /// exact token and payload type.
        /// </summary>
        public AdditionalJobHazardWizardStepViewModel(INavigationContext navigationContext, Action raiseCommandChanges, object sharedData) : base(navigationContext, "Additional Job Hazards", raiseCommandChanges, sharedData)
        {
            DetailsView = new HazardDetailsViewModel(this.NavigationContext, true);
            DetailsView.IsVisible = true;
            // A WorkActivityDetailViewModel on this token reloads the list for that activity, or
            // clears it when the payload is null.
            Messenger.Default.Register<WorkActivityDetailViewModel>(this, "WorkActivityChanged", HazardListChanged);
            // Each HazardsDetail on this token is added as a new hazard when its HazardNo is 0 or
            // copied onto the row with the same HazardNo otherwise.
            Messenger.Default.Register<HazardsDetail>(this, "AddEditHazard", HazardListAddEditChanged);
            // The string payload is ignored; any message on this token empties the list.
            Messenger.Default.Register<string>(this, "SelectedWorkActivity", EmptyHazardList);
            // The string payload is ignored; the message only makes the commands re-query
            // CanExecute.
            Messenger.Default.Register<string>(this, "ActivityDescription", ExternalRaiseCommand);
            Messenger.Default.Register<bool>(this, "HazardAdded", HazardAdded);

            // Starts with an empty VesselAssessment under a design navigation context, so
            // SharedObject and its Entity are never null after construction.
            SharedObject = new VesselAssessmentViewModel(new VesselAssessment(), DefaultNavigationContext.DesignContext());
            // Builds MaxRisk, the context menu, DetailsView and an empty HazardList that has no
            // CollectionChanged or SelectedItemChanged handlers yet.
            Initialise();
        }

        /// <summary>
        /// Parameterless constructor for the XAML designer; it registers no messages and loads
        /// sample rows only when MvvmLight reports design mode.
        /// </summary>
        public AdditionalJobHazardWizardStepViewModel() : base(DefaultNavigationContext.DesignContext(), "Additional Job Hazards", null, null)
        {
            if (IsInDesignMode) { GetDummyData(); }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Fills every bound property with fixed sample values so the view renders in the designer;
        /// no services are called.
        /// </summary>
        private void GetDummyData()
        {
            SharedObject = new VesselAssessmentViewModel(new VesselAssessment(), DefaultNavigationContext.DesignContext());
            SharedObject.ActivityDescription = "SEP - Launch and Recover of the Lifeboat (Davit Launched)";
            VesselName = "TESTVESSEL1";

            SharedObject.SelectedSystemArea = new Lookup() { Description = "Navigation" };
            AverageRisk = 4;
            MaxRisk = new ResidualRiskViewModel() { RiskFactor = 4, RiskFactorColor = KPI.Red_Fail, RiskDescription = "5. Significant Risk" };

            HazardList = new WorkActivityHazardCollectionViewModel(DefaultNavigationContext.DesignContext());
            HazardList.Add(new HazardsDetailViewModel(new HazardsDetail()
            {
                HazardNo = 1,
                HazardDescription = "Crew unfamiliar with company procedures",
                HazardConsequences = "Life threatening injuries from single exposure",
                HazardControls = "Inspection by Competent person",
                HazardLikelihoodDescription = "3. Remote",
                HazardseverityDescription = "3. Severe",
                HazardRiskFactor = "3. Medium Risk",
                ReportedBy = "Office",
                ReportedDate = new DateTime(2017, 06, 20)
            }, DefaultNavigationContext.DesignContext())
            {
                SerialNumber = 1,
                RiskColor = KPI.Amber,
                IsHazardVisible = true,
                FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(DefaultNavigationContext.DesignContext())
                {
                    new AdditionalControlMeasureViewModel(new AdditionalControlMeasure()
                    {
                        AdditionalControlRARNumber = "1",
                        FurtherRisk = "Test FCM"
                    }, DefaultNavigationContext.DesignContext()) { DecimalSerialNumber = "1.1" }
                },
                InitialRiskColor = KPI.Red_Fail,
                IsInitialRiskVisible = true
            });
            HazardList.Add(new HazardsDetailViewModel(new HazardsDetail()
            {
                HazardNo = 2,
                HazardDescription = "Physical conditions - adverse weather...   ",
                HazardConsequences = "Life threatening injuries from single exposure",
                HazardControls = "Inspection by Competent person",
                HazardLikelihoodDescription = "1. Very Unlikely",
                HazardseverityDescription = "3. Severe",
                HazardRiskFactor = "2. Low Risk",
                ReportedBy = "Office",
                ReportedDate = new DateTime(2017, 06, 20)
            }, DefaultNavigationContext.DesignContext())
            {
                SerialNumber = 1,
                RiskColor = KPI.Blue_Normal,
                IsHazardVisible = true,
                FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(DefaultNavigationContext.DesignContext())
                {
                    new AdditionalControlMeasureViewModel(new AdditionalControlMeasure()
                    {
                        AdditionalControlRARNumber = "1",
                        FurtherRisk = "Test FCM"
                    }, DefaultNavigationContext.DesignContext()) { DecimalSerialNumber = "1.1" }
                },
                InitialRiskColor = KPI.Red_Fail,
                IsInitialRiskVisible = true
            });
            HazardList.Add(new HazardsDetailViewModel(new HazardsDetail()
            {
                HazardNo = 3,
                HazardDescription = "Fire on vessel",
                HazardConsequences = "Life threatening injuries from single exposure",
                HazardControls = "Inspection by Competent person",
                HazardLikelihoodDescription = "5. Likely",
                HazardseverityDescription = "3. Severe",
                HazardRiskFactor = "5. Significant Risk",
                ReportedBy = "Office",
                ReportedDate = new DateTime(2017, 06, 20)
            }, DefaultNavigationContext.DesignContext())
            {
                SerialNumber = 1,
                RiskColor = KPI.Red_Fail,
                IsHazardVisible = true,
                FurtherControlMeasuresList = new FurtherControlMeasureCollectionViewModel(DefaultNavigationContext.DesignContext())
                {
                    new AdditionalControlMeasureViewModel(new AdditionalControlMeasure()
                    {
                        AdditionalControlRARNumber = "1",
                        FurtherRisk = "Test FCM"
                    }, DefaultNavigationContext.DesignContext()) { DecimalSerialNumber = "1.1" }
                },
                InitialRiskColor = KPI.Red_Fail,
                IsInitialRiskVisible = true
            });
            // ItemsCount counts every row; the HazardListType assignment on the next line
            // overwrites this with the visible-only count.
            HazardListCount = HazardList.ItemsCount;
            // False differs from the initial true, so the setter runs: it filters the sample rows
            // by HazardActiveStatus, renumbers the visible ones and relabels the menu.
            HazardListType = false;
            HazardList.SelectedItem = HazardList.FirstOrDefault();
            // Replaces DetailsView with a fresh instance loaded with its own sample data.
            DetailsView = new HazardDetailsViewModel(NavigationContext, true);
            DetailsView.GetDummyData();
        }

        private void HazardAdded(bool hazardAdded)
        {
            GetDummyData();
        }

        /// <summary>
        /// Called for the ActivityDescription token; CanAddHazard reads
        /// SharedObject.ActivityDescription, so the Add command is re-queried here.
        /// </summary>
        private void ExternalRaiseCommand(string activityDescription)
        {
            RaiseCommandChanges();
        }

        private void EmptyHazardList(string selectWorkActivity)
        {
            // Zeroed directly because HazardList_CollectionChanged skips the count when the list
            // is empty, so the Clear below would not reset it.
            HazardListCount = 0;

            if (HazardList != null)
            {
                // CleanupItems runs before Clear so each row's cleanup happens while the
                // collection still holds it.
                HazardList.CleanupItems();
                HazardList.Clear();
            }
        }

        /// <summary>
        /// Builds a row view model from the received entity and then takes one of three paths: a
        /// new hazard into a non-empty list, an edit of an existing row, or the first hazard into
        /// an empty list. Each path renumbers further control measures and rebuilds bookmark
        /// collections; afterwards vessel ids are stamped, risks recalculated and commands
        /// re-queried. A null entity skips straight to the recalculation.
        /// </summary>
        private void HazardListAddEditChanged(HazardsDetail hazardEntity)
        {
            if (hazardEntity != null)
            {
                // Both colours come from the entity's counts through GetColorBrush;
                // CalculateAverageAndMaxRisk later overwrites RiskColor of active rows from the
                // risk text.
                _hazard = new HazardsDetailViewModel(hazardEntity, NavigationContext) { RiskColor = GetColorBrush(hazardEntity.RiskCount), InitialRiskColor = GetColorBrush(hazardEntity.InitialRiskCount) };

                if (_hazard != null)
                {
                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        _hazard.VesselId = _vesselId;
                    }

                    // A non-empty list decides between new and edit by HazardNo; an empty or
                    // missing list falls to the else branch further down.
                    if (HazardList != null && HazardList.Any())
                    {
                        // HazardNo 0 marks a hazard not yet in the list.
                        if (_hazard.HazardNo == 0)
                        {
                            // The last active hazard supplies the serial baseline, because serials
                            // count only visible rows of the active view.
                            var _viewModel = HazardList.Where(x => x.HazardActiveStatus == true).ToList().LastOrDefault();

                            // A new hazard is added only when its SerialNumber is still 0 and at
                            // least one active hazard exists; otherwise it is not added.
                            if (_hazard.SerialNumber == 0 && _viewModel != null && HazardList.Last() != null)
                            {
                                // Example: existing HazardNos 1, 2 and 4 and a last active serial
                                // of 3 give HazardNo 5 and SerialNumber 4; using the maximum
                                // rather than the count keeps HazardNo unique after gaps.
                                _hazard.HazardNo = HazardList.Max(y => y.HazardNo) + 1;
                                _hazard.SerialNumber = _viewModel.SerialNumber + 1;
                                _hazard.IsHazardVisible = true;

                                if (_hazard.FurtherControlMeasuresList != null && _hazard.FurtherControlMeasuresList.Any())
                                {
                                    // Each measure is numbered under its hazard, e.g. HazardNo 5
                                    // with AdditionalControlRARNumber "1" gives "5.1".
                                    _hazard.FurtherControlMeasuresList.ToList().ForEach(x => x.DecimalSerialNumber = _hazard.HazardNo.ToString() + "." + x.AdditionalControlRARNumber);

                                    SelectedFurtherControlMeasure = _hazard.FurtherControlMeasuresList.FirstOrDefault();
                                }

                                // Bookmarks on the entity are split by type, and a collection is
                                // rebuilt only for a type that has at least one bookmark.
                                if (_hazard.Entity != null && _hazard.Entity.VesselHazardBookmarkDetails != null && _hazard.Entity.VesselHazardBookmarkDetails.Any())
                                {
                                    if (_hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))))
                                    {
                                        if (_hazard.SelectedOperationalManuals == null)
                                        {
                                            _hazard.SelectedOperationalManuals = new OperationalManualsCollectionViewModel(NavigationContext);
                                        }

                                        // Reset before AddRange makes the collection hold exactly
                                        // the entity's bookmarks of this type instead of appending
                                        // to earlier ones.
                                        _hazard.SelectedOperationalManuals.Reset();
                                        _hazard.SelectedOperationalManuals.AddRange(_hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail()
                                        {
                                            BklDocumentUrl = y.BklDocumentUrl,
                                            BklId = y.BklId,
                                            BklNumber = y.BklNumber,
                                            BklTitle = y.BklTitle,
                                            BklType = y.BklTitle
                                        }, NavigationContext)).ToList());
                                    }

                                    if (_hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCard))))
                                    {
                                        if (_hazard.SelectedSafetyCards == null)
                                        {
                                            _hazard.SelectedSafetyCards = new SafetyCardsCollectionViewModel(NavigationContext);
                                        }

                                        // Same rebuild as the operational manuals above, filtered
                                        // on the safety card type.
                                        _hazard.SelectedSafetyCards.Reset();
                                        _hazard.SelectedSafetyCards.AddRange(_hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCard))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail()
                                        {
                                            BklDocumentUrl = y.BklDocumentUrl,
                                            BklId = y.BklId,
                                            BklNumber = y.BklNumber,
                                            BklTitle = y.BklTitle,
                                            BklType = y.BklTitle
                                        }, NavigationContext)).ToList());
                                    }
                                }

                                HazardList.Add(_hazard);

                                // Selection moves to the first row rather than the new one, and
                                // the SelectionMessage carries the navigation context ID, or null
                                // when there is no context.
                                HazardList.SelectedItem = HazardList.FirstOrDefault();

                                Messenger.Default.Send<SelectionMessage<HazardsDetailViewModel>>(new SelectionMessage<HazardsDetailViewModel>(HazardList.SelectedItem,
                                    NavigationContext != null ? NavigationContext.ID : null, null));
                            }
                        }
                        else
                        {
                            // Edits are matched by HazardNo; when no row matches, nothing in the
                            // list changes.
                            var _changedHazard = HazardList.Where(x => x.HazardNo == _hazard.HazardNo).FirstOrDefault();

                            if (_changedHazard != null)
                            {
                                // Fields are copied onto the existing row so the instance already
                                // held by the list and its bindings updates in place instead of
                                // being replaced.
                                _changedHazard.Entity = _hazard.Entity;
                                _changedHazard.HazardActiveStatus = _hazard.HazardActiveStatus;
                                _changedHazard.HazardConsequences = _hazard.HazardConsequences;
                                _changedHazard.HazardControls = _hazard.HazardControls;
                                _changedHazard.HazardDescription = _hazard.HazardDescription;
                                _changedHazard.HazardLikelihoodDescription = _hazard.HazardLikelihoodDescription;
                                _changedHazard.HazardLikelihoodId = _hazard.HazardLikelihoodId;
                                _changedHazard.HazardNo = _hazard.HazardNo;
                                _changedHazard.HazardRiskFactor = _hazard.HazardRiskFactor;
                                _changedHazard.HazardseverityDescription = _hazard.HazardseverityDescription;
                                _changedHazard.HazardSeverityId = _hazard.HazardSeverityId;
                                _changedHazard.ReportedBy = _hazard.ReportedBy;
                                _changedHazard.ReportedDate = _hazard.ReportedDate;
                                _changedHazard.RiskAssessmentVesselId = _hazard.RiskAssessmentVesselId;
                                _changedHazard.VesselId = _hazard.VesselId;
                                _changedHazard.RiskColor = _hazard.RiskColor;
                                _changedHazard.RiskCount = _hazard.RiskCount;
                                _changedHazard.InitialRiskColor = _hazard.InitialRiskColor;
                                // The row now shares the same further control measure list object
                                // as _hazard.
                                _changedHazard.FurtherControlMeasuresList = _hazard.FurtherControlMeasuresList;

                                if (_changedHazard.FurtherControlMeasuresList != null && _changedHazard.FurtherControlMeasuresList.Any())
                                {
                                    // Renumbered from the row's HazardNo, which was just copied
                                    // from the edited hazard, e.g. "2.1" and "2.2".
                                    _changedHazard.FurtherControlMeasuresList.ToList().ForEach(x => x.DecimalSerialNumber = _changedHazard.HazardNo.ToString() + "." + x.AdditionalControlRARNumber);

                                    SelectedFurtherControlMeasure = _changedHazard.FurtherControlMeasuresList.FirstOrDefault();
                                }

                                if (_hazard.Entity != null && _hazard.Entity.VesselHazardBookmarkDetails != null && _hazard.Entity.VesselHazardBookmarkDetails.Any())
                                {
                                    if (_hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))))
                                    {
                                        if (_changedHazard.SelectedOperationalManuals == null)
                                        {
                                            _changedHazard.SelectedOperationalManuals = new OperationalManualsCollectionViewModel(NavigationContext);
                                        }

                                        // Replaces the row's operational manuals with those of the
                                        // edited entity.
                                        _changedHazard.SelectedOperationalManuals.Reset();
                                        _changedHazard.SelectedOperationalManuals.AddRange(_hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail()
                                        {
                                            BklDocumentUrl = y.BklDocumentUrl,
                                            BklId = y.BklId,
                                            BklNumber = y.BklNumber,
                                            BklTitle = y.BklTitle,
                                            BklType = y.BklTitle
                                        }, NavigationContext)).ToList());
                                    }

                                    if (_hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCard))))
                                    {
                                        if (_changedHazard.SelectedSafetyCards == null)
                                        {
                                            _changedHazard.SelectedSafetyCards = new SafetyCardsCollectionViewModel(NavigationContext);
                                        }

                                        // Replaces the row's safety cards with those of the edited
                                        // entity.
                                        _changedHazard.SelectedSafetyCards.Reset();
                                        _changedHazard.SelectedSafetyCards.AddRange(_hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCard))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail()
                                        {
                                            BklDocumentUrl = y.BklDocumentUrl,
                                            BklId = y.BklId,
                                            BklNumber = y.BklNumber,
                                            BklTitle = y.BklTitle,
                                            BklType = y.BklTitle
                                        }, NavigationContext)).ToList());
                                    }
                                }
                            }
                        }

                        // Runs after both the new and the edit path, so the first row is
                        // reselected and broadcast even when nothing was added or matched.
                        HazardList.SelectedItem = HazardList.FirstOrDefault();

                        Messenger.Default.Send<SelectionMessage<HazardsDetailViewModel>>(new SelectionMessage<HazardsDetailViewModel>(HazardList.SelectedItem,
                            NavigationContext != null ? NavigationContext.ID : null, null));
                    }
                    else
                    {
                        // Handlers are attached only when the list is created here; an existing
                        // empty list keeps whatever handlers it already has.
                        if (HazardList == null)
                        {
                            HazardList = new WorkActivityHazardCollectionViewModel(NavigationContext);
                            HazardList.CollectionChanged += HazardList_CollectionChanged;
                            HazardList.SelectedItemChanged += SelectedItemChanged;
                        }

                        // With an empty list only a new hazard is added; a hazard with a non-zero
                        // HazardNo is ignored here.
                        if (_hazard.HazardNo == 0)
                        {
                            if (HazardList != null)
                            {
                                // The first hazard always starts numbering at HazardNo 1 and
                                // SerialNumber 1, so its measures become "1.x".
                                _hazard.HazardNo = 1;
                                _hazard.SerialNumber = 1;
                                _hazard.IsHazardVisible = true;

                                if (_hazard.FurtherControlMeasuresList != null && _hazard.FurtherControlMeasuresList.Any())
                                {
                                    _hazard.FurtherControlMeasuresList.ToList().ForEach(x => x.DecimalSerialNumber = _hazard.HazardNo.ToString() + "." + x.AdditionalControlRARNumber);

                                    SelectedFurtherControlMeasure = _hazard.FurtherControlMeasuresList.FirstOrDefault();
                                }

                                if (_hazard.Entity != null && _hazard.Entity.VesselHazardBookmarkDetails != null && _hazard.Entity.VesselHazardBookmarkDetails.Any())
                                {
                                    if (_hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))))
                                    {
                                        if (_hazard.SelectedOperationalManuals == null)
                                        {
                                            _hazard.SelectedOperationalManuals = new OperationalManualsCollectionViewModel(NavigationContext);
                                        }

                                        _hazard.SelectedOperationalManuals.Reset();
                                        _hazard.SelectedOperationalManuals.AddRange(_hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.OperationalManual))).ToList().Select(y=> new BookmarkDetailViewModel(new BookmarkDetail()
                                        {
                                            BklDocumentUrl = y.BklDocumentUrl,
                                            BklId = y.BklId,
                                            BklNumber = y.BklNumber,
                                            BklTitle = y.BklTitle,
                                            BklType = y.BklTitle
                                        }, NavigationContext)).ToList());
                                    }

                                    if (_hazard.Entity.VesselHazardBookmarkDetails.Any(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCard))))
                                    {
                                        if (_hazard.SelectedSafetyCards == null)
                                        {
                                            _hazard.SelectedSafetyCards = new SafetyCardsCollectionViewModel(NavigationContext);
                                        }

                                        _hazard.SelectedSafetyCards.Reset();
                                        _hazard.SelectedSafetyCards.AddRange(_hazard.Entity.VesselHazardBookmarkDetails.Where(x => x.BklType.Equals(EnumsHelper.GetKeyValue(BookmarkType.SafetyCard))).ToList().Select(y => new BookmarkDetailViewModel(new BookmarkDetail()
                                        {
                                            BklDocumentUrl = y.BklDocumentUrl,
                                            BklId = y.BklId,
                                            BklNumber = y.BklNumber,
                                            BklTitle = y.BklTitle,
                                            BklType = y.BklTitle
                                        }, NavigationContext)).ToList());
                                    }
                                }

                                // Adding raises CollectionChanged, which updates the count and
                                // risks when the handler is attached.
                                HazardList.Add(_hazard);

                                HazardList.SelectedItem = HazardList.FirstOrDefault();
                            }
                        }
                    }

                    // Runs after every path, including ones where the hazard was not added, and
                    // only when a vessel id is known.
                    if (_hazard.Entity != null && _hazard.Entity.AdditionalControlMeasureDetails != null && _hazard.Entity.AdditionalControlMeasureDetails.Any() && !string.IsNullOrEmpty(_vesselId))
                    {
                        _hazard.Entity.AdditionalControlMeasureDetails.ToList().ForEach(x =>
                        {
                            x.VesselId = _vesselId;
                        });
                    }
                }

                // Runs even when the message carried no entity, so totals are refreshed on every
                // AddEditHazard message.
                CalculateAverageAndMaxRisk();

                RaiseCommandChanges();
            }
        }
        
        /// <summary>
        /// Maps a 1–6 count to a colour: 1–2 blue, 3–4 amber, 5–6 red. Any other value, such as 0
        /// or 7, falls to the default blue; e.g. 4 gives Amber.
        /// </summary>
        private KPI GetColorBrush(int count)
        {
            switch (count)
            {
                case 1:
                case 2:
                    return KPI.Blue_Normal;
                case 3:
                case 4:
                    return KPI.Amber;
                case 5:
                case 6:
                    return KPI.Red_Fail;
                default:
                    return KPI.Blue_Normal;
            }
        }

        /// <summary>
        /// Needs only a selected row; EditHazard checks further conditions before navigating.
        /// </summary>
        private bool CanEditHazard()
        {
            if (HazardList != null && HazardList.SelectedItem != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless the selected row has an entity; it passes that entity and _vesselId
        /// to the risk manager's add/edit hazard navigation.
        /// </summary>
        private void EditHazard()
        {
            if (HazardList != null && HazardList.Any() && HazardList.SelectedItem != null && HazardList.SelectedItem.Entity != null)
            {
                VMService.ModuleNavigationService.RiskManager.NavigationRiskManagerBrowseAddEditHazard(base.NavigationContext, _vesselId, null, HazardList.SelectedItem.Entity, null, "SaveRiskAssesssmentPopup");
            }
        }

        /// <summary>
        /// Public so the wizard can re-query both commands; reading the command properties creates
        /// them on first use.
        /// </summary>
        public void RaiseCommandChanges()
        {
            if (AddHazardCommand != null)
            {
                AddHazardCommand.RaiseCanExecuteChanged();
            }

            if (EditHazardCommand != null)
            {
                EditHazardCommand.RaiseCanExecuteChanged();
            }
        }

        private void HazardListChanged(WorkActivityDetailViewModel selectedWorkActivity)
        {
            //#55820 - Refresh hazard list on Tab Change
            HazardListType = true;

            // Each work-activity change first switches the view to active hazards, so the list
            // always reopens on the active filter.
            if (selectedWorkActivity != null)
            {
                if (HazardList == null)
                {
                    // A new list is loaded for SharedObject.WorkActivityId and gets its change and
                    // selection handlers here.
                    HazardList = new WorkActivityHazardCollectionViewModel(NavigationContext, SharedObject.WorkActivityId);
                    HazardList.CollectionChanged += HazardList_CollectionChanged;
                    HazardList.SelectedItemChanged += SelectedItemChanged;
                }
                else
                {
                    // An existing list is emptied, pointed at the newly selected activity and
                    // refreshed, then its handlers are attached.
                    HazardList.CleanupItems();
                    HazardList.Clear();

                    HazardList.WorkActivityId = selectedWorkActivity.ActivityId;
                    HazardList.Refresh();

                    HazardList.SelectedItemChanged += SelectedItemChanged;

                    HazardList.CollectionChanged += HazardList_CollectionChanged;
                }
            }
            //#55623 - Clear hazard list when Activity Description not selected
            else
            {
                // With no activity selected the list is emptied and cleaned up but the reference
                // is kept, so later messages still find a non-null HazardList.
                if (HazardList != null)
                {
                    HazardList.CleanupItems();
                    HazardList.Clear();
                    HazardList.Cleanup();

                    //#54181, 54182, 54183
                    MaxRisk.RiskFactor = 0;
                    // Zeroed here because the empty list makes HazardList_CollectionChanged skip
                    // the recalculation.
                    AverageRisk = 0;
                }

                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Copies the current hazard entities into SharedObject's entity, replacing its earlier
        /// contents; with an empty or missing list nothing is changed, so earlier details stay.
        /// </summary>
        public void SetSaveData()
        {
            // Clearing before AddRange keeps a hazard from being saved twice when this runs more
            // than once.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.VesselAssessmentHazardDetails != null && HazardList != null && HazardList.Any())
            {
                SharedObject.Entity.VesselAssessmentHazardDetails.Clear();
                SharedObject.Entity.VesselAssessmentHazardDetails.AddRange(HazardList.ToList().Select(x => x.Entity).ToList());
            }
            else if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.VesselAssessmentHazardDetails == null && HazardList != null && HazardList.Any())
            {
                // Creates the target list when the entity has none, then fills it the same way.
                SharedObject.Entity.VesselAssessmentHazardDetails = new System.Collections.Generic.List<HazardsDetail>();
                SharedObject.Entity.VesselAssessmentHazardDetails.AddRange(HazardList.ToList().Select(x => x.Entity).ToList());
            }
        }

        /// <summary>
        /// Attached only where the list is created or reloaded by the message handlers, so the list
        /// built in Initialise does not update counts on change until then.
        /// </summary>
        private void HazardList_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventOccurred)
        {
            // On an empty list the count and risks are left as they were; callers that empty the
            // list reset them themselves.
            if (HazardList != null && HazardList.Any())
            {
                //#54198 - Incorrect count
                HazardListCount = HazardList.Where(x => x.IsHazardVisible).Count();
                CalculateAverageAndMaxRisk();
            }

            RaiseCommandChanges();
        }

        //#56815 - Create another method to handle update risk details.
        private void CalculateAverageAndMaxRisk()
        {
            // Collects the risk digit of each active hazard, colours its risk, likelihood and
            // severity, then derives MaxRisk and AverageRisk from those digits; inactive hazards
            // are left out of both totals.
            List<int> riskCountList = new List<int>();

            if (HazardList != null && HazardList.Any())
            {
                foreach (var item in HazardList)
                {
                    if (item.HazardActiveStatus)
                    {
                        // Only the first character of each description is parsed, so every active
                        // hazard's risk, likelihood and severity text must start with a digit; a
                        // null, empty or non-digit start throws. Example: "3. Medium Risk" yields
                        // 3 and Amber.
                        Int16 riskFactorCount = Convert.ToInt16(item.HazardRiskFactor.Substring(0, 1));
                        item.RiskColor = GetRiskColor(riskFactorCount);

                        //#56815, 56790
                        riskCountList.Add(riskFactorCount);

                        Int16 likelihoodCount = Convert.ToInt16(item.HazardLikelihoodDescription.Substring(0, 1));
                        item.LikelihoodColor = GetRiskColor(likelihoodCount);

                        Int16 severityCount = Convert.ToInt16(item.HazardseverityDescription.Substring(0, 1));
                        item.SeverityColor = GetRiskColor(severityCount);
                    }

                    // Set for every row, active or not: the initial risk shows only when it
                    // differs from the current risk count.
                    if (!(item.InitialRiskCount == item.RiskCount))
                    {
                        item.IsInitialRiskVisible = true;
                    }
                    else
                    {
                        item.IsInitialRiskVisible = false;
                    }
                }
            }

            decimal averageRiskCount = 0;

            // Reset before the totals so an empty list or a list with no active hazards ends with
            // AverageRisk 0.
            AverageRisk = 0;

            //#56815 - Max Residual Risk
            if (MaxRisk != null)
            {
                // MaxRisk is reset to 0 with the colour for 0, which GetRiskColor maps to blue.
                MaxRisk.RiskFactor = 0;
                MaxRisk.RiskFactorColor = GetRiskColor(MaxRisk.RiskFactor);
            }

            // Example: active risks [3, 2, 5] give MaxRisk 5 coloured red, a sum of 10 and
            // AverageRisk 10 / 3 ≈ 3.33 as a decimal.
            if (riskCountList != null && riskCountList.Any() && MaxRisk != null)
            {
                MaxRisk.RiskFactor = riskCountList.Max();

                MaxRisk.RiskFactorColor = GetRiskColor(MaxRisk.RiskFactor);

                foreach (var item in riskCountList)
                {
                    averageRiskCount = averageRiskCount + (item);
                }

                // A sum of zero can occur only when every digit is 0, and then AverageRisk stays
                // at the 0 set above.
                if (averageRiskCount != 0)
                {
                    AverageRisk = averageRiskCount / riskCountList.Count;
                }
            }
        }

        /// <summary>
        /// Broadcasts the newly selected row through a SelectionMessage tagged with the navigation
        /// context ID and keeps the detail panel visible.
        /// </summary>
        private void SelectedItemChanged()
        {
            if (HazardList != null && HazardList.Any() && HazardList.SelectedItem != null)
            {
                var item = HazardList.SelectedItem;

                DetailsView.IsVisible = true;

                if (DetailsView != null)
                {
                    DetailsView.IsVisible = true;
                }

                Messenger.Default.Send<SelectionMessage<HazardsDetailViewModel>>(new SelectionMessage<HazardsDetailViewModel>(item,
                                    NavigationContext != null ? NavigationContext.ID : null, null));
            }

            //#54199 - Hazard removal not permanent
            RaiseCommandChanges();
        }

        /// <summary>
        /// Same 1–6 mapping as GetColorBrush; values outside that range, including the 0 MaxRisk
        /// starts with, give blue.
        /// </summary>
        private KPI GetRiskColor(int _riskFactor)
        {
            if (_riskFactor > 0 && _riskFactor < 7)
            {
                switch (_riskFactor)
                {
                    case 1:
                    case 2:
                        return KPI.Blue_Normal;
                    case 3:
                    case 4:
                        return KPI.Amber;
                    case 5:
                    case 6:
                        return KPI.Red_Fail;
                }
            }

            //#56800 - Average and Maximum Residual Risk.
            return KPI.Blue_Normal;
        }

        /// <summary>
        /// Opens the add/edit hazard view with an empty id and no entity, so it opens with no
        /// existing hazard passed in.
        /// </summary>
        private void AddHazard()
        {
            VMService.ModuleNavigationService.JobSafetyAnalysis.NavigationAddEditHazard(NavigationContext, string.Empty, null, null, "CreateJobView");
        }

        private bool CanAddHazard()
        {
            //#56866
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.ActivityDescription))
            {
                return true;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds MaxRisk, DetailsView, the context menu and an empty HazardList; the list
        /// created here has no change or selection handlers.
        /// </summary>
        public void Initialise()
        {
            MaxRisk = new ResidualRiskViewModel();

            DetailsView = new HazardDetailsViewModel(base.NavigationContext, true);

            MasterContextMenu = new SpecialisedObservableCollection<MenuItem>();
            // The Edit item shares EditHazardCommand, so it is enabled or disabled together with
            // the toolbar command.
            MasterContextMenu.Add(new MenuItem() { Label = "Edit Hazard", Command = EditHazardCommand, Icon = new ResourceIcon("EditGeometry") });

            HazardList = new WorkActivityHazardCollectionViewModel(NavigationContext);

            // DetailsView's menu items are appended after Edit Hazard; the HazardListType setter
            // relabels items from this combined menu.
            MasterContextMenu.AddRange(DetailsView.ShowDetailsMenu.ToList());
        }

        /// <summary>
        /// Releases handlers and child view models in turn, then calls the base Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<WorkActivityDetailViewModel>(this, "WorkActivityChanged");
            Messenger.Default.Unregister<HazardsDetail>(this, "AddEditHazard");
            Messenger.Default.Unregister<string>(this, "SelectedWorkActivity");
            Messenger.Default.Unregister<string>(this, "ActivityDescription");
            
            if (SelectedFurtherControlMeasure != null)
            {
                SelectedFurtherControlMeasure.Cleanup();
                SelectedFurtherControlMeasure = null;
            }

            // Dropping the commands means a later read of AddHazardCommand or EditHazardCommand
            // builds a new command.
            if (_addHazardCommand != null)
            {
                _addHazardCommand = null;
            }

            if (_editHazardCommand != null)
            {
                _editHazardCommand = null;
            }

            if (_hazard != null)
            {
                _hazard = null;
            }

            if (DetailsView != null)
            {
                DetailsView.Cleanup();
                DetailsView = null;
            }

            if (HazardList != null)
            {
                // Handlers are detached before Clear so clearing does not run
                // HazardList_CollectionChanged or SelectedItemChanged against a step being torn
                // down.
                HazardList.CollectionChanged -= HazardList_CollectionChanged;
                HazardList.SelectedItemChanged -= SelectedItemChanged;
                HazardList.CleanupItems();
                HazardList.Clear();
                HazardList.Cleanup();
                HazardList = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (MaxRisk != null)
            {
                MaxRisk.Cleanup();
                MaxRisk = null;
            }

            if (MasterContextMenu != null)
            {
                // Menu items are cleaned up before the menu is cleared and released, the same
                // order used for HazardList.
                MasterContextMenu.CleanupItems();
                MasterContextMenu.Clear();
                MasterContextMenu.Cleanup();
                MasterContextMenu = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
