/*
 * Wraps a DefectRequisition entity for binding. Each entity field is mirrored as a property that
 * reads through to Entity and, when Entity exists, writes back, flags the wrapper dirty on a real
 * change and raises a change notification. A second group of properties lives only on the view
 * model in backing fields: the linked defect list, vessel id, selection and add-button state.
 * Setting or clearing IsChecked broadcasts the new value over the default messenger under the
 * "RequisitionSelection" token. Unlink passes this instance to the OnUnlinked delegate once the
 * user confirms removal, and ShowLinkedDefect starts loading linked defects through
 * GetLinkedDefects.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    // Entity: DefectRequisition -> BaseEntityWrapper<T>

    public partial class DefectRequisitionViewModel : BaseEntityWrapper<DefectRequisition>
    {

        #region Action
        #endregion
        #region Private Variables    
        #endregion
        #region Commands
        #endregion
        #region Calculated Properties
        /// <summary>
        /// Held on the view model, not the entity, so replacing the list never calls
        /// AddConditionalIsDirty. Set raises the change notification only when the new value does
        /// not equal the stored one.
        /// </summary>
        public SpecialisedObservableCollection<LinkedDefect> LinkedDefectList { get { return _linkedDefectList; } set { Set(() => LinkedDefectList, ref _linkedDefectList, value); } }
        /// <summary>
        /// Like LinkedDefectList, a view-model-only value: changing it leaves the entity and the
        /// dirty state untouched.
        /// </summary>
        public String VesselId { get { return _vesselId; } set { Set(() => VesselId, ref _vesselId, value); } }
        /// <summary>
        /// Selection flag for this requisition. It is not stored on the entity, so toggling it does
        /// not mark the wrapper dirty.
        /// </summary>
        public Boolean IsChecked
        {
            get { return _isChecked; }
            set
            {

                // Set returns true only when the stored value changed, so assigning the same value
                // twice sends no second message.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // The field is updated before sending, so a receiver that reads IsChecked back
                    // sees the new state. Only recipients registered for Boolean messages with the
                    // "RequisitionSelection" token receive it.
                    Messenger.Default.Send<Boolean>(IsChecked, "RequisitionSelection");
                }
            }
        }
        /// <summary>
        /// View-model-only flag with no side effect beyond the change notification raised by Set.
        /// </summary>
        public Boolean IsAddButton { get { return _isAddButton; } set { Set(() => IsAddButton, ref _isAddButton, value); } }

        #endregion
        #region Real Properties
        #region Custom Code
        #endregion

        private void ShowLinkedDefect()
        {
            // The task is kept only in a local and is not awaited, so this method returns before
            // the linked defects have finished loading.
            Task linkedDefectTask = GetLinkedDefects();
        }

        /// <summary>
        /// Does not touch the entity or IsDeleted itself. The only effect after confirmation is the
        /// call to the OnUnlinked delegate.
        /// </summary>
        private void Unlink()
        {
            // Confirm takes a callback instead of returning a result, so the unlink happens later,
            // inside the callback, after the user answers.
            VMService.DialogService.Confirm("Are you sure to remove the selected requisition?", (eventArgs) =>
            {
                // The answer is a nullable Boolean: only an explicit true proceeds, while false or
                // null leaves the requisition linked.
                if (eventArgs.HasValue && eventArgs.Value)
                {
                    // Guards the case where no handler is attached; invoking a null delegate would
                    // throw a NullReferenceException.
                    if (OnUnlinked != null)
                    {
                        // Passes this wrapper so the handler receives the exact requisition the
                        // user confirmed.
                        OnUnlinked(this);
                    }
                }
            });
        }

        #region Custom Code
        #endregion
        #endregion
        #region Cleanup
            #region Cleanup Commands
            #endregion
            #region Cleanup Properties
            #endregion
            #region Custom Code
            #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Every entity-backed property below follows one pattern: read through to Entity, and on
        /// write compare, copy, mark dirty and notify.
        /// </summary>
        public String DrqId
        {
            // With no Entity the getter returns default(String), which is null, instead of
            // throwing.
            get { return Entity == null ? default(String) : Entity.DrqId; }
            set
            {
                // When Entity is null the assignment is dropped silently and no notification is
                // raised, so bindings keep showing null.
                if (Entity != null)
                {
                    // Object.Equals compares string contents and handles null on either side. For
                    // example, writing "A" over "A" skips the copy and AddConditionalIsDirty.
                    if (!Object.Equals(Entity.DrqId, value))
                    {
                        Entity.DrqId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised even when the value was unchanged, so every write with an Entity
                    // present notifies bindings, including a no-op write.
                    RaisePropertyChanged(() => DrqId);
                }
            }
        }
        /// <summary>
        /// Same pattern as DrqId: equal values skip AddConditionalIsDirty but still raise the
        /// notification.
        /// </summary>
        public String DwoId
        {
            get { return Entity == null ? default(String) : Entity.DwoId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public String OrderId
        {
            get { return Entity == null ? default(String) : Entity.OrderId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderId, value))
                    {
                        Entity.OrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderId);
                }
            }
        }
        /// <summary>
        /// PgrId and PtrId are separate entity fields with no link between them. Setting one never
        /// changes or notifies the other.
        /// </summary>
        public String PgrId
        {
            get { return Entity == null ? default(String) : Entity.PgrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PgrId);
                }
            }
        }
        public String PtrId
        {
            get { return Entity == null ? default(String) : Entity.PtrId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PtrId);
                }
            }
        }
        public String CoyId
        {
            get { return Entity == null ? default(String) : Entity.CoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        /// <summary>
        /// OrderNumber and OrderName are stored independently on the entity. Changing one leaves
        /// the other and its notification untouched.
        /// </summary>
        public String OrderNumber
        {
            get { return Entity == null ? default(String) : Entity.OrderNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderNumber, value))
                    {
                        Entity.OrderNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderNumber);
                }
            }
        }
        /// <summary>
        /// Enum-typed field. With no Entity the getter returns default(PurchaseOrderPriority), the
        /// enum value zero, whether or not a member is named for it.
        /// </summary>
        public PurchaseOrderPriority Priority
        {
            get { return Entity == null ? default(PurchaseOrderPriority) : Entity.Priority; }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both enum values and compares their type and underlying
                    // value. Assigning the current priority therefore does not mark the wrapper
                    // dirty.
                    if (!Object.Equals(Entity.Priority, value))
                    {
                        Entity.Priority = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Priority);
                }
            }
        }
        public String OrderName
        {
            get { return Entity == null ? default(String) : Entity.OrderName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderName, value))
                    {
                        Entity.OrderName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderName);
                }
            }
        }
        /// <summary>
        /// As with Priority, a missing Entity yields default(PurchaseOrderType), the zero value of
        /// that enum.
        /// </summary>
        public PurchaseOrderType OrderType
        {
            get { return Entity == null ? default(PurchaseOrderType) : Entity.OrderType; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OrderType, value))
                    {
                        Entity.OrderType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OrderType);
                }
            }
        }
        /// <summary>
        /// DepartmentShortCode and DepartmentName are set independently. Nothing here keeps the
        /// code and its name in step.
        /// </summary>
        public String DepartmentShortCode
        {
            get { return Entity == null ? default(String) : Entity.DepartmentShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }
        public String DepartmentName
        {
            get { return Entity == null ? default(String) : Entity.DepartmentName; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepartmentName, value))
                    {
                        Entity.DepartmentName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DepartmentName);
                }
            }
        }
        /// <summary>
        /// AccountCode and AccountCodeDescription are likewise separate. Changing the code does not
        /// refresh its description.
        /// </summary>
        public String AccountCode
        {
            get { return Entity == null ? default(String) : Entity.AccountCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }
        public String AccountCodeDescription
        {
            get { return Entity == null ? default(String) : Entity.AccountCodeDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountCodeDescription, value))
                    {
                        Entity.AccountCodeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCodeDescription);
                }
            }
        }
        /// <summary>
        /// Stored as plain text on the entity. No lookup or validation happens on assignment here.
        /// </summary>
        public String ExpectedPort
        {
            get { return Entity == null ? default(String) : Entity.ExpectedPort; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ExpectedPort, value))
                    {
                        Entity.ExpectedPort = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpectedPort);
                }
            }
        }
        /// <summary>
        /// Sets the flag on the entity and marks the wrapper dirty. Nothing in this setter removes
        /// the wrapper from any collection.
        /// </summary>
        public Boolean IsDeleted
        {
            // default(Boolean) is false, so a wrapper without an Entity reads as not deleted.
            get { return Entity == null ? default(Boolean) : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    // Both Booleans are boxed for Object.Equals. Writing the current value still
                    // raises the notification below but skips AddConditionalIsDirty.
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        #endregion

        #region Constructors

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity backing this view model instance.</param>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        public DefectRequisitionViewModel(
        DefectRequisition entity,
        INavigationContext context)

        : this(entity, context, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity backing this view model instance.</param>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        /// <param name="isStartMarkingDirty">Indicate whether to raise the inital property change events.</param>
        public DefectRequisitionViewModel(
        DefectRequisition entity,
        INavigationContext context,
        Boolean isStartMarkingDirty)

        : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        public DefectRequisitionViewModel(
        INavigationContext context)

        : this(context, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context belonging to the parent view model.</param>
        /// <param name="isStartMarkingDirty">Indicate whether to raise the inital property change events.</param>
        public DefectRequisitionViewModel(
        INavigationContext context,
        Boolean isStartMarkingDirty)

        : base(new DefectRequisition(), context, true, isStartMarkingDirty, true)
        {
        }

        ///
        /// <summary>
        /// Initialises a new instance of the <see cref="DefectRequisitionViewModel"/> class.
        /// </summary>
        public DefectRequisitionViewModel()
        {
        }

        #endregion
    }
}
