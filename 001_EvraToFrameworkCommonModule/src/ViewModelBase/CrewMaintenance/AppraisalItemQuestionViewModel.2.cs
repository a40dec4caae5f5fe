using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.AppraisalManagement;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{

    public class AppraisalItemQuestionViewModel : BaseEntityWrapper<AppraisalItemQuestion>
    {

        #region Read-write properties
        public String AihId
        {
            get { return (Entity != null) ? Entity.AihId : null; }
            set
            {
                // These entity setters have no Changing or Changed hooks. They are ignored when
                // Entity is null, and they raise PropertyChanged even when the value is unchanged.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AihId, value))
                    {
                        Entity.AihId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AihId);
                }
            }
        }

        public String AihId_Parent
        {
            get { return (Entity != null) ? Entity.AihId_Parent : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AihId_Parent, value))
                    {
                        Entity.AihId_Parent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AihId_Parent);
                }
            }
        }

        public String Title
        {
            get { return (Entity != null) ? Entity.Title : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public String SequenceNumber
        {
            get { return (Entity != null) ? Entity.SequenceNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }

        public Int32? SortOrder
        {
            get { return (Entity != null) ? Entity.SortOrder : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SortOrder, value))
                    {
                        Entity.SortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SortOrder);
                }
            }
        }

        public List<AppraisalItemDetail> AppraisalItemDetailList
        {
            get { return (Entity != null) ? Entity.AppraisalItemDetailList : null; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals compares list references here. Adding or removing items in the
                    // current list neither marks dirty nor raises PropertyChanged; only assigning
                    // a different list instance does.
                    if (!object.Equals(Entity.AppraisalItemDetailList, value))
                    {
                        Entity.AppraisalItemDetailList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalItemDetailList);
                }
            }
        }

        public Boolean? IsDeleted
        {
            get { return (Entity != null) ? Entity.IsDeleted : null; }
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        public String Description
        {
            get { return (Entity != null) ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }

        private string _parentSectionId;
        private List<AppraisalItemDetailViewModel> _scaleList;

        /// <summary>
        /// ParentSectionId, ScaleList, Columns, IsEditMode, IsViewMode and SelectedScaleType live
        /// only here and never mark dirty.
        /// </summary>
        public string ParentSectionId
        {
            get { return _parentSectionId; }
            set { Set(() => ParentSectionId, ref _parentSectionId, value); }
        }

        public List<AppraisalItemDetailViewModel> ScaleList
        {
            get { return _scaleList; }
            set { Set(() => ScaleList, ref _scaleList, value); }
        }

        String _parentLevel;

        /// <summary>
        /// Not stored on the entity, yet a real change still marks the view model dirty. It is
        /// validated as the required section.
        /// </summary>
        public String ParentLevel
        {
            get => _parentLevel;
            set
            {
                if (Set(() => ParentLevel, ref _parentLevel, value))
                    AddConditionalIsDirty();
            }
        }

        bool _isEditMode;
        /// <summary>
        /// Invoked after comment edits and after tick changes, and set to null in Cleanup.
        /// </summary>
        public Action IsCompleteChecked;

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }

        List<ViewModel.Data.ScaleGenericColumn> _columns;
        public List<ViewModel.Data.ScaleGenericColumn> Columns
        {
            get => _columns;
            set
            {
                Set(() => Columns, ref _columns, value);
            }
        }

        bool _isViewMode;
        public bool IsViewMode
        {
            get => _isViewMode;
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        String _comments;

        /// <summary>
        /// Marks dirty only when the text really changes, but IsCompleteChecked is invoked on every
        /// assignment, even an equal one.
        /// </summary>
        public String Comments
        {
            get => _comments;
            set
            {
                if (Set(() => Comments, ref _comments, value))
                    AddConditionalIsDirty();
                
                IsCompleteChecked?.Invoke();
            }
        }

        bool _canEditComment;

        public bool CanEditComment
        {
            get => _canEditComment;
            set
            {
                Set(() => CanEditComment, ref _canEditComment, value);
            }
        }

        string _selectedScaleType;
        public string SelectedScaleType
        {
            get => _selectedScaleType;
            set { Set(() => SelectedScaleType, ref _selectedScaleType, value);}
        }
        #endregion

        #region ctor
        public AppraisalItemQuestionViewModel(AppraisalItemQuestion entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public AppraisalItemQuestionViewModel(AppraisalItemQuestion entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public AppraisalItemQuestionViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public AppraisalItemQuestionViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalItemQuestion(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Registers no validations.
        /// </summary>
        public AppraisalItemQuestionViewModel()
        {
        }

        private void OnInitialised()
        {
            CreateValidations();
        }

        private void OnIsDeletedChanged()
        {

        }

        private void OnIsDeletedChanging(ref Boolean? value)
        {
        }

        private void OnDescriptionChanged()
        {

        }

        private void OnDescriptionChanging(ref String value)
        {
        }

        private void CreateValidations()
        {
            // A null, empty or whitespace Title or ParentLevel fails. The Title message calls it a
            // name.
            AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Title) ? "Name cannot be blank." : null);
            AddPropertyValidation(() => ParentLevel, () => string.IsNullOrWhiteSpace(ParentLevel) ? "Section cannot be blank." : null);
        }

        /// <summary>
        /// Columns must be set before this call. Call it once per Columns list, because each call
        /// adds another subscription and the handler then runs once per subscription. Columns
        /// assigned later are not wired, and Cleanup detaches only the list held at that time.
        /// </summary>
        public void SetColumnActions()
        {
            Columns.ForEach(x => x.OnCheckedChange += RaiseOnCheckChanged);
        }

        /// <summary>
        /// Runs on every tick or untick of any column. It first clears Comments, which marks dirty
        /// if they held text and also invokes IsCompleteChecked, so that callback runs twice per
        /// change. A ticked column stays enabled and the others are locked until it is unticked.
        /// For example, with three columns, column 2 ticked and not in view mode, IsEnabled becomes
        /// false, true, false; after unticking, all three are true; in view mode all are false.
        /// </summary>
        void RaiseOnCheckChanged()
        {
            Comments = "";
            Columns.ForEach(x => x.IsEnabled = x.IsChecked && !IsViewMode);

            if (Columns.All(x => !x.IsChecked))
            {
                Columns.ForEach(x => x.IsEnabled = !IsViewMode);
            }

            // Comments can be edited only while some column is ticked and the form is not
            // read-only.
            if (Columns.Any(x => x.IsChecked))
            {
                CanEditComment = !IsViewMode;
            }
            else
            {
                CanEditComment = false;
            }
            IsCompleteChecked?.Invoke();
            AddConditionalIsDirty();
        }

        #endregion

        /// <summary>
        /// Handlers are detached before the list is cleared, so column objects kept elsewhere no
        /// longer call back into this view model. Clear empties the list objects themselves, so any
        /// other holder of the same ScaleList or Columns instance sees them empty.
        /// </summary>
        public override void Cleanup()
        {

            if(ScaleList != null)
            {
                ScaleList.Clear();
                ScaleList = null;
            }
            if (IsCompleteChecked != null)
                IsCompleteChecked = null;

            if (_columns != null)
            {
                _columns.ForEach(x => x.OnCheckedChange -= RaiseOnCheckChanged);
                _columns.Clear();
                _columns = null;
            }
            base.Cleanup();
        }
    }
}
