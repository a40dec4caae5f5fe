/*
 * Wraps an appraisal question with its scale list and a row of scale check columns. When a
 * column's check changes, RaiseOnCheckChanged clears the comment, re-enables or locks the columns,
 * sets whether the comment can be edited and notifies the owner through IsCompleteChecked. View
 * mode turns every column and the comment read-only. Cleanup detaches the column handlers and
 * clears the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.AppraisalManagement;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance
{
    public partial class AppraisalItemQuestionViewModel : BaseEntityWrapper<AppraisalItemQuestion>
    {
        #region Fields

        private string _parentSectionId;
        private List<AppraisalItemDetailViewModel> _scaleList;
        private string _parentLevel;
        private bool _isEditMode;
        private List<ScaleGenericColumn> _columns;
        private bool _isViewMode;
        private string _comments;
        private bool _canEditComment;
        private string _selectedScaleType;

        #endregion
        #region Properties Only
        public int? SortOrder
        {
            get
            {
                return Entity?.SortOrder;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.SortOrder, value))
                {
                    Entity.SortOrder = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => SortOrder);
            }
        }

        public bool? IsDeleted
        {
            get { return Entity?.IsDeleted; }
            set
            {
                if (Entity == null) return;
                OnIsDeletedChanging(ref value);
                if (!Equals(Entity.IsDeleted, value))
                {
                    Entity.IsDeleted = value;
                    AddConditionalIsDirty();
                    OnIsDeletedChanged();
                }
                RaisePropertyChanged(() => IsDeleted);
            }
        }
        #endregion
        #region Methods


        private void CreateValidations()
        {
            AddPropertyValidation(() => Title, () => string.IsNullOrWhiteSpace(Title) ? "Name cannot be blank." : null);
            AddPropertyValidation(() => ParentLevel, () => string.IsNullOrWhiteSpace(ParentLevel) ? "Section cannot be blank." : null);
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Set by the owner and called after each check change so it can recompute completion.
        /// </summary>
        public Action IsCompleteChecked;
        #endregion

        #region Private methods

        /// <summary>
        /// Any check change clears the comment text.
        /// </summary>
        private void RaiseOnCheckChanged()
        {
            Comments = "";
            // Checked columns stay enabled and unchecked ones are locked, so only one choice stays
            // open. For example, with A checked and B not, A is enabled and B is disabled.
            Columns.ForEach(x => x.IsEnabled = x.IsChecked && !IsViewMode);
            // When nothing is checked, all columns open again unless in view mode.
            if (Columns.All(x => !x.IsChecked))
            {
                Columns.ForEach(x => x.IsEnabled = !IsViewMode);
            }

            // check if any one of the checkbox in the row is selected
            if (Columns.Any(x => x.IsChecked))
            {
                // A comment can be edited only while a column is checked and the view is not
                // read-only.
                CanEditComment = !IsViewMode;
            }
            else
            {
                CanEditComment = false;
            }
            if (IsCompleteChecked != null)
            {
                IsCompleteChecked();
            }
            AddConditionalIsDirty();
        }
        #endregion

        public override void Cleanup()
        {
            if (ScaleList != null)
            {
                ScaleList.Clear();
                ScaleList = null;
            }
            if (IsCompleteChecked != null)
            {
                IsCompleteChecked = null;
            }
            if (_columns != null)
            {
                // Detaches RaiseOnCheckChanged from each column so the released columns no longer
                // call into this view model.
                _columns.ForEach(x => x.OnCheckedChange -= RaiseOnCheckChanged);
                _columns.Clear();
                _columns = null;
            }

            base.Cleanup();
        }
    }
}
