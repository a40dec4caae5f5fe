/*
 * Holds one port planning task as a bindable view model: module id, name and sort order, item
 * number, title and description, due date, responsible rank, status with its KPI colour, state,
 * completion flag, user name and activity status. Every setter goes through the base Set helper
 * with a property expression. OpenLinkCommand runs the virtual OpenLink after asking the virtual
 * CanOpenLink, so each subclass decides where a task leads and when that is allowed.
 */
using System;

using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class CommonPortPlanningTaskItem : BaseViewModel
    {
        /// <summary>
        /// Builds an item without a navigation context; the overload below passes a context to the
        /// base class.
        /// </summary>
        public CommonPortPlanningTaskItem()
        {
        }

        /// <summary>
        /// A port planning task in the given context.
        /// </summary>
        public CommonPortPlanningTaskItem(INavigationContext context) : base(context)
        {
        }

        #region Fields
        private string _moduleId;
        private string _moduleName;
        private string _itemNo;
        private string _title;
        private string _description;
        private DateTime? _dueDate;
        private string _responsibleRankId;
        private string _responssibleRank;
        private string _statusId;
        private string _status;
        /// <summary>
        /// Nullable, so a task with no KPI colour can be told apart from every defined KPI value.
        /// </summary>
        private KPI? _statusColor;
        private string _stateId;
        private bool _isCompleted;
        private int _moduleSortOrder;
        private string _userName;
        private string _activityStatus;
        /// <summary>
        /// Filled on the first read of OpenLinkCommand, so every binding shares one command
        /// instance.
        /// </summary>
        private RelayCommand _openLinkCommand;
        #endregion

        #region Props

        /// <summary>
        /// Each setter gives Set a property expression rather than a string, so the name it passes
        /// stays tied to the property if that is renamed.
        /// </summary>
        public string ModuleId
        {
            get { return _moduleId; }
            set { Set(() => ModuleId, ref _moduleId, value); }
        }

        public string ModuleName
        {
            get { return _moduleName; }
            set { Set(() => ModuleName, ref _moduleName, value); }
        }


        public string ItemNo
        {
            get { return _itemNo; }
            set { Set(() => ItemNo, ref _itemNo, value); }
        }

        public string Title
        {
            get { return _title; }
            set { Set(() => Title, ref _title, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { Set(() => DueDate, ref _dueDate, value); }
        }

        public string ResponsibleRankId
        {
            get { return _responsibleRankId; }
            set { Set(() => ResponsibleRankId, ref _responsibleRankId, value); }
        }

        public string ResponsibleRank
        {
            get { return _responssibleRank; }
            set { Set(() => ResponsibleRank, ref _responssibleRank, value); }
        }

        public string StatusId
        {
            get { return _statusId; }
            set { Set(() => StatusId, ref _statusId, value); }
        }

        public string Status
        {
            get { return _status; }
            set { Set(() => Status, ref _status, value); }
        }

        public KPI? StatusColor
        {
            get { return _statusColor; }
            set { Set(() => StatusColor, ref _statusColor, value); }
        }


        public string StateId
        {
            get { return _stateId; }
            set { Set(() => StateId, ref _stateId, value); }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set { Set(() => IsCompleted, ref _isCompleted, value); }
        }

        /// <summary>
        /// A plain integer set by the caller; nothing in this class sorts by it.
        /// </summary>
        public int ModuleSortOrder
        {
            get { return _moduleSortOrder; }
            set { Set(() => ModuleSortOrder, ref _moduleSortOrder, value); }
        }

        public string UserName
        {
            get { return _userName; }
            set { Set(() => UserName, ref _userName, value); }
        }


        public string ActivityStatus
        {
            get { return _activityStatus; }
            set { Set(() => ActivityStatus, ref _activityStatus, value); }
        }
        #endregion

        #region Commands 
        /// <summary>
        /// The command calls CanOpenLink before running OpenLink; both are virtual, so a subclass
        /// changes what the command does without replacing the command.
        /// </summary>
        public RelayCommand OpenLinkCommand
        {
            get { return _openLinkCommand ?? (_openLinkCommand = new RelayCommand(OpenLink, CanOpenLink)); }
        }

        /// <summary>
        /// Opens the record the task points at; each kind of task knows where that is.
        /// </summary>
        protected virtual void OpenLink()
        {
        }

        /// <summary>
        /// A task item can open its link unless a subclass says otherwise.
        /// </summary>
        protected virtual bool CanOpenLink()
        {
            // The base default makes the command always executable, while the base OpenLink does
            // nothing when run, so a subclass that does not override OpenLink gets an enabled
            // command with no effect.
            return true;
        }
        #endregion
    }
}
