/*
 * A view model for one task breakdown record of a management-of-change library and the tree of
 * subtasks under it, each subtask being another instance of this class held in ChildDetail. On
 * construction, OnInitialised adds validation, builds child view models from the record's child
 * list, and fills the permit and checklist collections from the record's own lists. Property
 * setters write straight into the wrapped record and mark it dirty. Edits and selection events
 * travel up the tree through the ExternalChanges and OnSelectionChanged delegates that each parent
 * wires into its children. Before saving, SetChildForSave or GetDirtyItemsForSave write permits
 * and checklists back into the records, while the Copy methods build detached copies of a subtree;
 * Cleanup undoes the messenger registration and releases the collections.
 */
#region Namespace

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Newtonsoft.Json;

using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.MOCLibrary;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.ManagementOfChangeLibrary
{
    public partial class MOCLibraryTaskBreakDownDetailResponseViewModel : BaseEntityWrapper<MOCLibraryTaskBreakDownDetailResponse>
    {
        #region Constructor

        /// <summary>
        /// Backing field for IsGroupItemSelected; nothing else in this class reads or changes it.
        /// </summary>
        private bool _isGroupItemSelected = false;
        /// <summary>
        /// Shortcut for the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MOCLibraryTaskBreakDownDetailResponseViewModel(MOCLibraryTaskBreakDownDetailResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing record. OnInitialised turns each record in the record's ChildDetail
        /// list into a view model through AddChildren, and each of those runs OnInitialised in
        /// turn, so the whole subtree is built by this one call.
        /// </summary>
        public MOCLibraryTaskBreakDownDetailResponseViewModel( MOCLibraryTaskBreakDownDetailResponse entity, INavigationContext context, bool isStartMarkingDirty )
            : base( entity, context, false, isStartMarkingDirty, true )
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps a fresh, empty record. OnCreated runs before OnInitialised, so any values it puts
        /// on the record (a StaffTypeId, for example) are already there when OnInitialised reads
        /// them.
        /// </summary>
        public MOCLibraryTaskBreakDownDetailResponseViewModel( INavigationContext context, bool isStartMarkingDirty )
            : base( new MOCLibraryTaskBreakDownDetailResponse(), context, true, isStartMarkingDirty, true )
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs neither OnCreated nor OnInitialised. No validation is added, no messenger is
        /// registered, and ChildDetail, TaskPermits and CheckList stay null until an Initialise
        /// method or a setter creates them.
        /// </summary>
        public MOCLibraryTaskBreakDownDetailResponseViewModel()
        {

        }

        /// <summary>
        /// The selection callback is stored before OnInitialised runs. The wrapped record is new
        /// and has no children, so AddChildren adds none here.
        /// </summary>
        public MOCLibraryTaskBreakDownDetailResponseViewModel( INavigationContext context, Action<MOCLibraryTaskBreakDownDetailResponseViewModel> selectionChange )
            : base( new MOCLibraryTaskBreakDownDetailResponse(), context, false, true )
        {
            _selectionChangedAction = selectionChange;
            OnInitialised();
        }
        /// <summary>
        /// The constructor AddChildren uses for every child record. The callback is stored before
        /// OnInitialised, so the grandchildren that OnInitialised builds through AddChildren
        /// receive the same callback.
        /// </summary>
        public MOCLibraryTaskBreakDownDetailResponseViewModel( INavigationContext context, Action<MOCLibraryTaskBreakDownDetailResponseViewModel> selectionChange, MOCLibraryTaskBreakDownDetailResponse entity, bool isSetStarMarkDirty )
           : base( entity, context, isSetStarMarkDirty, true )
        {
            _selectionChangedAction = selectionChange;
            OnInitialised();
        }

        #endregion Constructor

        #region Overriden Method(s)
        public Func<DateTime, bool> ValidateEstimationDateWithProposedDate;
        public Func<DateTime, bool> ValidateEstimationDateWithEndDate;
        /// <summary>
        /// Set by the owner: the parent task (through AddChildren or CopyEditItems) or the screen
        /// holding the root. RaiseExternalChanges invokes it, and child tasks, permits and the
        /// checklist all call back into RaiseExternalChanges, so an edit deep in the tree reaches
        /// the root's handler.
        /// </summary>
        public Action ExternalChanges;
        /// <summary>
        /// Set by the parent to its own RaiseOnSelectionChanged, which forms a chain up to whatever
        /// handler the root was given. RaiseOnSelectionChanged is its only caller here.
        /// </summary>
        public Action OnSelectionChanged;

        /// <summary>
        /// Called with this task whenever IsTaskSelected changes for a leaf, or is assigned at all
        /// for a parent. AddChildren hands the same delegate to every child, so one callback serves
        /// the whole tree.
        /// </summary>
        private Action<MOCLibraryTaskBreakDownDetailResponseViewModel> _selectionChangedAction;
        /// <summary>
        /// Validates this task through the base class and its direct dirty children. Each child's
        /// Validate is this same override, so dirty tasks are checked at every depth, but a clean
        /// child is skipped together with everything under it.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if ( ChildDetail != null && ChildDetail.Any() )
            {
                var dirtyItems = ChildDetail.Where( x => x.IsDirty );

                if ( dirtyItems != null && dirtyItems.Any() )
                    dirtyItems.ToList().ForEach( child => isValid &= child.Validate() );
            }

            // The single & means base.Validate always runs, even when a child has already failed.
            return base.Validate() & isValid;
        }
        /// <summary>
        /// Only commands that have already been created are re-queried. Reading the backing fields
        /// avoids building a command through its lazy getter just to notify it. ToggleLinksCommand
        /// and OpenPermitsCommand are not re-queried here.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if ( _editPermitCommand != null )
                EditPermitCommand.RaiseCanExecuteChanged();

            if ( _linkCommand != null )
                LinkCommand.RaiseCanExecuteChanged();

            if ( _unlinkCommand != null )
                UnlinkCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Dirty means the record itself, any permit, the checklist or any of its items, or any
        /// descendant at any depth. For example, a clean root whose grandchild has one edited
        /// checklist item reports true.
        /// </summary>
        public bool IsTaskDirty()
        {
            return IsDirty || IsPermitsDirty() || IsCheckListDirty() || ( _childDetail != null && _childDetail.Any( child => child.IsTaskDirty() ) );
        }

        private bool IsPermitsDirty()
        {
            return _taskPermits != null && _taskPermits.Any( permit => permit.IsDirty );
        }

        /// <summary>
        /// Catches both a change to the checklist collection and an edit inside a single item.
        /// </summary>
        private bool IsCheckListDirty()
        {
            return _checkList != null && ( _checkList.IsDirty || _checkList.Any( check => check.IsDirty ) );
        }

        /// <summary>
        /// Appends deep copies of the given tasks to this task's ChildDetail. Each copy wraps a new
        /// record that holds only the listed fields, and copies of their own children are built
        /// recursively. The source tasks are left untouched.
        /// </summary>
        public void CopyChildren( List<MOCLibraryTaskBreakDownDetailResponseViewModel> childDetail )
        {
            InitialiseChildDetail();

            if ( childDetail != null && childDetail.Any() && _childDetail != null )
            {
                foreach ( var child in childDetail )
                {
                    // The new view model's constructor runs OnInitialised, which fills its
                    // TaskPermits from this record's TaskPermits. ToList makes a new list, but it
                    // holds the same permit records as the source. The initializer then replaces
                    // the checklist that OnInitialised built with CopyCheckList's copy.
                    var child_copy = new MOCLibraryTaskBreakDownDetailResponseViewModel( new MOCLibraryTaskBreakDownDetailResponse
                    {
                        TaskSequenceNumber = child.TaskSequenceNumber,
                        TaskDescription = child.TaskDescription,
                        StaffType = child.StaffType,
                        StaffTypeId = child.StaffTypeId,
                        ModId = child.ModId,
                        Comment = child.Comment,
                        MtdId = child.MtdId,
                        MtdIdParent = child.MtdIdParent,
                        TaskOrderSequence = child.TaskOrderSequence,
                        TaskPermits = ( child.Entity != null && child.Entity.TaskPermits != null && child.Entity.TaskPermits.Any() ) ? child.Entity.TaskPermits.ToList() : null,
                        TaskDocumentChecklist = ( child.Entity != null && child.Entity.TaskDocumentChecklist != null && child.Entity.TaskDocumentChecklist.Any() ) ? child.Entity.TaskDocumentChecklist.ToList() : null
                    }, NavigationContext )
                    {
                        OnSelectionChanged = RaiseOnSelectionChanged,
                        CheckList = CopyCheckList( child.CheckList, NavigationContext, child.CheckList?.OnChecklistAddedOrChanged )
                    };

                    // Recursion copies the full depth. A copy has no children until this call
                    // fills them.
                    if ( child.ChildDetail != null && child.ChildDetail.Any() )
                    {
                        child_copy.CopyChildren( child.ChildDetail.ToList() );
                    }

                    ChildDetail.Add( child_copy );
                }
            }
        }

        /// <summary>
        /// Returns a new checklist whose items wrap new records holding only the listed fields, so
        /// editing the copy does not touch the source records. The result is never null: a null or
        /// empty source gives an empty collection with the same handler attached.
        /// </summary>
        public static MOCLCheckListEditableCollection CopyCheckList( MOCLCheckListEditableCollection checkList, INavigationContext context, Action ExternalChanges = null )
        {
            if ( checkList != null && checkList.Any() )
            {
                var checklist_copy = new MOCLCheckListEditableCollection( context )
                {
                    OnChecklistAddedOrChanged = ExternalChanges
                };

                foreach ( var check in checkList )
                {
                    checklist_copy.Add( new MOCLibraryTaskDocumentChecklistResponseViewModel( new MOCLibraryTaskDocumentChecklistResponse
                    {
                        ChecklistDescription = check.ChecklistDescription,
                        ChecklistStatusId = check.ChecklistStatusId,
                        Description = check.Description,
                        IsDeleted = check.IsDeleted,
                        IsRequired = check.IsRequired,
                        MoaIdChecklist = check.MoaIdChecklist,
                        MtcId = check.MtcId,
                        MtdId = check.MtdId
                    }, context ) );
                }

                return checklist_copy;
            }
            else
            {
                // An empty collection still gets the handler, so items added later report changes
                // in the same way.
                return new MOCLCheckListEditableCollection( context )
                {
                    OnChecklistAddedOrChanged = ExternalChanges
                };
            }
        }

        /// <summary>
        /// Same shape as CopyChildren, but the copied record carries no permit or checklist lists.
        /// Permits are copied as new view models through CopyTaskPermits. Each copy also has its
        /// ExternalChanges wired to this task, so edits to the copies reach the same handler as
        /// edits to this task.
        /// </summary>
        public void CopyEditItems( List<MOCLibraryTaskBreakDownDetailResponseViewModel> childDetail )
        {
            InitialiseChildDetail();

            if ( childDetail != null && childDetail.Any() && _childDetail != null )
            {
                foreach ( var child in childDetail )
                {
                    // OnInitialised inside this constructor finds no permits or checklist on the
                    // record, so the lists set in the initializer are the only ones the copy
                    // holds.
                    var child_copy = new MOCLibraryTaskBreakDownDetailResponseViewModel( new MOCLibraryTaskBreakDownDetailResponse
                    {
                        TaskSequenceNumber = child.TaskSequenceNumber,
                        TaskDescription = child.TaskDescription,
                        StaffType = child.StaffType,
                        StaffTypeId = child.StaffTypeId,
                        ModId = child.ModId,
                        Comment = child.Comment,
                        MtdId = child.MtdId,
                        MtdIdParent = child.MtdIdParent,
                        TaskOrderSequence = child.TaskOrderSequence,
                    }, NavigationContext )
                    {
                        OnSelectionChanged = RaiseOnSelectionChanged,
                        TaskPermits = CopyTaskPermits( child.TaskPermits ),
                        CheckList = CopyCheckList( child.CheckList, NavigationContext, child.CheckList?.OnChecklistAddedOrChanged ),
                        ExternalChanges = RaiseExternalChanges
                    };

                    if ( child.ChildDetail != null && child.ChildDetail.Any() )
                    {
                        child_copy.CopyEditItems( child.ChildDetail.ToList() );
                    }

                    ChildDetail.Add( child_copy );
                }
            }
        }

        /// <summary>
        /// Copies each permit into a new record and view model. The copies are not given an
        /// ExternalChanges handler.
        /// </summary>
        private SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel> CopyTaskPermits( SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel> taskPermits )
        {
            if ( taskPermits != null && taskPermits.Any() )
            {
                var permits_copy = new SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel>( NavigationContext );

                foreach ( var permit in taskPermits )
                {
                    var permit_copy = new MOCLibraryTaskPermitResponse
                    {
                        AttachmentCount = permit.AttachmentCount,
                        IsDeleted = permit.IsDeleted,
                        MoaId = permit.MoaId,
                        MtdId = permit.MtdId,
                        MtpId = permit.MtpId,
                        PermitDescription = permit.PermitDescription,
                        PermitNumber = permit.PermitNumber,
                        PermitType = permit.PermitType,
                        RequestDate = permit.RequestDate,
                        RowIdentifier = permit.RowIdentifier,
                        ValidFromDate = permit.ValidFromDate,
                        ValidToDate = permit.ValidToDate
                    };

                    var permit_vm = new MOCLibraryTaskPermitResponseViewModel( permit_copy, NavigationContext );
                    permits_copy.Add( permit_vm );
                };

                return permits_copy;
            }

            // Null is returned for a null or empty source, so a copy may end up with TaskPermits
            // null. The next AddPermitsInEntity or AddPermit call then creates an empty list
            // through InitialiseTaskPermits.
            return null;
        }

        /// <summary>
        /// Prepares the whole subtree for saving as one nested record. Each task writes its permits
        /// and checklist into its own record, and the parent's record gets a fresh ChildDetail list
        /// holding the child records. When this task has no children, the record's existing
        /// ChildDetail list is left as it was.
        /// </summary>
        public void SetChildForSave()
        {
            AddPermitsInEntity();
            AddCheckListInEntity();

            if ( _childDetail != null && _childDetail.Any() && Entity != null )
            {
                // The list is rebuilt on every call, so running it twice does not add duplicate
                // child records.
                Entity.ChildDetail = new List<MOCLibraryTaskBreakDownDetailResponse>();
                foreach ( var child in _childDetail )
                {
                    Entity.ChildDetail.Add( child.Entity );
                    // A leaf child is not recursed into. Its own permits and checklist are
                    // written into its record directly.
                    if ( child.ChildDetail != null && child.ChildDetail.Any() )
                    {
                        child.SetChildForSave();
                    }
                    else
                    {
                        child.AddPermitsInEntity();
                        child.AddCheckListInEntity();
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites the record's checklist list only when at least one item has a blank MtcId,
        /// meaning it has never been saved. When it does, the list holds only the new, dirty or
        /// deleted items. Example: items A (saved, unchanged), B (saved, edited) and C (new) leave
        /// only B and C in the record. If A and B were the only items, the record's list would be
        /// left as it was.
        /// </summary>
        public void AddCheckListInEntity()
        {
            InitialiseCheckList();

            // InitialiseCheckList above ensures _checkList is not null, unless the record itself
            // is null.
            if ( Entity != null && _checkList != null && _checkList.Any( check => string.IsNullOrWhiteSpace( check.MtcId ) ) )
            {
                if ( Entity.TaskDocumentChecklist == null )
                {
                    Entity.TaskDocumentChecklist = new List<MOCLibraryTaskDocumentChecklistResponse>();
                }
                else
                {
                    Entity.TaskDocumentChecklist.Clear();
                }

                // Items keep their own record objects, so later edits to an item also show in the
                // record's list.
                Entity.TaskDocumentChecklist.AddRange( _checkList
                    .Where( check => ( string.IsNullOrWhiteSpace( check.MtcId ) || check.IsDirty ) || check.IsDeleted )
                    .Select( check => check.Entity ).ToList() );
            }
        }
        /// <summary>
        /// Rewrites the record's permit list whenever any permit is present, keeping only new,
        /// dirty or deleted permits. Example: permits P1 (saved, unchanged) and P2 (MtpId set,
        /// flagged deleted by Unlink) give a list holding just P2. With no permits at all, the
        /// record's list is left untouched.
        /// </summary>
        public void AddPermitsInEntity()
        {
            InitialiseTaskPermits();

            if ( Entity != null && TaskPermits != null && TaskPermits.Any() )
            {
                if ( Entity.TaskPermits == null )
                {
                    Entity.TaskPermits = new List<MOCLibraryTaskPermitResponse>();
                }
                else
                {
                    Entity.TaskPermits.Clear();
                }

                Entity.TaskPermits.AddRange( TaskPermits
                    .Where( check => ( string.IsNullOrWhiteSpace( check.MtpId ) || check.IsDirty ) || check.IsDeleted )
                    .Select( check => check.Entity ).ToList() );
            }
        }

        /// <summary>
        /// A null role clears both values. Both values go through the setters, so each one marks
        /// the task dirty if it changes, and then the owner is told once.
        /// </summary>
        private void OnSelectedRoleChanged()
        {
            VrtId = SelectedRole?.Identifier;
            VrtDescription = SelectedRole?.Description;
            RaiseExternalChanges();
        }

        /// <summary>
        /// The delegate is read at call time, not when it was wired. A child wired to this method
        /// therefore reaches whatever handler this task holds at the moment of the event.
        /// </summary>
        private void RaiseOnSelectionChanged()
        {
            if ( OnSelectionChanged != null )
            {
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Read at call time, like RaiseOnSelectionChanged. If a grandchild's permit changes, its
        /// RaiseExternalChanges calls the child's, which calls this task's, and so on up to the
        /// root's handler.
        /// </summary>
        private void RaiseExternalChanges()
        {
            if ( ExternalChanges != null )
            {
                ExternalChanges();
            }
        }
        /// <summary>
        /// Sets the selection flag directly, without the IsTaskSelected setter, so neither the
        /// selection callback nor the children are involved. The task is marked dirty only when the
        /// value differs, but the change notification is raised either way.
        /// </summary>
        public void ResetTaskAsynchronously( bool value )
        {
            if ( !object.Equals( _isTaskSelected, value ) )
                AddConditionalIsDirty();

            _isTaskSelected = value;
            RaisePropertyChanged( () => IsTaskSelected );
        }

        #endregion Overriden Method(s)
        /// <summary>
        /// Set once in OnInitialised from whether children exist. AddChild, AddChildren and the
        /// Copy methods called later do not update it.
        /// </summary>
        bool _isParent;
        private bool _isListServicesCalled;
        public bool IsParent
        {
            get
            {
                return _isParent;
            }
            set
            {
                Set( () => IsParent, ref _isParent, value );
            }
        }

        private bool _isTaskSelected;
        /// <summary>
        /// Parents and leaves behave differently. For a task with children, the flag is written and
        /// the callback fires on every assignment, even one that repeats the current value. For a
        /// leaf, both happen only when the value actually changes. In neither case does the flag
        /// spread to the children.
        /// </summary>
        public bool IsTaskSelected
        {
            get
            {
                return _isTaskSelected;
            }
            set
            {
                if ( ChildDetail != null && ChildDetail.Any() )
                {
                    ResetTaskAsynchronously( value );

                    if ( _selectionChangedAction != null )
                        _selectionChangedAction( this );
                }
                else
                {
                    if ( Set( () => IsTaskSelected, ref _isTaskSelected, value ) )
                    {
                        AddConditionalIsDirty();

                        if ( _selectionChangedAction != null )
                            _selectionChangedAction( this );
                    }
                }
            }
        }

        public bool IsGroupItemSelected
        {
            get
            {
                return _isGroupItemSelected;
            }
            set
            {
                Set( () => IsGroupItemSelected, ref _isGroupItemSelected, value );
            }
        }

        #region Entity Member(s)

        /// <summary>
        /// Each record-backed property follows the same pattern. With no record, the setter does
        /// nothing and the getter returns the type's default. The Changing hook may rewrite the
        /// incoming value; the task is marked dirty and the Changed hook runs only when the stored
        /// value really changes; the property change is raised on every assignment.
        /// </summary>
        public string MtdId
        {
            get
            {
                return Entity != null ? Entity.MtdId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    // Passed by ref, so a partial implementation can adjust the value before it is
                    // compared and stored.
                    OnMtdIdChanging( ref value );
                    if ( !object.Equals( Entity.MtdId, value ) )
                    {
                        Entity.MtdId = value;
                        AddConditionalIsDirty();
                        OnMtdIdChanged();
                    }
                    // Raised even when nothing changed, so bindings that pushed a value the
                    // Changing hook adjusted read back the stored value.
                    RaisePropertyChanged( () => MtdId );
                }
            }
        }
        public string ModId
        {
            get
            {
                return Entity != null ? Entity.ModId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnModIdChanging( ref value );
                    if ( !object.Equals( Entity.ModId, value ) )
                    {
                        Entity.ModId = value;
                        AddConditionalIsDirty();
                        OnModIdChanged();
                    }
                    RaisePropertyChanged( () => ModId );
                }
            }
        }
        public string CrewId
        {
            get
            {
                return Entity != null ? Entity.CrewId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCrewIdChanging( ref value );
                    if ( !object.Equals( Entity.CrewId, value ) )
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        OnCrewIdChanged();
                    }
                    RaisePropertyChanged( () => CrewId );
                }
            }
        }
        public string CrewForeName
        {
            get
            {
                return Entity != null ? Entity.CrewForeName : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCrewForeNameChanging( ref value );
                    if ( !object.Equals( Entity.CrewForeName, value ) )
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                        OnCrewForeNameChanged();
                    }
                    RaisePropertyChanged( () => CrewForeName );
                }
            }
        }
        public string CrewLastName
        {
            get
            {
                return Entity != null ? Entity.CrewLastName : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCrewLastNameChanging( ref value );
                    if ( !object.Equals( Entity.CrewLastName, value ) )
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                        OnCrewLastNameChanged();
                    }
                    RaisePropertyChanged( () => CrewLastName );
                }
            }
        }
        public string RankId
        {
            get
            {
                return Entity != null ? Entity.RankId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnRankIdChanging( ref value );
                    if ( !object.Equals( Entity.RankId, value ) )
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                        OnRankIdChanged();
                    }
                    RaisePropertyChanged( () => RankId );
                }
            }
        }
        public string Rank
        {
            get
            {
                return Entity != null ? Entity.Rank : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnRankChanging( ref value );
                    if ( !object.Equals( Entity.Rank, value ) )
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                        OnRankChanged();
                    }
                    RaisePropertyChanged( () => Rank );
                }
            }
        }
        public string StepDescription
        {
            get
            {
                return Entity != null ? Entity.StepDescription : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnStepDescriptionChanging( ref value );
                    if ( !object.Equals( Entity.StepDescription, value ) )
                    {
                        Entity.StepDescription = value;
                        AddConditionalIsDirty();
                        OnStepDescriptionChanged();
                    }
                    RaisePropertyChanged( () => StepDescription );
                }
            }
        }
        public string TaskDescription
        {
            get
            {
                return Entity != null ? Entity.TaskDescription : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnTaskDescriptionChanging( ref value );
                    if ( !object.Equals( Entity.TaskDescription, value ) )
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                        OnTaskDescriptionChanged();
                    }
                    RaisePropertyChanged( () => TaskDescription );
                }
            }
        }
        public bool IsDeleted
        {
            get
            {
                return Entity != null ? Entity.IsDeleted : false;
            }
            set
            {
                if ( Entity != null )
                {
                    OnIsDeletedChanging( ref value );
                    if ( !object.Equals( Entity.IsDeleted, value ) )
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                    RaisePropertyChanged( () => IsDeleted );
                }
            }
        }
        public string MtdIdParent
        {
            get
            {
                return Entity != null ? Entity.MtdIdParent : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnMtdIdParentChanging( ref value );
                    if ( !object.Equals( Entity.MtdIdParent, value ) )
                    {
                        Entity.MtdIdParent = value;
                        AddConditionalIsDirty();
                        OnMtdIdParentChanged();
                    }
                    RaisePropertyChanged( () => MtdIdParent );
                }
            }
        }
        public string TaskSequenceNumber
        {
            get
            {
                return Entity != null ? Entity.TaskSequenceNumber : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnTaskSequenceNumberChanging( ref value );
                    if ( !object.Equals( Entity.TaskSequenceNumber, value ) )
                    {
                        Entity.TaskSequenceNumber = value;
                        AddConditionalIsDirty();
                        OnTaskSequenceNumberChanged();
                    }
                    RaisePropertyChanged( () => TaskSequenceNumber );
                }
            }
        }
        public decimal? TaskOrderSequence
        {
            get
            {
                return Entity != null ? Entity.TaskOrderSequence : default( decimal? );
            }
            set
            {
                if ( Entity != null )
                {
                    OnTaskOrderSequenceChanging( ref value );
                    if ( !object.Equals( Entity.TaskOrderSequence, value ) )
                    {
                        Entity.TaskOrderSequence = value;
                        AddConditionalIsDirty();
                        OnTaskOrderSequenceChanged();
                    }
                    RaisePropertyChanged( () => TaskOrderSequence );
                }
            }
        }
        /// <summary>
        /// SetStaffDetail reads this only in OnInitialised. Changing it later does not update
        /// StaffType.
        /// </summary>
        public string StaffTypeId
        {
            get
            {
                return Entity != null ? Entity.StaffTypeId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnStaffTypeIdChanging( ref value );
                    if ( !object.Equals( Entity.StaffTypeId, value ) )
                    {
                        Entity.StaffTypeId = value;
                        AddConditionalIsDirty();
                        OnStaffTypeIdChanged();
                    }
                    RaisePropertyChanged( () => StaffTypeId );
                }
            }
        }
        public string StaffType
        {
            get
            {
                return Entity != null ? Entity.StaffType : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnStaffTypeChanging( ref value );
                    if ( !object.Equals( Entity.StaffType, value ) )
                    {
                        Entity.StaffType = value;
                        AddConditionalIsDirty();
                        OnStaffTypeChanged();
                    }
                    RaisePropertyChanged( () => StaffType );
                }
            }
        }
        public string TempCrewId
        {
            get
            {
                return Entity != null ? Entity.TempCrewId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnTempCrewIdChanging( ref value );
                    if ( !object.Equals( Entity.TempCrewId, value ) )
                    {
                        Entity.TempCrewId = value;
                        AddConditionalIsDirty();
                        OnTempCrewIdChanged();
                    }
                    RaisePropertyChanged( () => TempCrewId );
                }
            }
        }
        public string Forename
        {
            get
            {
                return Entity != null ? Entity.Forename : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnForenameChanging( ref value );
                    if ( !object.Equals( Entity.Forename, value ) )
                    {
                        Entity.Forename = value;
                        AddConditionalIsDirty();
                        OnForenameChanged();
                    }
                    RaisePropertyChanged( () => Forename );
                }
            }
        }
        public string Surname
        {
            get
            {
                return Entity != null ? Entity.Surname : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnSurnameChanging( ref value );
                    if ( !object.Equals( Entity.Surname, value ) )
                    {
                        Entity.Surname = value;
                        AddConditionalIsDirty();
                        OnSurnameChanged();
                    }
                    RaisePropertyChanged( () => Surname );
                }
            }
        }
        public string CompanyName
        {
            get
            {
                return Entity != null ? Entity.CompanyName : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCompanyNameChanging( ref value );
                    if ( !object.Equals( Entity.CompanyName, value ) )
                    {
                        Entity.CompanyName = value;
                        AddConditionalIsDirty();
                        OnCompanyNameChanged();
                    }
                    RaisePropertyChanged( () => CompanyName );
                }
            }
        }
        public string ThirdPartyRankDescription
        {
            get
            {
                return Entity != null ? Entity.ThirdPartyRankDescription : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnThirdPartyRankDescriptionChanging( ref value );
                    if ( !object.Equals( Entity.ThirdPartyRankDescription, value ) )
                    {
                        Entity.ThirdPartyRankDescription = value;
                        AddConditionalIsDirty();
                        OnThirdPartyRankDescriptionChanged();
                    }
                    RaisePropertyChanged( () => ThirdPartyRankDescription );
                }
            }
        }
        public string Comment
        {
            get
            {
                return Entity != null ? Entity.Comment : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCommentChanging( ref value );
                    if ( !object.Equals( Entity.Comment, value ) )
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                        OnCommentChanged();
                    }
                    RaisePropertyChanged( () => Comment );
                }
            }
        }
        /// <summary>
        /// Also written by OnSelectedRoleChanged whenever SelectedRole changes.
        /// </summary>
        public string VrtId
        {
            get
            {
                return Entity != null ? Entity.VrtId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnVrtIdChanging( ref value );
                    if ( !object.Equals( Entity.VrtId, value ) )
                    {
                        Entity.VrtId = value;
                        AddConditionalIsDirty();
                        OnVrtIdChanged();
                    }
                    RaisePropertyChanged( () => VrtId );
                }
            }
        }
        public string VrtDescription
        {
            get
            {
                return Entity != null ? Entity.VrtDescription : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnVrtDescriptionChanging( ref value );
                    if ( !object.Equals( Entity.VrtDescription, value ) )
                    {
                        Entity.VrtDescription = value;
                        AddConditionalIsDirty();
                        OnVrtDescriptionChanged();
                    }
                    RaisePropertyChanged( () => VrtDescription );
                }
            }
        }
        /// <summary>
        /// InitialiseRowGuid writes the record field directly, so a generated GUID neither marks
        /// the task dirty nor raises this property.
        /// </summary>
        public Guid? RowIdentifier
        {
            get
            {
                return Entity != null ? Entity.RowIdentifier : default( Guid? );
            }
            set
            {
                if ( Entity != null )
                {
                    OnRowIdentifierChanging( ref value );
                    if ( !object.Equals( Entity.RowIdentifier, value ) )
                    {
                        Entity.RowIdentifier = value;
                        AddConditionalIsDirty();
                        OnRowIdentifierChanged();
                    }
                    RaisePropertyChanged( () => RowIdentifier );
                }
            }
        }
        public string UserIdResponsibility
        {
            get
            {
                return Entity != null ? Entity.UserIdResponsibility : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnUserIdResponsibilityChanging( ref value );
                    if ( !object.Equals( Entity.UserIdResponsibility, value ) )
                    {
                        Entity.UserIdResponsibility = value;
                        AddConditionalIsDirty();
                        OnUserIdResponsibilityChanged();
                    }
                    RaisePropertyChanged( () => UserIdResponsibility );
                }
            }
        }
        /// <summary>
        /// UpdateLinkedVisibilities writes the record field directly and then raises this property,
        /// so recomputing it never marks the task dirty.
        /// </summary>
        public bool PermitsAvailable
        {
            get
            {
                return Entity != null ? Entity.PermitsAvailable : false;
            }
            set
            {
                if ( Entity != null )
                {
                    OnPermitsAvailableChanging( ref value );
                    if ( !object.Equals( Entity.PermitsAvailable, value ) )
                    {
                        Entity.PermitsAvailable = value;
                        AddConditionalIsDirty();
                        OnPermitsAvailableChanged();
                    }
                    RaisePropertyChanged( () => PermitsAvailable );
                }
            }
        }
        public bool ActionsAvailable
        {
            get
            {
                return Entity != null ? Entity.ActionsAvailable : false;
            }
            set
            {
                if ( Entity != null )
                {
                    OnActionsAvailableChanging( ref value );
                    if ( !object.Equals( Entity.ActionsAvailable, value ) )
                    {
                        Entity.ActionsAvailable = value;
                        AddConditionalIsDirty();
                        OnActionsAvailableChanged();
                    }
                    RaisePropertyChanged( () => ActionsAvailable );
                }
            }
        }

        /// <summary>
        /// IsCompleted is derived from this value only in OnInitialised. A later change here does
        /// not update IsCompleted.
        /// </summary>
        public string StatusId
        {
            get
            {
                return Entity != null ? Entity.StatusId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnStatusIdChanging( ref value );
                    if ( !object.Equals( Entity.StatusId, value ) )
                    {
                        Entity.StatusId = value;
                        AddConditionalIsDirty();
                        OnStatusIdChanged();
                    }
                    RaisePropertyChanged( () => StatusId );
                }
            }
        }
        public string Status
        {
            get
            {
                return Entity != null ? Entity.Status : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnStatusChanging( ref value );
                    if ( !object.Equals( Entity.Status, value ) )
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged( () => Status );
                }
            }
        }
        public DateTime? CompletedOn
        {
            get
            {
                return Entity != null ? Entity.CompletedOn : default( DateTime? );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCompletedOnChanging( ref value );
                    if ( !object.Equals( Entity.CompletedOn, value ) )
                    {
                        Entity.CompletedOn = value;
                        AddConditionalIsDirty();
                        OnCompletedOnChanged();
                    }
                    RaisePropertyChanged( () => CompletedOn );
                }
            }
        }
        public string CompletionDescription
        {
            get
            {
                return Entity != null ? Entity.CompletionDescription : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCompletionDescriptionChanging( ref value );
                    if ( !object.Equals( Entity.CompletionDescription, value ) )
                    {
                        Entity.CompletionDescription = value;
                        AddConditionalIsDirty();
                        OnCompletionDescriptionChanged();
                    }
                    RaisePropertyChanged( () => CompletionDescription );
                }
            }
        }
        public string CompletedBy
        {
            get
            {
                return Entity != null ? Entity.CompletedBy : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnCompletedByChanging( ref value );
                    if ( !object.Equals( Entity.CompletedBy, value ) )
                    {
                        Entity.CompletedBy = value;
                        AddConditionalIsDirty();
                        OnCompletedByChanged();
                    }
                    RaisePropertyChanged( () => CompletedBy );
                }
            }
        }

        public string EtdId
        {
            get
            {
                return Entity != null ? Entity.EtdId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnEtdIdChanging( ref value );
                    if ( !object.Equals( Entity.EtdId, value ) )
                    {
                        Entity.EtdId = value;
                        AddConditionalIsDirty();
                        OnEtdIdChanged();
                    }
                    RaisePropertyChanged( () => EtdId );
                }
            }
        }

        public string MedId
        {
            get
            {
                return Entity != null ? Entity.MedId : default( string );
            }
            set
            {
                if ( Entity != null )
                {
                    OnMedIdChanging( ref value );
                    if ( !object.Equals( Entity.MedId, value ) )
                    {
                        Entity.MedId = value;
                        AddConditionalIsDirty();
                        OnMedIdChanged();
                    }
                    RaisePropertyChanged( () => MedId );
                }
            }
        }
        public bool IsTaskWithExpiredPermit
        {
            get
            {
                return Entity != null ? Entity.IsTaskWithExpiredPermit : false;
            }
            set
            {
                if ( Entity != null )
                {
                    OnIsTaskWithExpiredPermitChanging( ref value );
                    if ( !object.Equals( Entity.IsTaskWithExpiredPermit, value ) )
                    {
                        Entity.IsTaskWithExpiredPermit = value;
                        AddConditionalIsDirty();
                        OnIsTaskWithExpiredPermitChanged();
                    }
                    RaisePropertyChanged( () => IsTaskWithExpiredPermit );
                }
            }
        }

        #endregion Entity Member(s)
        /// <summary>
        /// Starts true; nothing in this class reads it or changes it.
        /// </summary>
        private bool _isSelectable = true;

        public bool IsSelectable
        {
            get
            {
                return _isSelectable;
            }
            set
            {
                Set( () => IsSelectable, ref _isSelectable, value );
            }
        }

        /// <summary>
        /// Set in OnInitialised to whether StatusId equals the key of MocTaskStatus.Close.
        /// </summary>
        public bool IsCompleted
        {
            get
            {
                return _isCompleted;
            }
            set
            {
                Set( () => IsCompleted, ref _isCompleted, value );
            }
        }
        private bool _isCompleted;

        /// <summary>
        /// Replacing the collection through this setter does not clean up the previous one. Cleanup
        /// releases only the collection held at that time.
        /// </summary>
        public MOCLCheckListEditableCollection CheckList
        {
            get
            {
                return _checkList;
            }
            set
            {
                Set( () => CheckList, ref _checkList, value );
            }
        }
        private MOCLCheckListEditableCollection _checkList;

        /// <summary>
        /// Becomes true partway through OnInitialised, before messengers are registered and before
        /// the permit and checklist collections are filled.
        /// </summary>
        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Drives CanLink, Link and the unlink confirmation text. ToggleLinks is what sets it.
        /// </summary>
        public bool IsPermitsVisible
        {
            get
            {
                return _isPermitsVisible;
            }
            set
            {
                Set( () => IsPermitsVisible, ref _isPermitsVisible, value );
            }
        }
        private bool _isPermitsVisible;

        /// <summary>
        /// Created in OnInitialised with the MtdId the task has at that moment, and released in
        /// Cleanup.
        /// </summary>
        public MOCPermitsCallout PermitsCallout
        {
            get
            {
                return _permitsCallout;
            }
            set
            {
                Set( () => PermitsCallout, ref _permitsCallout, value );
            }
        }
        private MOCPermitsCallout _permitsCallout;

        /// <summary>
        /// Filled from the record by RefreshTaskPermits, added to by AddPermit, and replaced
        /// wholesale by OpenPermitsAsync or the Copy methods. AddPermitsInEntity writes it back to
        /// the record for saving.
        /// </summary>
        public SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel> TaskPermits
        {
            get
            {
                return _taskPermits;
            }
            set
            {
                Set( () => TaskPermits, ref _taskPermits, value );
            }
        }
        private SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel> _taskPermits;

        /// <summary>
        /// EditPermit, CanEditPermit, CanUnlink and OnUnlinkConfirmationClosed all act on this
        /// permit.
        /// </summary>
        public MOCLibraryTaskPermitResponseViewModel SelectedPermit
        {
            get
            {
                return _selectedPermit;
            }
            set
            {
                if ( Set( () => SelectedPermit, ref _selectedPermit, value ) )
                {
                    OnSelectedPermitChanged();
                }
            }
        }
        private MOCLibraryTaskPermitResponseViewModel _selectedPermit;

        /// <summary>
        /// A real change copies the role's identifier and description into VrtId and
        /// VrtDescription.
        /// </summary>
        public Lookup SelectedRole
        {
            get
            {
                return _selectedRole;
            }
            set
            {
                if ( Set( () => SelectedRole, ref _selectedRole, value ) )
                {
                    OnSelectedRoleChanged();
                }
            }
        }
        private Lookup _selectedRole;

        /// <summary>
        /// True after GetMOCTaskBreakDownDetail has once stored a loaded record; nothing resets it,
        /// so later calls return at once.
        /// </summary>
        public bool HasTaskDetails => _hasTaskDetails;
        private bool _hasTaskDetails;

        public int SequenceNo
        {
            get
            {
                return _sequenceNo;
            }
            set
            {
                Set( () => SequenceNo, ref _sequenceNo, value );
            }
        }
        private int _sequenceNo;
        public int _seqnumber;

        /// <summary>
        /// Each child is a full instance of this class. Most tree walks here (dirty checks, saving,
        /// clearing ids, visibility updates) recurse through this collection.
        /// </summary>
        public SpecialisedObservableCollection<MOCLibraryTaskBreakDownDetailResponseViewModel> ChildDetail
        {
            get
            {
                return _childDetail;
            }
            set
            {
                Set( () => ChildDetail, ref _childDetail, value );
            }
        }
        private SpecialisedObservableCollection<MOCLibraryTaskBreakDownDetailResponseViewModel> _childDetail;

        /// <summary>
        /// The OnIsSelectedChanged hook runs only on a real change.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if ( Set( () => IsSelected, ref _isSelected, value ) )
                {
                    OnIsSelectedChanged();
                }
            }
        }
        private bool _isSelected;

        public decimal? PreviousTaskSequenceNumber
        {
            get
            {
                return _previousTaskSequenceNumber;
            }
            set
            {
                Set( () => PreviousTaskSequenceNumber, ref _previousTaskSequenceNumber, value );
            }
        }
        private decimal? _previousTaskSequenceNumber;

        public decimal? NextTaskSequenceNumber
        {
            get
            {
                return _nextTaskSequenceNumber;
            }
            set
            {
                Set( () => NextTaskSequenceNumber, ref _nextTaskSequenceNumber, value );
            }
        }
        private decimal? _nextTaskSequenceNumber;
        #region Relatying Command(s)

        /// <summary>
        /// Created lazily on first read. Until then RaiseCommandChanges skips it.
        /// </summary>
        public RelayCommand EditPermitCommand
        {
            get
            {
                return _editPermitCommand ?? ( _editPermitCommand = new RelayCommand( EditPermit, CanEditPermit ) );
            }
        }
        private RelayCommand _editPermitCommand;

        /// <summary>
        /// Has no CanExecute, so it is always enabled.
        /// </summary>
        public RelayCommand<TaskLinkType> ToggleLinksCommand
        {
            get
            {
                return _toggleLinksCommand ?? ( _toggleLinksCommand = new RelayCommand<TaskLinkType>( ToggleLinks ) );
            }
        }
        private RelayCommand<TaskLinkType> _toggleLinksCommand;

        public RelayCommand LinkCommand
        {
            get
            {
                return _linkCommand ?? ( _linkCommand = new RelayCommand( Link, CanLink ) );
            }
        }
        private RelayCommand _linkCommand;

        public RelayCommand UnlinkCommand
        {
            get
            {
                return _unlinkCommand ?? ( _unlinkCommand = new RelayCommand( Unlink, CanUnlink ) );
            }
        }
        private RelayCommand _unlinkCommand;

        /// <summary>
        /// Its CanExecute depends on MtdId and IsDirty, but RaiseCommandChanges does not re-query
        /// it.
        /// </summary>
        public RelayCommand OpenPermitsCommand
        {
            get
            {
                return _openPermitsCommand ?? ( _openPermitsCommand = new RelayCommand( OpenPermits, CanOpenPermits ) );
            }
        }
        private RelayCommand _openPermitsCommand;

        #endregion Relatying Command(s)

        #region Methods

        /// <summary>
        /// Editing needs a selected permit. EditPermit passes that permit on to the add/edit view.
        /// </summary>
        private bool CanEditPermit()
        {
            return _selectedPermit != null;
        }

        /// <summary>
        /// The library task has one link panel, the permits; a link type shows it or hides it.
        /// </summary>
        private void ToggleLinks( TaskLinkType linkType )
        {
            // Any link type other than Permits hides the panel.
            IsPermitsVisible = linkType == TaskLinkType.Permits;

            // Link and Unlink depend on the panel shown, so both are queried again.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Linking is offered only while the permits panel is shown.
        /// </summary>
        private bool CanLink()
        {
            return IsPermitsVisible;
        }

        /// <summary>
        /// Re-checks the panel, so a direct call with the panel hidden does nothing.
        /// </summary>
        private void Link()
        {
            if ( IsPermitsVisible )
            {
                LinkPermit();
            }
        }

        /// <summary>
        /// With the panel hidden, the dialog has no question text.
        /// </summary>
        private string GetConfirmationContent()
        {
            if ( IsPermitsVisible )
            {
                return "Are you sure you want to unlink selected permit?";
            }

            return string.Empty;
        }

        /// <summary>
        /// Permits are stored only for a saved task without pending edits (see OpenPermits).
        /// </summary>
        private bool CanOpenPermits()
        {
            return !string.IsNullOrWhiteSpace( MtdId ) && !IsDirty;
        }

        /// <summary>
        /// The view receives this task's ID as ParentId together with the permit to edit.
        /// </summary>
        private void EditPermit()
        {
            var parameters = new Dictionary<string, object>
            {
                { "ParentId", ID },
                { "SelectedPermit", SelectedPermit }
            };

            VMService.ModuleNavigationService.MarineMaintenance.MOCLTaskAddEditPermitView( NavigationContext, parameters );
        }

        /// <summary>
        /// Opens the same view without a permit, so it starts a new one. The ParentId passed here
        /// is the same ID that RegisterMessengers uses as its token, and a permit sent back under
        /// that token reaches AddPermit.
        /// </summary>
        private void LinkPermit()
        {
            var parameters = new Dictionary<string, object>
            {
                { "ParentId", ID }
            };

            VMService.ModuleNavigationService.MarineMaintenance.MOCLTaskAddEditPermitView( NavigationContext, parameters );
        }

        /// <summary>
        /// Unlinking needs a selected permit, like editing does.
        /// </summary>
        private bool CanUnlink()
        {
            return _selectedPermit != null;
        }

        /// <summary>
        /// Nothing changes here. The permit is dealt with only in OnUnlinkConfirmationClosed, once
        /// the user answers.
        /// </summary>
        private void Unlink()
        {
            VMService.DialogService.Confirm( GetUnlinkConfirmationDialog() );
        }

        /// <summary>
        /// The Yes and No buttons map to the bool? passed to OnUnlinkConfirmationClosed.
        /// </summary>
        private DialogParameters GetUnlinkConfirmationDialog()
        {
            return new DialogParameters
            {
                CancelButtonContent = "No",
                Closed = OnUnlinkConfirmationClosed,
                Content = GetConfirmationContent(),
                OkButtonContent = "Yes"
            };
        }

        /// <summary>
        /// Acts only when the answer is exactly true; false or a dismissed dialog (null) leaves
        /// everything as it was.
        /// </summary>
        private void OnUnlinkConfirmationClosed( bool? shouldUnlink )
        {
            if ( shouldUnlink == true )
            {
                if ( _taskPermits != null && _selectedPermit != null )
                {
                    // A saved permit (MtpId set) stays in the list, flagged deleted, so
                    // AddPermitsInEntity sends the deletion to the record. An unsaved permit has
                    // nothing to delete on the server and is cleaned up and removed outright.
                    if ( !string.IsNullOrWhiteSpace( _selectedPermit.MtpId ) )
                    {
                        _selectedPermit.IsDeleted = true;
                    }
                    else
                    {
                        _selectedPermit.Cleanup();
                        _taskPermits.Remove( _selectedPermit );
                    }
                }

                // The owner and the commands are notified even when no permit was found to unlink.
                RaiseExternalChanges();
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Repeats the CanOpenPermits test, so a direct call for an unsaved or dirty task does
        /// nothing.
        /// </summary>
        private void OpenPermits()
        {
            if ( !string.IsNullOrWhiteSpace( MtdId ) && !IsDirty )
            {
                // The task is stored but not awaited, so the command returns at once while the
                // load goes on.
                var openTask = OpenPermitsAsync();
            }
        }

        /// <summary>
        /// Brackets the work with the base class's busy marker and a fresh cancellation token. A
        /// cancellation is swallowed, and RemoveIsBusy runs in the finally block.
        /// </summary>
        private async Task OpenPermitsAsync()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so only one is current
            // at a time.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<MOCLibraryTaskPermitResponse> result = null;
            try
            {
                if ( !string.IsNullOrWhiteSpace( MtdId ) )
                {
                }
            }
            catch ( OperationCanceledException )
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // The permit list is always replaced, by the loaded permits or by an empty collection,
            // so permits held before the call are dropped from this task.
            if ( result != null && result.Any() )
            {
                TaskPermits = new SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel>( NavigationContext, result.Select( permit => new MOCLibraryTaskPermitResponseViewModel( permit, NavigationContext ) ) );
            }
            else
            {
                TaskPermits = new SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel>( NavigationContext );
            }
        }

        /// <summary>
        /// Recomputes PermitsAvailable for this task and every descendant. Example: permits P1
        /// flagged deleted and P2 not give true; with only P1 it becomes false; a null list also
        /// gives false.
        /// </summary>
        public void UpdateLinkedVisibilities()
        {
            if ( Entity != null )
            {
                Entity.PermitsAvailable = _taskPermits != null && _taskPermits.Any( p => !p.IsDeleted );
            }

            RaisePropertyChanged( () => PermitsAvailable );

            if ( ChildDetail != null && ChildDetail.Any() )
            {
                ChildDetail.ToList().ForEach( child => child.UpdateLinkedVisibilities() );
            }
        }

        /// <summary>
        /// Handler for permits sent through the messenger under this task's ID. The permit is wired
        /// to report its changes through this task, and the task is marked dirty whether or not a
        /// list could be created.
        /// </summary>
        private void AddPermit( MOCLibraryTaskPermitResponseViewModel task )
        {
            if ( _taskPermits == null )
            {
                InitialiseTaskPermits();
            }

            if ( _taskPermits != null )
            {
                task.ExternalChanges = RaiseExternalChanges;
                TaskPermits.Add( task );
            }

            AddIsDirty();
            RaiseCommandChanges();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Creates an empty list only when none exists, so calling it repeatedly never discards
        /// permits.
        /// </summary>
        private void InitialiseTaskPermits()
        {
            if ( _taskPermits == null )
            {
                TaskPermits = new SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel>( NavigationContext );
            }
        }

        /// <summary>
        /// The ID serves as the token, so this task receives only messages sent under its own ID.
        /// Cleanup unregisters with the same token and handler.
        /// </summary>
        private void RegisterMessengers()
        {
            Messenger.Default.Register<MOCLibraryTaskPermitResponseViewModel>( this, ID, AddPermit );
        }

        /// <summary>
        /// The key check stops the rule from being added twice when this is called more than once.
        /// A blank or whitespace-only TaskDescription gives the error.
        /// </summary>
        public void CreateValidations()
        {
            if ( ValidationRules != null )
            {
                if ( !ValidationRules.ContainsKey( "TaskDescription" ) )
                    AddPropertyValidation( () => TaskDescription, () => string.IsNullOrWhiteSpace( TaskDescription ) ? "Description cannot be blank." : string.Empty );
            }
        }

        #region Predicate(s)

        /// <summary>
        /// Compares the staff type id with the key value of the given enumeration member.
        /// </summary>
        private bool IsOfType( MOCStaffType type )
        {
            return StaffTypeId == type.GetKeyValue();
        }

        #endregion Predicate(s)

        /// <summary>
        /// Clears the id and parent id on this record and on every descendant. The record fields
        /// are written directly, so the tasks are not marked dirty and no property change is
        /// raised.
        /// </summary>
        public void ClearMtdId()
        {
            if ( Entity != null )
            {
                Entity.MtdId = null;
                Entity.MtdIdParent = null;
            }

            if ( _childDetail != null && _childDetail.Any() )
            {
                _childDetail.ToList().ForEach( child => child.ClearMtdId() );
            }
        }

        #region Initialise Method(s)

        /// <summary>
        /// To Initialise all the view model collectios
        /// </summary>
        private void OnInitialised()
        {
            // Validations come first, so the rule is in place before any property below is set
            // through its setter.
            CreateValidations();
            SequenceNo = ++_seqnumber;
            IsCompleted = StatusId == MocTaskStatus.Close.GetKeyValue();

            // Children must exist before IsParent is computed on the next line.
            if ( Entity != null )
                AddChildren( Entity.ChildDetail );

            IsParent = ChildDetail != null && ChildDetail.Any();

            // Reads MtdId before any load, so the callout gets the id the record had at
            // construction.
            PermitsCallout = new MOCPermitsCallout( NavigationContext, MtdId );

            OnTaskBreakDownDetailInitialised();
            // Runs after the hook, so a hook that sets MtdId prevents a new GUID being generated.
            InitialiseRowGuid();
            IsInitialized = true;

            // Registration happens only here, so the parameterless constructor leaves a task that
            // never receives permits through the messenger.
            RegisterMessengers();

            TaskPermits = new SpecialisedObservableCollection<MOCLibraryTaskPermitResponseViewModel>( NavigationContext );
            InitialiseTaskPermits();

            InitialiseCheckList();

            // Both refreshes append the record's own lists to the collections created just above,
            // so on construction each list holds exactly the record's items.
            RefreshCheckList();
            RefreshTaskPermits();


            // A blank id leaves StaffType as it came from the record.
            if ( !string.IsNullOrWhiteSpace( StaffTypeId ) )
            {
                SetStaffDetail();
            }
        }

        /// <summary>
        /// Each child is built with this task's selection callback, and its OnInitialised recurses
        /// into its own children. The object initializer then wires the child's selection and
        /// change events to this task.
        /// </summary>
        public void AddChildren( List<MOCLibraryTaskBreakDownDetailResponse> childDetail )
        {
            InitialiseChildDetail();

            if ( childDetail != null && childDetail.Any() && _childDetail != null )
            {
                // The initializer runs after the child's constructor has finished, so while that
                // child is initialising its own ExternalChanges is still null. Because the
                // delegates are read at call time, the chain works for every event raised later.
                ChildDetail.AddRange( childDetail.Select( child => new MOCLibraryTaskBreakDownDetailResponseViewModel( NavigationContext, _selectionChangedAction, child, isSetStarMarkDirty: true )
                {
                    _selectionChangedAction = _selectionChangedAction,
                    OnSelectionChanged = RaiseOnSelectionChanged,
                    ExternalChanges = RaiseExternalChanges
                } ) );
            }
        }

        /// <summary>
        /// The child is added as given. No selection callback or change handler is attached here.
        /// </summary>
        public void AddChild( MOCLibraryTaskBreakDownDetailResponseViewModel child )
        {
            InitialiseChildDetail();

            if ( _childDetail != null )
                ChildDetail.Add( child );
        }

        /// <summary>
        /// Only unsaved tasks (blank MtdId) get a generated row identifier; a saved task keeps the
        /// one from its record.
        /// </summary>
        private void InitialiseRowGuid()
        {
            if ( Entity != null && string.IsNullOrWhiteSpace( MtdId ) )
            {
                Entity.RowIdentifier = Guid.NewGuid();
            }
        }

        /// <summary>
        /// A newly created checklist reports its changes through this task to the owner.
        /// </summary>
        private void InitialiseCheckList()
        {
            if ( _checkList == null )
            {
                CheckList = new MOCLCheckListEditableCollection( NavigationContext )
                {
                    OnChecklistAddedOrChanged = RaiseExternalChanges
                };
            }
        }

        /// <summary>
        /// Appends and never clears, so calling it twice would list the record's checklist items
        /// twice. The items get no handler of their own.
        /// </summary>
        private void RefreshCheckList()
        {
            InitialiseCheckList();

            if ( Entity != null && Entity.TaskDocumentChecklist != null && Entity.TaskDocumentChecklist.Any() && _checkList != null )
            {
                CheckList.AddRange( Entity.TaskDocumentChecklist.Select( doc => new MOCLibraryTaskDocumentChecklistResponseViewModel( doc, NavigationContext ) ) );
            }
        }

        /// <summary>
        /// Loads the full record at most once. When a record arrives it replaces the wrapped one,
        /// and the permit and checklist collections are rebuilt from it. The listed properties are
        /// re-raised whether or not anything was loaded.
        /// </summary>
        public async Task GetMOCTaskBreakDownDetail()
        {
            if ( _hasTaskDetails == true )
            {
                return;
            }
            // The busy marker is removed in the finally block even if the load is cancelled.
            AddIsBusy();

            MOCLibraryTaskBreakDownDetailResponse result = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                if ( !string.IsNullOrWhiteSpace( MtdId ) )
                {
                }

            }
            catch ( OperationCanceledException )
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if ( result != null )
            {
                // The record is replaced directly; nothing is marked dirty and no child view
                // models are rebuilt from the new record.
                Entity = result;
                _hasTaskDetails = true;

                // The lists filled from the first record are emptied, so the refreshes below do
                // not add their rows a second time.
                _taskPermits?.Clear();
                _checkList?.Clear();
                RefreshTaskPermits();

                RefreshCheckList();
            }

            // Also runs when nothing was loaded, so bindings re-read the current values in either
            // case.
            RaisePropertyChanges();
        }

        /// <summary>
        /// Re-raises the listed record-backed properties after Entity has been replaced. Properties
        /// not listed here, such as StatusId or Status, are not re-raised.
        /// </summary>
        private void RaisePropertyChanges()
        {
            RaisePropertyChanged( () => StaffTypeId );
            RaisePropertyChanged( () => TaskOrderSequence );
            RaisePropertyChanged( () => TaskSequenceNumber );
            RaisePropertyChanged( () => MtdIdParent );
            RaisePropertyChanged( () => IsDeleted );
            RaisePropertyChanged( () => TaskDescription );
            RaisePropertyChanged( () => StepDescription );
            RaisePropertyChanged( () => Rank );
            RaisePropertyChanged( () => RankId );
            RaisePropertyChanged( () => CrewLastName );
            RaisePropertyChanged( () => CrewForeName );
            RaisePropertyChanged( () => VrtDescription );
            RaisePropertyChanged( () => VrtId );
            RaisePropertyChanged( () => Comment );
            RaisePropertyChanged( () => ThirdPartyRankDescription );
            RaisePropertyChanged( () => CompanyName );
            RaisePropertyChanged( () => Surname );
            RaisePropertyChanged( () => Forename );
            RaisePropertyChanged( () => TempCrewId );
            RaisePropertyChanged( () => StaffType );
            RaisePropertyChanged( () => CrewId );
            RaisePropertyChanged( () => ModId );
            RaisePropertyChanged( () => MtdId );
        }

        /// <summary>
        /// Appends like RefreshCheckList, but each permit is wired to report its changes through
        /// this task.
        /// </summary>
        private void RefreshTaskPermits()
        {
            InitialiseTaskPermits();

            if ( Entity != null && Entity.TaskPermits != null && Entity.TaskPermits.Any() )
            {
                TaskPermits.AddRange( Entity.TaskPermits.Select( permit => new MOCLibraryTaskPermitResponseViewModel( permit, NavigationContext )
                {
                    ExternalChanges = RaiseExternalChanges
                } ) );
            }
        }

        /// <summary>
        /// Creates the collection only when it is missing, so existing children are kept.
        /// </summary>
        private void InitialiseChildDetail()
        {
            if ( _childDetail == null )
            {
                ChildDetail = new SpecialisedObservableCollection<MOCLibraryTaskBreakDownDetailResponseViewModel>( NavigationContext );
            }
        }

        /// <summary>
        /// Flattens the dirty tasks of the subtree into one list, each parent ahead of its
        /// descendants. Example: a clean root with a dirty child A and a clean child B whose own
        /// child G is dirty gives [A, G]. B is visited because IsTaskDirty counts G, but B itself
        /// is not added.
        /// </summary>
        public List<MOCLibraryTaskBreakDownDetailResponse> GetDirtyItemsForSave()
        {
            AddPermitsInEntity();
            AddCheckListInEntity();

            List<MOCLibraryTaskBreakDownDetailResponse> mobjSelectedTasks = new List<MOCLibraryTaskBreakDownDetailResponse>();
            // Permits and checklists are written into the record first, so a task whose only
            // changes are in those lists is still included with the lists filled.
            if ( IsDirty || IsCheckListDirty() || IsPermitsDirty() )
            {
                mobjSelectedTasks.Add( Entity );
            }
            if ( _childDetail != null && _childDetail.Any( child => child.IsTaskDirty() ) )
            {
                foreach ( MOCLibraryTaskBreakDownDetailResponseViewModel child in _childDetail.Where( child => child.IsTaskDirty() ) )
                {
                    mobjSelectedTasks.AddRange( child.GetDirtyItemsForSave() );
                }
            }
            return mobjSelectedTasks;
        }

        public void RegisterExteranalChanges()
        {
            if ( _childDetail != null && _childDetail.Any() )
            {
                foreach ( MOCLibraryTaskBreakDownDetailResponseViewModel child in _childDetail )
                {
                    child.RegisterExteranalChanges();
                }
            }
        }

        /// <summary>
        /// Any id that is neither the Ship nor the Office key, including an unknown one, maps to
        /// "Third Party". The value goes through the StaffType setter, so a changed label marks the
        /// task dirty.
        /// </summary>
        private void SetStaffDetail()
        {
            StaffType = StaffTypeId == MOCStaffType.Ship.GetKeyValue() ? "Ship Staff" :
                         StaffTypeId == MOCStaffType.Office.GetKeyValue() ? "Office" : "Third Party";
        }

        #endregion Initialise Method(s)

        /// <summary>
        /// Unregisters the messenger, cleans up and drops the checklist, the children, the callout
        /// and the permits, and clears the command fields. Afterwards RaiseCommandChanges skips the
        /// commands and the dirty checks treat the task as having no children or lists.
        /// </summary>
        public override void Cleanup()
        {
            // Must use the same token and handler as RegisterMessengers, or the messenger would
            // keep sending permits to this task.
            Messenger.Default.Unregister<MOCLibraryTaskPermitResponseViewModel>( this, ID, AddPermit );

            if ( _checkList != null )
            {
                _checkList.Cleanup();
                _checkList = null;
            }

            // The command fields are cleared, not the commands themselves; a later read of a
            // command property builds a new one.
            _toggleLinksCommand = null;
            _linkCommand = null;
            _unlinkCommand = null;
            _editPermitCommand = null;

            if ( _childDetail != null )
            {
                _childDetail.Cleanup();
                _childDetail = null;
            }

            if ( _permitsCallout != null )
            {
                _permitsCallout.Cleanup();
                _permitsCallout = null;
            }

            if ( _taskPermits != null )
            {
                _taskPermits.Cleanup();
                _taskPermits = null;
            }

            _openPermitsCommand = null;
            // Runs last, after this class has released what it holds.
            base.Cleanup();
        }
        #endregion Methods
        /// <summary>
        /// Optional hooks for another part of this partial class. Under the C# rules, a hook with
        /// no implementation is removed along with every call to it, so the setters above then just
        /// store the value and raise the change.
        /// </summary>
        partial void OnTaskBreakDownDetailInitialised();
        partial void OnMtdIdChanging(ref string value);
        partial void OnMtdIdChanged();
        partial void OnModIdChanging(ref string value);
        partial void OnModIdChanged();
        partial void OnCrewIdChanging(ref string value);
        partial void OnCrewIdChanged();
        partial void OnCrewForeNameChanging(ref string value);
        partial void OnCrewForeNameChanged();
        partial void OnCrewLastNameChanging(ref string value);
        partial void OnCrewLastNameChanged();
        partial void OnRankIdChanging(ref string value);
        partial void OnRankIdChanged();
        partial void OnRankChanging(ref string value);
        partial void OnRankChanged();
        partial void OnStepDescriptionChanging(ref string value);
        partial void OnStepDescriptionChanged();
        partial void OnTaskDescriptionChanging(ref string value);
        partial void OnTaskDescriptionChanged();
        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanged();
        partial void OnMtdIdParentChanging(ref string value);
        partial void OnMtdIdParentChanged();
        partial void OnTaskSequenceNumberChanging(ref string value);
        partial void OnTaskSequenceNumberChanged();
        partial void OnTaskOrderSequenceChanging(ref decimal? value);
        partial void OnTaskOrderSequenceChanged();
        partial void OnStaffTypeIdChanging(ref string value);
        partial void OnStaffTypeIdChanged();
        partial void OnStaffTypeChanging(ref string value);
        partial void OnStaffTypeChanged();
        partial void OnTempCrewIdChanging(ref string value);
        partial void OnTempCrewIdChanged();
        partial void OnForenameChanging(ref string value);
        partial void OnForenameChanged();
        partial void OnSurnameChanging(ref string value);
        partial void OnSurnameChanged();
        partial void OnCompanyNameChanging(ref string value);
        partial void OnCompanyNameChanged();
        partial void OnThirdPartyRankDescriptionChanging(ref string value);
        partial void OnThirdPartyRankDescriptionChanged();
        partial void OnCommentChanging(ref string value);
        partial void OnCommentChanged();
        partial void OnVrtIdChanging(ref string value);
        partial void OnVrtIdChanged();
        partial void OnVrtDescriptionChanging(ref string value);
        partial void OnVrtDescriptionChanged();
        partial void OnRowIdentifierChanging(ref Guid? value);
        partial void OnRowIdentifierChanged();
        partial void OnUserIdResponsibilityChanging(ref string value);
        partial void OnUserIdResponsibilityChanged();
        partial void OnPermitsAvailableChanging(ref bool value);
        partial void OnPermitsAvailableChanged();
        partial void OnActionsAvailableChanging(ref bool value);
        partial void OnActionsAvailableChanged();
        partial void OnStatusIdChanging(ref string value);
        partial void OnStatusIdChanged();
        partial void OnStatusChanging(ref string value);
        partial void OnStatusChanged();
        partial void OnCompletedOnChanging(ref DateTime? value);
        partial void OnCompletedOnChanged();
        partial void OnCompletionDescriptionChanging(ref string value);
        partial void OnCompletionDescriptionChanged();
        partial void OnCompletedByChanging(ref string value);
        partial void OnCompletedByChanged();
        partial void OnEtdIdChanging(ref string value);
        partial void OnEtdIdChanged();
        partial void OnMedIdChanging(ref string value);
        partial void OnMedIdChanged();
        partial void OnIsTaskWithExpiredPermitChanging(ref bool value);
        partial void OnIsTaskWithExpiredPermitChanged();
        partial void OnSelectedPermitChanged();
    }
}
