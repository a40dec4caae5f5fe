/*
 * Holds the training needs recommended during an appraisal and sets the add, edit and delete rules
 * for them against the current appraisal set. Add and edit both open the add-training view in the
 * crewing module with a start parameter built from SignOnDate, SignedOffDate, AfmId and
 * RatingList, so callers must set these first. Edit also passes the selected item's TndId,
 * TempTndId and entity. Edit and delete are allowed only for vessel-added items that belong to
 * this SetId or have no TndId yet. Confirmed deletes and selection changes notify the owner
 * through OnTrainingNeedsCollectionChanged, which Cleanup detaches.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.AppraisalMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.OnboardCrewing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.AppraisalSystem
{
    public partial class RecommendedTrainingCollections : BaseEntityCollection<AppraisalTrainingNeedsViewModel>
    {
        /// <summary>
        /// Public callback the owner sets, invoked after a confirmed delete and on every selection
        /// change.
        /// </summary>
        public Action OnTrainingNeedsCollectionChanged;
        private SpecialisedObservableCollection<AppraisalItemDetailsResponseViewModel> _ratingList;
        private string _setId;
        private DateTime _signOnDate;
        private DateTime _signedOffDate;
        private string _afmId;

        public RecommendedTrainingCollections() : base(Services.Default.NavigationContext.DesignContext())
        {
            // Sample rows are loaded only in design mode, so at run time the collection starts
            // empty.
            if (IsInDesignMode)
            {
                LoadDummyData();
            }
        }
        private void LoadDummyData()
        {
            AddRange(new[] {
                new AppraisalTrainingNeedsViewModel(){CourseName = "Shipsure Familiarisation",
                    CertificateName = "Other",RaisedOn = DateTime.Now.AddDays(-15),IsMandatory = true
                },
                new AppraisalTrainingNeedsViewModel(){CourseName = "VMS Ratings",
                    CertificateName = "Evrato Safety Management...",RaisedOn = DateTime.Now.AddDays(-14),IsMandatory = false
                }
            });
        }

        protected override void ExecuteAdd()
        {
            // Both ids and SetId are null because a new training need is being created rather than
            // an existing one opened.
            OnboardCrewingStartParameter param = new OnboardCrewingStartParameter()
            {
                TrainingId = null,
                CrewId = null,
                SetId = null,
                IsFromPerformance = true,
                SignOnDate = SignOnDate,
                SignedOffDate = SignedOffDate,
                AfmId = AfmId,
                SharedObject = RatingList
            };

            VMService.ModuleNavigationService.OnboardCrewing.
                  NavigateToAddTrainingView(NavigationContext, null, Parameter: param);
        }
        protected override bool CanDelete()
        {
            // Returns false when nothing is selected or when IsAddedByVessel is null or false.
            // Otherwise it returns true if the item's SetId equals this collection's SetId or its
            // TndId is blank. For example, with IsAddedByVessel true, item SetId "A" and
            // collection SetId "B", an empty TndId gives true while TndId "T1" gives false.
            return SelectedItem == null ? false : (SelectedItem.IsAddedByVessel.HasValue && SelectedItem.IsAddedByVessel.Value
                 ? SelectedItem.SetId == SetId || string.IsNullOrWhiteSpace(SelectedItem.TndId) : false);
        }

        protected override Task ExecuteDelete(AppraisalTrainingNeedsViewModel item)
        {
            DialogParameters param = new DialogParameters()
            {
                Content = "Are you sure you want to delete selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = value =>
                {
                    // Equals on the boxed value is true only for a boxed true, so a false or null
                    // dialog result leaves the item alone.
                    if (Equals(value, true))
                    {
                        // Items with a TndId are only flagged IsDeleted and stay in the
                        // collection, while items without one are removed outright.
                        if (item != null && !string.IsNullOrWhiteSpace(item.TndId))
                        {
                            item.IsDeleted = true;
                        }
                        else
                        {
                            Remove(item);
                        }
                        OnTrainingNeedsCollectionChanged?.Invoke();
                    }
                }
            };
            VMService.DialogService.Confirm(param);
            // Returns a task that is already complete, because the delete itself happens later in
            // the Closed callback.
            return Task.FromResult((AppraisalTrainingNeedsViewModel)null);
        }
        protected override void OnSelectedItemChanged()
        {
            // Notifies the owner first, then raises command changes so CanEdit and CanDelete can
            // be checked against the new selection.
            OnTrainingNeedsCollectionChanged?.Invoke();
            base.RaiseCommandChanges();
        }
        protected override bool CanEdit()
        {
            // Same rule as CanDelete: only vessel-added items in this SetId, or items without a
            // TndId, can be edited.
            return SelectedItem == null ? false : (SelectedItem.IsAddedByVessel.HasValue && SelectedItem.IsAddedByVessel.Value ?
                SelectedItem.SetId == SetId || string.IsNullOrWhiteSpace(SelectedItem.TndId) : false);
        }
        protected override void ExecuteEdit(AppraisalTrainingNeedsViewModel item)
        {
            // Unlike add, the ids come from SelectedItem, with TndId as TrainingId and TempTndId
            // as CrewId, and its entity is passed to the view; SetId stays null.
            OnboardCrewingStartParameter param = new OnboardCrewingStartParameter()
            {
                TrainingId = SelectedItem.TndId,
                CrewId = SelectedItem.TempTndId,
                SetId = null,
                IsFromPerformance = true,
                SignOnDate = SignOnDate,
                SignedOffDate = SignedOffDate,
                AfmId = AfmId,
                SharedObject = RatingList
            };

            VMService.ModuleNavigationService.OnboardCrewing.NavigateToAddTrainingView(NavigationContext, SelectedItem.Entity, param);
        }

        public override void Cleanup()
        {
            // Clearing the public callback drops the reference to the owner's handler before the
            // base cleanup runs.
            if (OnTrainingNeedsCollectionChanged != null)
            {
                OnTrainingNeedsCollectionChanged = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Passed as the SharedObject of the navigation parameter on both add and edit.
        /// </summary>
        public SpecialisedObservableCollection<AppraisalItemDetailsResponseViewModel> RatingList
        {
            get { return _ratingList; }
            set
            {
                _ratingList = value;
                RaisePropertyChanged(() => RatingList);
            }
        }

        /// <summary>
        /// Compared with each item's SetId in CanEdit and CanDelete; setting it does not raise
        /// command changes on its own.
        /// </summary>
        public string SetId
        {
            get { return _setId; }
            set
            {
                _setId = value;
                RaisePropertyChanged(() => SetId);
            }
        }

        /// <summary>
        /// The sign-on and sign-off dates and AfmId are only forwarded into the add and edit
        /// navigation parameters.
        /// </summary>
        public DateTime SignOnDate
        {
            get { return _signOnDate; }
            set
            {
                _signOnDate = value;
                RaisePropertyChanged(() => SignOnDate);
            }
        }

        public DateTime SignedOffDate
        {
            get { return _signedOffDate; }
            set
            {
                _signedOffDate = value;
                RaisePropertyChanged(() => SignedOffDate);
            }
        }

        public string AfmId
        {
            get { return _afmId; }
            set
            {
                _afmId = value;
                RaisePropertyChanged(() => AfmId);
            }
        }
    }
}
