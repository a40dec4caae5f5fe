/*
 * Bundles what the forms template view model needs to load forms either for one parent record or
 * for one grouping, together with a reload callback and a display name. Each constructor fills
 * only its own set of members, and the other set keeps default values. Which members are set
 * therefore shows which case applies.
 */
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data {
    public class FormsTemplateViewModelParameters {
        private Action _reloadAction;
        private FormAssignmentLight _formAssignment;
        private string _parentId;
        private FormParentTable _parentTable;

        private FormGroupLight _formGrouping;
        private string _groupingId;
        private FormGroupTable _groupTable;
        /// <summary>
        /// A public field, not a property; both constructors set it, and it is never null after
        /// construction.
        /// </summary>
        public string FormName;


        public Action ReloadAction {
            get { return _reloadAction; }
            set { _reloadAction = value; }
        }

        public FormAssignmentLight FormAssignment {
            get { return _formAssignment; }
            set { _formAssignment = value; }
        }

        public string ParentId {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public FormParentTable ParentTable {
            get { return _parentTable; }
            set { _parentTable = value; }
        }

        public FormGroupLight FormGrouping {
            get { return _formGrouping; }
            set { _formGrouping = value; }
        }

        public string GroupingId {
            get { return _groupingId; }
            set { _groupingId = value; }
        }

        public FormGroupTable GroupTable {
            get { return _groupTable; }
            set { _groupTable = value; }
        }

        /// <summary>
        /// Parent case: the grouping members stay null, and GroupTable keeps the enum's default
        /// value.
        /// </summary>
        public FormsTemplateViewModelParameters(Action reloadAction, FormAssignmentLight formAssignment, string parentId, FormParentTable parentTable) {
            _reloadAction = reloadAction;
            _formAssignment = formAssignment;
            _parentId = parentId;
            _parentTable = parentTable;
            // Falls back to "Form" when the assignment or its name is null; an empty name is kept
            // as it is.
            FormName = _formAssignment != null && _formAssignment.FormName != null ? _formAssignment.FormName : "Form";
        }

        /// <summary>
        /// Grouping case: the assignment and parent members stay unset.
        /// </summary>
        public FormsTemplateViewModelParameters(Action reloadAction, FormGroupLight formGrouping, string groupingId, FormGroupTable groupTable) {
            _reloadAction = reloadAction;
            _formGrouping = formGrouping;
            _groupingId = groupingId;
            _groupTable = groupTable;
            // Same fallback as the parent case, taken from the grouping's name.
            FormName = _formGrouping != null && _formGrouping.FormName != null ? _formGrouping.FormName : "Form";
        }
    }
}
