/*
 * Wraps one discharge event entity so a view can bind to and edit it. Each data property reads
 * from and writes through to the wrapped entity, and a real change marks the wrapper unsaved. Next
 * to those it keeps its own state: a bindable command, a list of tank types and a child collection
 * of the same wrapper type, so instances can form a nested tree. Every constructor lets the base
 * class store the entity first and then runs OnInitialised. That method splits the stored
 * comma-separated tank types into TankTypeList once.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class EnvironmentLogbookDischargeEventViewModel :
        BaseEntityWrapper<EnvironmentLogbookDischargeEvent>
    {
        #region Private Properties
        private string _menuName;
        /// <summary>
        /// Backing field for ChildMenuList. Its items are the same wrapper type, so each child can
        /// hold its own children to any depth.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentLogbookDischargeEventViewModel> _childMenuList;
        private bool _isExpandable;
        /// <summary>
        /// Backing field for ActionCommand. It is null until a caller assigns a command, which
        /// RaiseCommandChange checks for.
        /// </summary>
        private RelayCommand _actionCommand;
        /// <summary>
        /// Backing field for TankTypeList. OnInitialised fills it through the property setter and
        /// nothing here clears it.
        /// </summary>
        private List<string> _tankTypeList;
        /// <summary>
        /// This is a plain public delegate field, not an event. Assigning it with = replaces every
        /// earlier handler, and code outside the class can invoke it or set it to null directly.
        /// </summary>
        public Action<EnvironmentLogbookDischargeEventViewModel> IsSelectionChanged;
        private bool _isSelected;
        private bool _isSelectionEnabled;
        private bool _isEnabled = true;
        #endregion

        /// <summary>
        /// Every property below follows one rule. The getter returns the entity value, or the
        /// type's default when there is no entity. The setter does nothing at all when there is no
        /// entity. When the value differs, it is written and the wrapper is marked unsaved through
        /// AddConditionalIsDirty. The change notification is raised even when the value is
        /// unchanged.
        /// </summary>
        public string LogbookTypeId
        {
            get { return Entity?.LogbookTypeId; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so clearing an already null field
                    // does not mark the wrapper unsaved.
                    if (!object.Equals(Entity.LogbookTypeId, value))
                    {
                        Entity.LogbookTypeId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the inequality check, so bindings are refreshed even
                    // when nothing was written.
                    RaisePropertyChanged(() => LogbookTypeId);
                }
            }
        }
        public string LogbookTypeName
        {
            get { return Entity?.LogbookTypeName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeName, value))
                    {
                        Entity.LogbookTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeName);
                }
            }
        }
        /// <summary>
        /// Nullable, so a missing entity and a stored null both read as null. Boxed decimals
        /// compare by numeric value, so with 2.5 stored, assigning 2.50 counts as unchanged:
        /// nothing is written, nothing is marked unsaved and the stored scale stays 2.5.
        /// </summary>
        public decimal? LogbookTypeSortOrder
        {
            get { return Entity?.LogbookTypeSortOrder; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LogbookTypeSortOrder, value))
                    {
                        Entity.LogbookTypeSortOrder = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LogbookTypeSortOrder);
                }
            }
        }
        public int DischargeEventCode
        {
            // A missing entity reads as 0, so a bound control cannot tell "no entity" from a real
            // code of 0.
            get { return Entity?.DischargeEventCode ?? 0; }
            set
            {
                if (Entity != null)
                {
                    // For value types, object.Equals compares boxed values, so assigning the same
                    // number does not count as a change.
                    if (!object.Equals(Entity.DischargeEventCode, value))
                    {
                        Entity.DischargeEventCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeEventCode);
                }
            }
        }
        public string DischargeEventName
        {
            get { return Entity?.DischargeEventName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeEventName, value))
                    {
                        Entity.DischargeEventName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeEventName);
                }
            }
        }
        /// <summary>
        /// This is nullable, so a null enum value can be stored and compared like the nullable
        /// strings.
        /// </summary>
        public DischargeType? DischargeType
        {
            get { return Entity?.DischargeType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }
        public string ViewName
        {
            get { return Entity?.ViewName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ViewName, value))
                    {
                        Entity.ViewName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ViewName);
                }
            }
        }
        public bool ApplicableForAdd
        {
            // A missing entity reads as false. The same applies to the other bool flags in this
            // class.
            get { return Entity?.ApplicableForAdd ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForAdd, value))
                    {
                        Entity.ApplicableForAdd = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForAdd);
                }
            }
        }
        public bool ApplicableForFilter
        {
            get { return Entity?.ApplicableForFilter ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForFilter, value))
                    {
                        Entity.ApplicableForFilter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForFilter);
                }
            }
        }
        public bool ApplicableForCopy
        {
            get { return Entity?.ApplicableForCopy ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForCopy, value))
                    {
                        Entity.ApplicableForCopy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForCopy);
                }
            }
        }
        public string EalIdAnnexure
        {
            get { return Entity?.EalIdAnnexure; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EalIdAnnexure, value))
                    {
                        Entity.EalIdAnnexure = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EalIdAnnexure);
                }
            }
        }
        public string GroupName
        {
            get { return Entity?.GroupName; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GroupName, value))
                    {
                        Entity.GroupName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GroupName);
                }
            }
        }
        /// <summary>
        /// A string id, so comparison is ordinal and case-sensitive through object.Equals. Changing
        /// "abc" to "ABC" counts as a change and marks the wrapper unsaved.
        /// </summary>
        public string DischargeEventId
        {
            get { return Entity?.DischargeEventId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeEventId, value))
                    {
                        Entity.DischargeEventId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeEventId);
                }
            }
        }
        /// <summary>
        /// ApplicableForSea and ApplicableForPort are separate flags with their own dirty checks.
        /// Nothing here keeps them exclusive, so both true or both false can be stored.
        /// </summary>
        public bool ApplicableForSea
        {
            get { return Entity?.ApplicableForSea ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForSea, value))
                    {
                        Entity.ApplicableForSea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForSea);
                }
            }
        }
        public bool ApplicableForPort
        {
            get { return Entity?.ApplicableForPort ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ApplicableForPort, value))
                    {
                        Entity.ApplicableForPort = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApplicableForPort);
                }
            }
        }
        public string Param1
        {
            get { return Entity?.Param1; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Param1, value))
                    {
                        Entity.Param1 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Param1);
                }
            }
        }
        public string Param2
        {
            get { return Entity?.Param2; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Param2, value))
                    {
                        Entity.Param2 = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Param2);
                }
            }
        }
        /// <summary>
        /// Unlike DischargeEventCode, this keeps null distinct from 0. With null stored, assigning
        /// 0 is a change and marks the wrapper unsaved. A missing entity also reads as null.
        /// </summary>
        public int? QuantityCalculation
        {
            get { return Entity?.QuantityCalculation; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.QuantityCalculation, value))
                    {
                        Entity.QuantityCalculation = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => QuantityCalculation);
                }
            }
        }
        /// <summary>
        /// Nullable, so a null read here can mean either that there is no entity or that the entity
        /// holds null. Callers cannot tell these apart through this property.
        /// </summary>
        public int? FailureEventDischargeCode
        {
            get { return Entity?.FailureEventDischargeCode; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FailureEventDischargeCode, value))
                    {
                        Entity.FailureEventDischargeCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FailureEventDischargeCode);
                }
            }
        }
        /// <summary>
        /// This is the raw comma-separated form. TankTypeList is derived from it only once, in
        /// OnInitialised.
        /// </summary>
        public string RequiredTankType
        {
            get { return Entity?.RequiredTankType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RequiredTankType, value))
                    {
                        // Only the raw string is updated here. TankTypeList keeps the list split
                        // at construction, for example still ["A"] after this is set to "A,B".
                        Entity.RequiredTankType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequiredTankType);
                }
            }
        }
        public string EamId
        {
            get { return Entity?.EamId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EamId, value))
                    {
                        Entity.EamId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EamId);
                }
            }
        }
        public string EadId
        {
            get { return Entity?.EadId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EadId, value))
                    {
                        Entity.EadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EadId);
                }
            }
        }
        /// <summary>
        /// EamIsActive and EamIsMandatory are checked independently. Setting one never changes the
        /// other, and each marks the wrapper unsaved only when its own value changes.
        /// </summary>
        public bool EamIsActive
        {
            get { return Entity?.EamIsActive ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EamIsActive, value))
                    {
                        Entity.EamIsActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EamIsActive);
                }
            }
        }
        public bool EamIsMandatory
        {
            get { return Entity?.EamIsMandatory ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EamIsMandatory, value))
                    {
                        Entity.EamIsMandatory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EamIsMandatory);
                }
            }
        }
        public int EamSortNo
        {
            // A missing entity reads as 0, the same as a real sort number of 0.
            get { return Entity?.EamSortNo ?? 0; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EamSortNo, value))
                    {
                        Entity.EamSortNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EamSortNo);
                }
            }
        }
        public string WalIdWorkflowTemplate
        {
            get { return Entity?.WalIdWorkflowTemplate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WalIdWorkflowTemplate, value))
                    {
                        Entity.WalIdWorkflowTemplate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WalIdWorkflowTemplate);
                }
            }
        }

        #region Constructor

        /// <summary>
        /// Passes only the entity and context, so the base class's own defaults apply to the
        /// settings the other overloads give explicitly. OnInitialised must come after the base
        /// constructor, because it reads Entity.
        /// </summary>
        public EnvironmentLogbookDischargeEventViewModel(EnvironmentLogbookDischargeEvent entity, INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Constructor for a discharge event object
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="context"></param>
        public EnvironmentLogbookDischargeEventViewModel(EnvironmentLogbookDischargeEvent entity, INavigationContext context,bool isStartMarkingDirty)
                : base(entity, context, false, isStartMarkingDirty,true)
        {
            // The wrapped entity is already assigned by the base constructor at this point, so
            // OnInitialised can read it.
            OnInitialised();
        }
        /// <summary>
        /// This overload always wraps a freshly created entity and passes true where the other
        /// overload passes false. Any tank types therefore come only from that new entity's
        /// defaults.
        /// </summary>
        public EnvironmentLogbookDischargeEventViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new EnvironmentLogbookDischargeEvent(), context, true, isStartMarkingDirty,true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Splits the stored comma-separated tank types into a list, for example "A,B" gives ["A",
        /// "B"]. Only the comma is used, so spaces are kept (" B") and empty entries remain ("A,,B"
        /// gives three items). This runs only at construction, so a later change to
        /// RequiredTankType does not rebuild TankTypeList.
        /// </summary>
        private void OnInitialised()
        {
            // With no entity, or a null, empty or whitespace-only value, TankTypeList is left as
            // it was, which is null unless set elsewhere.
            if (Entity != null && !string.IsNullOrWhiteSpace(Entity.RequiredTankType))
            {
                // Split keeps a trailing empty entry, so "A,B," gives ["A", "B", ""]. The result
                // is assigned through the TankTypeList setter and not the field, so bound views
                // are notified even during construction.
                TankTypeList = Entity.RequiredTankType.Split(',').ToList();
            }
        } 
        #endregion
        /// <summary>
        /// Call this after a change that affects whether ActionCommand can run, so bound buttons
        /// query CanExecute again. When no command is set, nothing happens.
        /// </summary>
        public void RaiseCommandChange()
        {
            if (ActionCommand != null)
            {
                // RelayCommand raises its CanExecuteChanged event here, and bound controls call
                // CanExecute again to enable or disable themselves.
                ActionCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// This is wrapper state, not entity data. Setting it never marks the wrapper unsaved, and
        /// the setter notifies without an equality check, so assigning the same command again still
        /// raises the notification.
        /// </summary>
        public RelayCommand ActionCommand
        {
            get { return _actionCommand; }
            set
            {
                _actionCommand = value;
                RaisePropertyChanged(() => ActionCommand);
            }
        }

        /// <summary>
        /// List&lt;string&gt; raises no change notifications of its own. Adding to or removing from
        /// the existing list does not refresh bindings, so a new list must be assigned through this
        /// setter for views to update.
        /// </summary>
        public List<string> TankTypeList
        {
            get { return _tankTypeList; }
            set
            {
                _tankTypeList = value;
                RaisePropertyChanged(() => TankTypeList);
            }
        }
        /// <summary>
        /// Only replacing the whole collection raises this notification, and it is raised even when
        /// the same instance is assigned again. Setting it never marks the wrapper unsaved.
        /// </summary>
        public SpecialisedObservableCollection<EnvironmentLogbookDischargeEventViewModel> ChildMenuList
        {
            get { return _childMenuList; }
            set
            {
                _childMenuList = value;
                RaisePropertyChanged(() => ChildMenuList);
            }
        }

        /// <summary>
        /// Unlike ActionCommand and TankTypeList, this state is stored on the entity. Toggling it
        /// marks the wrapper unsaved, and with no entity it reads as false.
        /// </summary>
        public bool IsEnabled
        {
            get { return Entity == null ? default(bool) : Entity.IsEnabled; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsEnabled, value))
                    {
                        Entity.IsEnabled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEnabled);
                }
            }
        }

        /// <summary>
        /// Stored on the entity like IsEnabled. Changing whether a node can expand is therefore an
        /// unsaved change, and a missing entity reads as false.
        /// </summary>
        public bool IsExpandable
        {
            get { return Entity == null ? default(bool) : Entity.IsExpandable; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsExpandable, value))
                    {
                        Entity.IsExpandable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsExpandable);
                }
            }
        }

        /// <summary>
        /// A missing entity and a stored null both read as null. Assigning null over a stored null
        /// changes nothing and marks nothing unsaved, but the notification is still raised.
        /// </summary>
        public string MenuName
        {
            get { return Entity == null ? default(string) : Entity.MenuName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MenuName, value))
                    {
                        Entity.MenuName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MenuName);
                }
            }
        }
    }
}
