/*
 * Base model for a card on the port planning task board: it extends the Telerik task board card
 * and implements the drag-drop behavior interface, so each card decides how it is dragged and
 * dropped. It holds display data (status, module name, tag colour) and four commands that are
 * created on first use and bound to virtual actions and can-execute checks, which default to doing
 * nothing and returning true. Protected helpers let subclasses read the dragged card's state and
 * the target column's group name, and check whether a move goes one step along Future → Review →
 * Planned → Current. The drop-down menu exists only after InitialiseCardDropDownButtons is called,
 * and it is built from the delete and postpone flags given to the constructors.
 */
using GalaSoft.MvvmLight.Command;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Telerik.Windows.Controls.TaskBoard;
using Telerik.Windows.DragDrop.Behaviors;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortPlanningTaskBoardCardModel : TaskBoardCardModel, IDragDropBehavior<DragDropState>
    {
        private bool _hasDeleteButton;
        private bool _hasPostponeButton;
        private List<MenuItem> _cardDropDownButtons = null;
        /// <summary>
        /// Cards start visible.
        /// </summary>
        private bool _isModuleVisible = true;

        private RelayCommand _openLinkCommand;
        private RelayCommand _openModuleCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _postponeCommand;

        /// <summary>
        /// These auto-properties raise no change notification, so later assignments are not pushed
        /// to bindings.
        /// </summary>
        public KPI StatusColor { get; set; }
        public string Status { get; set; }
        public string StatusShortCode { get; set; }
        public string ModuleName { get; set; }

        public Brush TagColor { get; set; }

        /// <summary>
        /// Raises the change notification only when the value actually changes.
        /// </summary>
        public bool IsModuleVisible
        {
            get => _isModuleVisible;
            set
            {
                if (value != _isModuleVisible)
                {
                    _isModuleVisible = value;
                    OnPropertyChanged(() => IsModuleVisible);
                }
            }
        }

        public List<MenuItem> CardDropDownButtons
        {
            get => _cardDropDownButtons;
            set
            {
                if (value != _cardDropDownButtons)
                {
                    _cardDropDownButtons = value;
                    OnPropertyChanged(() => CardDropDownButtons);
                }
            }
        }

        /// <summary>
        /// Evaluated on every read; this class raises its change notification only from
        /// InitialiseCardDropDownButtons.
        /// </summary>
        public bool HasCardDropDownButtons => CheckIfHasCardDropDownButtons();

        /// <summary>
        /// Each command binds to virtual methods, so subclasses supply the behaviour by overriding
        /// them rather than by replacing the commands.
        /// </summary>
        public RelayCommand OpenLinkCommand => _openLinkCommand ?? (_openLinkCommand = new RelayCommand(OpenLink, CanOpenLink));
        public RelayCommand OpenModuleCommand => _openModuleCommand ?? (_openModuleCommand = new RelayCommand(OpenModule, CanOpenModule));
        public RelayCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
        public RelayCommand PostponeCommand => _postponeCommand ?? (_postponeCommand = new RelayCommand(OpenPostPoneActivityDialog, CanPostPone));

        /// <summary>
        /// The constructors chain from module name and title, through State, to the button flags;
        /// the flags stay false unless given, and the four-argument overload leaves State unset.
        /// </summary>
        public PortPlanningTaskBoardCardModel(string moduleName, string title)
        {
            Title = title;
            ModuleName = moduleName;
        }

        public PortPlanningTaskBoardCardModel(string moduleName, string title, string state)
            : this(moduleName, title)
        {
            State = state;
        }

        public PortPlanningTaskBoardCardModel(string moduleName, string title, string state, bool hasDeleteButton, bool hasPostponeButton)
            : this(moduleName, title, state)
        {
            _hasDeleteButton = hasDeleteButton;
            _hasPostponeButton = hasPostponeButton;
        }

        public PortPlanningTaskBoardCardModel(string moduleName, string title, bool hasDeleteButton, bool hasPostponeButton)
            : this(moduleName, title)
        {
            _hasDeleteButton = hasDeleteButton;
            _hasPostponeButton = hasPostponeButton;
        }

        /// <summary>
        /// By default any drag may start and any drop is accepted; the drop, cancel and completion
        /// hooks do nothing here.
        /// </summary>
        public virtual bool CanStartDrag(DragDropState state)
        {
            return true;
        }
        public virtual bool CanDrop(DragDropState state)
        {
            return true;
        }
        public virtual void Drop(DragDropState state)
        {
        }
        public virtual void DragDropCanceled(DragDropState state)
        {
        }
        public virtual void DragDropCompleted(DragDropState state)
        {
        }
        /// <summary>
        /// Passes the dragged items through unchanged, or returns null when there is no state.
        /// </summary>
        public virtual IEnumerable CoerceDraggedItems(DragDropState state)
        {
            if (state != null)
            {
                return state.DraggedItems;
            }
            return null;
        }

        /// <summary>
        /// Casts every dragged item to this card type, which throws InvalidCastException for any
        /// other item, and returns the State of the first card.
        /// </summary>
        protected string GetStateValue(DragDropState state)
        {
            if (state != null && state.DraggedItems != null && state.DraggedItems.Cast<PortPlanningTaskBoardCardModel>().Any())
            {
                return state.DraggedItems.Cast<PortPlanningTaskBoardCardModel>().FirstOrDefault().State;
            }
            return null;
        }

        /// <summary>
        /// The target column's GroupName serves as the state id; this returns null when the state
        /// is not a column drag state or has no column or group name.
        /// </summary>
        protected string GetTargetStateId(DragDropState state)
        {
            if (state != null && state is TaskBoardColumnDragDropState && ((TaskBoardColumnDragDropState)state).TargetColumn != null && ((TaskBoardColumnDragDropState)state).TargetColumn.GroupName != null)
            {
                return ((TaskBoardColumnDragDropState)state).TargetColumn.GroupName;
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the target is the stage directly after the source in Future →
        /// Review → Planned → Current. Example: Future to Review is true, Future to Planned is
        /// false, and any move from Current or from an unknown id is false.
        /// </summary>
        protected bool IsTargetStateBeforeTheCurrentState(string sourceId, string targetId)
        {
            if(sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.Future))
            {
                return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.Review);
            }
            else if(sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.Review))
            {
                return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned);
            }
            else if (sourceId == EnumsHelper.GetKeyValue(PortPlanningStatus.Planned))
            {
                return targetId == EnumsHelper.GetKeyValue(PortPlanningStatus.Current);
            }
            return false;
        }

        /// <summary>
        /// Assigns the field directly, bypassing the property setter, so both notifications are
        /// raised explicitly below. Postpone is added before Delete, and reading the command
        /// properties here creates those commands.
        /// </summary>
        protected void InitialiseCardDropDownButtons()
        {
            _cardDropDownButtons = new List<MenuItem>();

            MenuItem postPonedButtonItem = new MenuItem() { Command = PostponeCommand, ToolTip = "Postpone To Future Port", Label = "Postpone To Future Port", Icon = null };
            MenuItem deleteButtonItem = new MenuItem() { Command = DeleteCommand, ToolTip = "Delete", Label = "Delete", Icon = null };

            if (_hasPostponeButton)
            {
                _cardDropDownButtons.Add(postPonedButtonItem);
            }

            if (_hasDeleteButton)
            {
                _cardDropDownButtons.Add(deleteButtonItem);
            }

            OnPropertyChanged(() => CardDropDownButtons);
            OnPropertyChanged(() => HasCardDropDownButtons);
        }

        /// <summary>
        /// Hides the menu for cards in the Future state even when buttons exist, and returns false
        /// before initialisation because the list is still null.
        /// </summary>
        protected virtual bool CheckIfHasCardDropDownButtons()
        {
            return State != EnumsHelper.GetKeyValue(PortPlanningStatus.Future) && CardDropDownButtons != null && CardDropDownButtons.Any();
        }

        /// <summary>
        /// The default hooks below allow every command and do nothing when it runs; subclasses
        /// override them.
        /// </summary>
        protected virtual bool CanOpenLink()
        {
            return true;
        }

        protected virtual void OpenLink()
        {
        }

        protected virtual bool CanOpenModule()
        {
            return true;
        }

        protected virtual void OpenModule()
        {
        }

        protected virtual bool CanDelete()
        {
            return true;
        }
        protected virtual void Delete()
        {
        }

        protected virtual bool CanPostPone()
        {
            return true;
        }
        protected virtual void OpenPostPoneActivityDialog()
        {
        }
    }
}
