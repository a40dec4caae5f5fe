/*
 * Wraps a MakerDesignerDetail entity for data binding, with properties for its identifiers,
 * designer name, active and deleted flags, usage count and relation type. Each of these reads and
 * writes the entity and marks it dirty only on a real change. It also holds view-side state not
 * stored on the entity: a cached command that opens a usage dialog through the module navigation
 * service, a settable flag named CanOpenUsageDialog, a selection-changed callback and an enabled
 * flag that can veto selection. Constructors either wrap a supplied entity or create a fresh one,
 * and both routes default isStartMarkingDirty to true.
 */
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using System;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MakerDesignerDetailViewModel : BaseEntityWrapper<MakerDesignerDetail>
    {
        #region Private field(s)

        /// <summary>
        /// Public delegate field rather than an event; RaiseSelectionChanged invokes it only when
        /// something has been assigned.
        /// </summary>
        public Action SelectionChanged;
        private RelayCommand _openUsageDialogCommand;

        private bool _isSelected;
        private bool _isFromMaintainer;
        private SpecialisedObservableCollection<MakerMaintainerDetailViewModel> _makerList;
        private string _parentId;

        #endregion

        #region Properties

        public string MakerId
        {
            get { return Entity != null ? Entity.MakerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => MakerId);
                }
            }
        }
        public string DesignerId
        {
            get { return Entity != null ? Entity.DesignerId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DesignerId, value))
                    {
                        Entity.DesignerId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DesignerId);
                }
            }
        }
        public string DesignerName
        {
            get { return Entity != null ? Entity.DesignerName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DesignerName, value))
                    {
                        Entity.DesignerName = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => DesignerName);
                }
            }
        }
        /// <summary>
        /// With no entity the getter reports false, and setting false on an entity that is already
        /// false only re-raises the notification.
        /// </summary>
        public bool IsActive
        {
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsActive);
                }
            }
        }
        /// <summary>
        /// Reports 0 when there is no entity. object.Equals compares the boxed integers, so writing
        /// the same count back does not dirty the record.
        /// </summary>
        public int UsageCount
        {
            get { return Entity != null ? Entity.UsageCount : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UsageCount, value))
                    {
                        Entity.UsageCount = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => UsageCount);
                }
            }
        }
        public string RelationTypeId
        {
            get { return Entity != null ? Entity.RelationTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RelationTypeId, value))
                    {
                        Entity.RelationTypeId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => RelationTypeId);
                }
            }
        }
        /// <summary>
        /// Like the other properties, it only writes the flag on the entity; it does not remove the
        /// wrapper from any collection.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string REL_Id
        {
            get { return Entity != null ? Entity.REL_Id : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.REL_Id, value))
                    {
                        Entity.REL_Id = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => REL_Id);
                }
            }
        }

        /// <summary>
        /// Starts true, so OnIsSelectedChanging leaves incoming values untouched unless this is set
        /// to false.
        /// </summary>
        private bool _isEnabled = true;


        #endregion

        /// <summary>
        /// Creates a new empty MakerDesignerDetail and passes true as the third base argument,
        /// where the entity-taking constructor passes false.
        /// </summary>
        public MakerDesignerDetailViewModel
            (INavigationContext context,
            bool isStartMarkingDirty)
            : base(new MakerDesignerDetail(), context, true, isStartMarkingDirty, true) { }


        #region Command & Events

        
        /// <summary>
        /// Built on first read and kept in the field, so every binding shares one instance;
        /// executing it runs OpenUsageDialog.
        /// </summary>
        public RelayCommand OpenUsageDialogCommand
        {
            get
            {
                return _openUsageDialogCommand ?? (_openUsageDialogCommand = new RelayCommand(OpenUsageDialog, CanOpenUsageDialog));
            }
        }

        #endregion 


        #region Methods

        /// <summary>
        /// Takes the value by ref so it can overwrite the incoming selection. When the wrapper is
        /// disabled any requested value becomes false, and when enabled it is left as given.
        /// </summary>
        private void OnIsSelectedChanging(ref bool value)
        {
            if (_isEnabled == false)
            {
                value = false;
            }
        }

        /// <summary>
        /// The null check avoids a NullReferenceException when no handler has been attached.
        /// </summary>
        private void RaiseSelectionChanged()
        {
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }

        /// <summary>
        /// Passes this wrapper itself, along with the current navigation context, to the navigation
        /// call.
        /// </summary>
        private void OpenUsageDialog()
        {
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToMakerModelUsageDialog(NavigationContext, this);
        }

        #endregion

        /// <summary>
        /// Chains to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MakerDesignerDetailViewModel(MakerDesignerDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public MakerDesignerDetailViewModel(MakerDesignerDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the context-only constructor with isStartMarkingDirty set to true, which
        /// creates a fresh entity.
        /// </summary>
        public MakerDesignerDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
        private bool _canOpenUsageDialog;


        /// <summary>
        /// Unlike the entity properties, the setter has no equality check and marks nothing dirty;
        /// it raises the notification on every assignment.
        /// </summary>
        public bool CanOpenUsageDialog
        {
            get { return _canOpenUsageDialog; }
            set
            {
                _canOpenUsageDialog = value;
                RaisePropertyChanged(() => CanOpenUsageDialog);
            }
        }
    }
}
