/*
 * Carries a close callback and the parent record, given by id and table kind, for which a form is
 * to be chosen. All three members are plain settable properties, and the single constructor fills
 * them.
 */
using EvraTo.DataServices.Shared.Enumerations.Common;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Forms.Data
{
    public class SelectFormViewModelParameters
    {
        private Action _closeAction;
        private string _parentId;
        private FormParentTable _parentTable;

        public Action CloseAction {
            get { return _closeAction; }
            set { _closeAction = value; }
        }
        public string ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        public FormParentTable ParentTable
        {
            get { return _parentTable; }
            set { _parentTable = value; }
        }

        /// <summary>
        /// No argument is checked, so parentId and closeAction are stored even when null.
        /// </summary>
        public SelectFormViewModelParameters(Action closeAction, string parentId, FormParentTable parentTable)
        {
            _closeAction = closeAction;
            _parentId = parentId;
            _parentTable = parentTable;
        }
    }

}
