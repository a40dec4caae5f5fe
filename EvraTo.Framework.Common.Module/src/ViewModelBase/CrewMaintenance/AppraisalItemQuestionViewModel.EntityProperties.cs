/*
 * Wraps an appraisal item question entity for data binding. Entity-backed properties read through
 * to the wrapped Entity and write to it only when an entity is present; a real change marks the
 * wrapper dirty through AddConditionalIsDirty. Those setters raise change notification even when
 * the value is unchanged. The remaining properties hold view state in backing fields through
 * MvvmLight's Set, which notifies only on change, and only ParentLevel and Comments also mark
 * dirty. Constructors hand the base an entity and dirty-tracking flag, then build validations.
 */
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

    public partial class AppraisalItemQuestionViewModel : BaseEntityWrapper<AppraisalItemQuestion>
    {

        #region Read-write properties
        public String AihId
        {
            // The getter yields null when no entity is wrapped, so bindings see an empty value
            // instead of failing.
            get { return (Entity != null) ? Entity.AihId : null; }
            set
            {
                // With no entity the setter does nothing at all, not even raising change
                // notification.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning identical text skips dirty marking, while the notification below
                    // still fires.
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

        public List<AppraisalItemDetail> AppraisalItemDetailList
        {
            get { return (Entity != null) ? Entity.AppraisalItemDetailList : null; }
            set
            {
                if (Entity != null)
                {
                    // For a List, object.Equals compares references. A different list with the
                    // same items counts as a change and marks dirty, but adding to or removing
                    // from the current list does not.
                    if (!object.Equals(Entity.AppraisalItemDetailList, value))
                    {
                        Entity.AppraisalItemDetailList = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AppraisalItemDetailList);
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
                    // The changing hook receives the value by ref and may replace it before the
                    // comparison. The changed hook runs only after a real change, once dirty
                    // marking is done.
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

        public String ParentLevel
        {
            get => _parentLevel;
            set
            {
                // Set returns true only when the stored value differs, so dirty marking follows
                // real changes only. This value lives in a backing field and is not written to the
                // entity.
                if (Set(() => ParentLevel, ref _parentLevel, value))
                    AddConditionalIsDirty();
            }
        }

        public bool IsEditMode
        {
            get => _isEditMode;
            set
            {
                Set(() => IsEditMode, ref _isEditMode, value);
            }
        }
        public List<ViewModel.Data.ScaleGenericColumn> Columns
        {
            get => _columns;
            set
            {
                Set(() => Columns, ref _columns, value);
            }
        }
        public bool IsViewMode
        {
            get => _isViewMode;
            set { Set(() => IsViewMode, ref _isViewMode, value); }
        }

        public String Comments
        {
            get => _comments;
            set
            {
                // Comments marks the wrapper dirty on change, although the text is kept in a
                // backing field rather than on the entity.
                if (Set(() => Comments, ref _comments, value))
                    AddConditionalIsDirty();
                
                // The completion callback runs after every assignment, changed or not, and is
                // skipped when no handler is attached.
                IsCompleteChecked?.Invoke();
            }
        }

        public bool CanEditComment
        {
            get => _canEditComment;
            set
            {
                Set(() => CanEditComment, ref _canEditComment, value);
            }
        }
        public string SelectedScaleType
        {
            get => _selectedScaleType;
            set { Set(() => SelectedScaleType, ref _selectedScaleType, value);}
        }
        #endregion

        #region ctor
        /// <summary>
        /// Delegates with isStartMarkingDirty set to true.
        /// </summary>
        public AppraisalItemQuestionViewModel(AppraisalItemQuestion entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument, where the
        /// new-entity constructor passes true. Validations are created only after the base
        /// constructor has finished.
        /// </summary>
        public AppraisalItemQuestionViewModel(AppraisalItemQuestion entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public AppraisalItemQuestionViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh AppraisalItemQuestion to wrap, so Entity is never null for instances
        /// built this way.
        /// </summary>
        public AppraisalItemQuestionViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new AppraisalItemQuestion(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// This constructor does not call OnInitialised, so CreateValidations is not run for
        /// instances created through it.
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

        /// <summary>
        /// Columns must be assigned before this call, or ForEach throws on null. Each call adds one
        /// more RaiseOnCheckChanged subscription per column, so calling it twice delivers each
        /// check change twice.
        /// </summary>
        public void SetColumnActions()
        {
            Columns.ForEach(x => x.OnCheckedChange += RaiseOnCheckChanged);
        }

        #endregion
    }
}
