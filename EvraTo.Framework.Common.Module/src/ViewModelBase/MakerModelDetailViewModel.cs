/*
 * Exposes a MakerModelDetail record to data binding and lets the user open a usage dialog for it.
 * The three constructors wrap either a new, empty MakerModelDetail or an entity the caller
 * supplies. The data properties read from and write through to Entity, using the same change and
 * notification pattern as the other wrapper view models. OpenUsageDialogCommand hands this view
 * model to the navigation service, and CanOpenUsageDialog is a plain flag set from outside.
 * OnIsSelectedChanging refuses selection while _isEnabled is false, and RaiseSelectionChanged
 * invokes the SelectionChanged delegate if one is assigned.
 */
#region Using Directives
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Windows;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MakerModelDetailViewModel : BaseEntityWrapper<MakerModelDetail>
    {
        /// <summary>
        /// Backing field for CanOpenUsageDialog; it starts false, so the flag stays off until a
        /// caller sets it.
        /// </summary>
        private bool _canOpenUsageDialog;
        /// <summary>
        /// A public delegate field rather than an event: any holder can replace or clear it with =,
        /// and RaiseSelectionChanged calls whatever delegate is currently assigned.
        /// </summary>
        public Action SelectionChanged;
        #region Fields
        /// <summary>
        /// Created on the first read of OpenUsageDialogCommand and reused afterwards.
        /// </summary>
        private RelayCommand _openUsageDialogCommand;

        #endregion Fields

        #region Properties
        /// <summary>
        /// Returns null with no entity; the setter then ignores the value and raises nothing.
        /// </summary>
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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        public string ModelId
        {
            get { return Entity != null ? Entity.ModelId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModelId, value))
                    {
                        Entity.ModelId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelId);
                }
            }
        }

        public string ModelName
        {
            get { return Entity != null ? Entity.ModelName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ModelName, value))
                    {
                        Entity.ModelName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ModelName);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no entity; object.Equals compares the boxed booleans by
        /// value.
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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UsageCount);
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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RelationTypeId);
                }
            }
        }

        /// <summary>
        /// Stored on the entity like the other fields, so flipping it calls AddConditionalIsDirty
        /// just as any other edit does.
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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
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
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => REL_Id);
                }
            }
        }
        #endregion Properties
        #region Constructor

        /// <summary>
        /// Wraps a new, empty MakerModelDetail and passes true as the third base argument.
        /// </summary>
        public MakerModelDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new MakerModelDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Delegates to the three-argument constructor with isStartMarkingDirty set to true.
        /// </summary>
        public MakerModelDetailViewModel(MakerModelDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps the caller's entity and passes false as the third base argument; apart from the
        /// entity, this is the only place it differs from the first constructor.
        /// </summary>
        public MakerModelDetailViewModel(MakerModelDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #endregion Constructor
        #region Commands
        public RelayCommand OpenUsageDialogCommand
        {
            get
            {
                // The bool passed here is CanOpenUsageDialog read once, when the command is built;
                // setting the property later does not change the value the command was built with.
                return _openUsageDialogCommand
                    ?? (_openUsageDialogCommand = new RelayCommand(OpenUsageDialog, CanOpenUsageDialog));
            }
        }
        #endregion Commands
        #region Methods

        private void OnIsSelectedChanging(ref bool value)
        {
            // While disabled, a request to select is turned into false through the ref parameter,
            // so the caller ends up with false instead of the requested value.
            if (!_isEnabled)
            {
                value = false;
            }
        }
        private void RaiseSelectionChanged()
        {
            // The null check avoids a NullReferenceException when no handler has been assigned.
            if (SelectionChanged != null)
            {
                SelectionChanged();
            }
        }
        #endregion Methods
        #region Bool Properties
        /// <summary>
        /// Starts true, so OnIsSelectedChanging lets selection through until the field is cleared.
        /// </summary>
        private bool _isEnabled = true;
        private bool _isSelected;
        private bool _isFromMaintainer;
        private SpecialisedObservableCollection<MakerMaintainerDetailViewModel> _makerList;
        private string _parentId;

        private void OpenUsageDialog()
        {
            // Passes the current NavigationContext and this view model itself, so the dialog
            // receives this same instance.
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToMakerModelUsageDialog(NavigationContext, this);
        }
        #endregion Bool Properties

        public bool CanOpenUsageDialog
        {
            get { return _canOpenUsageDialog; }
            // Stores the value and raises the notification on every set, even when the value is
            // unchanged.
            set
            {
                _canOpenUsageDialog = value;
                RaisePropertyChanged(() => CanOpenUsageDialog);
            }
        }
    }
}
