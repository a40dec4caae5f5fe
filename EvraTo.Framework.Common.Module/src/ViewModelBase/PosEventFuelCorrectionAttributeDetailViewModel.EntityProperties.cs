/*
 * Exposes the fields of a fuel correction attribute record as bindable properties for a view. Each
 * record-backed setter writes through to the wrapped Entity, calls AddConditionalIsDirty only when
 * Equals sees a different value, and then raises PropertyChanged for that property. With no
 * Entity, the getters return null or false and the setters do nothing. Items, TypeName and
 * AttachmentCount are kept in fields of the view model through base.Set rather than in the record.
 * The constructors either wrap a supplied record or create a new blank one, and forward their
 * flags to BaseEntityWrapper.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a PosEventFuelCorrectionAttributeDetail. Record-backed properties mark the record
    /// changed on a real edit. Items, TypeName and AttachmentCount live only on this view model.
    /// </summary>
    public partial class PosEventFuelCorrectionAttributeDetailViewModel : BaseEntityWrapper<PosEventFuelCorrectionAttributeDetail>
    {

        #region Public Properties
        /// <summary>
        /// Only assigning a whole new collection goes through this setter. Edits made inside the
        /// collection do not run it and do not touch the wrapped record.
        /// </summary>
        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            // base.Set receives the backing field by reference along with the property expression.
            // Unlike the record-backed setters below, no AddConditionalIsDirty call follows it
            // here.
            set { base.Set(() => Items, ref _items, value); }
        }
        /// <summary>
        /// Not computed from PlkTypeId or any other id on the record. It holds only what a caller
        /// assigns.
        /// </summary>
        public string TypeName
        {
            get { return _typeName; }
            set { base.Set(() => TypeName, ref _typeName, value); }
        }
        /// <summary>
        /// Kept apart from Items and never recalculated from it here, so code that adds or removes
        /// documents must update this count itself to keep the two in agreement.
        /// </summary>
        public int AttachmentCount
        {
            get { return _attachmentCount; }
            set { base.Set(() => AttachmentCount, ref _attachmentCount, value); }
        }
        /// <summary>
        /// The record is written before AddConditionalIsDirty runs, so anything it reads already
        /// sees the new value. Ids compare ordinally, so a case-only change is an edit.
        /// </summary>
        public string FcaId
        {
            // Reading with no record gives null instead of throwing, so a binding evaluated before
            // a record exists shows an empty value.
            get { return Entity != null ? Entity.FcaId : null; }

            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal, so assigning null over a null id
                    // neither writes to the record nor marks it changed.
                    if (!object.Equals(Entity.FcaId, value))
                    {
                        Entity.FcaId = value;
                        AddConditionalIsDirty();
                    }
                    // This is sent after the write and the changed mark, so a handler sees the
                    // updated record.
                    RaisePropertyChanged(() => FcaId);
                }
            }
        }

        public string FcdId
        {
            get { return Entity != null ? Entity.FcdId : null; }

            set
            {
                // With no record the assignment is dropped and no PropertyChanged is raised, so
                // the view keeps showing null.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FcdId, value))
                    {
                        Entity.FcdId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was the same, so a bound control is refreshed
                    // every time this setter runs with a record present.
                    RaisePropertyChanged(() => FcdId);
                }
            }
        }

        public string PlkIdFuelCorrectionTypeAttribute
        {
            get { return Entity != null ? Entity.PlkIdFuelCorrectionTypeAttribute : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdFuelCorrectionTypeAttribute, value))
                    {
                        // Only the id is stored. No lookup or validation runs, so any string is
                        // accepted, including a blank one.
                        Entity.PlkIdFuelCorrectionTypeAttribute = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdFuelCorrectionTypeAttribute);
                }
            }
        }

        /// <summary>
        /// Null and an empty string are different values here, so clearing a field from null to ""
        /// marks the record changed.
        /// </summary>
        public string TextValue
        {
            get { return Entity != null ? Entity.TextValue : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TextValue, value))
                    {
                        Entity.TextValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TextValue);
                }
            }
        }

        /// <summary>
        /// This only flags the record and removes nothing here. With no record, it reads as false,
        /// that is, not deleted.
        /// </summary>
        public Boolean IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : false; }

            set
            {
                if (Entity != null)
                {
                    // Boolean.Equals is used because this field cannot be null. For example, with
                    // IsDeleted already true, assigning true skips the write and the changed mark
                    // but still raises PropertyChanged.
                    if (!Entity.IsDeleted.Equals(value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Setting this id does not touch FuelType. Each is stored exactly as given.
        /// </summary>
        public string PlkIdFuelType
        {
            get { return Entity != null ? Entity.PlkIdFuelType : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdFuelType, value))
                    {
                        Entity.PlkIdFuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdFuelType);
                }
            }
        }

        public string FuelType
        {
            // Returns the stored text as it is. On read it is not derived from PlkIdFuelType.
            get { return Entity != null ? Entity.FuelType : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.FuelType, value))
                    {
                        Entity.FuelType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FuelType);
                }
            }
        }

        /// <summary>
        /// UnitId and UnitName are independent. Changing one leaves the other as it was.
        /// </summary>
        public string UnitId
        {
            get { return Entity != null ? Entity.UnitId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitId, value))
                    {
                        Entity.UnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitId);
                }
            }
        }

        public string UnitName
        {
            get { return Entity != null ? Entity.UnitName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UnitName, value))
                    {
                        Entity.UnitName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UnitName);
                }
            }
        }

        /// <summary>
        /// Follows the same write-through pattern: the value is written to the record, the record
        /// is marked changed only on a real difference, and then the change is announced.
        /// </summary>
        public string EquipmentName
        {
            get { return Entity != null ? Entity.EquipmentName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.EquipmentName, value))
                    {
                        Entity.EquipmentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EquipmentName);
                }
            }
        }

        public string Remarks
        {
            get { return Entity != null ? Entity.Remarks : null; }

            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal and exact, so trailing spaces or a change of
                    // letter case count as an edit and mark the record changed.
                    if (!object.Equals(Entity.Remarks, value))
                    {
                        Entity.Remarks = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remarks);
                }
            }
        }

        /// <summary>
        /// TankId and TankName, like GradeId and GradeName, are set separately, and neither is
        /// derived from the other.
        /// </summary>
        public string TankId
        {
            get { return Entity != null ? Entity.TankId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankId, value))
                    {
                        Entity.TankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankId);
                }
            }
        }

        public string GradeId
        {
            get { return Entity != null ? Entity.GradeId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradeId, value))
                    {
                        Entity.GradeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeId);
                }
            }
        }

        public string TankName
        {
            get { return Entity != null ? Entity.TankName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TankName, value))
                    {
                        Entity.TankName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TankName);
                }
            }
        }

        public string GradeName
        {
            get { return Entity != null ? Entity.GradeName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GradeName, value))
                    {
                        Entity.GradeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => GradeName);
                }
            }
        }

        /// <summary>
        /// Stored and compared like the other ids. Nothing here checks that it agrees with FcdId or
        /// FcaId.
        /// </summary>
        public string CdaId
        {
            get { return Entity != null ? Entity.CdaId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CdaId, value))
                    {
                        Entity.CdaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CdaId);
                }
            }
        }

        /// <summary>
        /// CategoryName is a separate property, and setting this id leaves that name as it was.
        /// </summary>
        public string PlkCategoryId
        {
            get { return Entity != null ? Entity.PlkCategoryId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkCategoryId, value))
                    {
                        Entity.PlkCategoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkCategoryId);
                }
            }
        }

        /// <summary>
        /// TypeName on this view model is not refreshed when this id changes. The two are kept in
        /// step only by whoever sets them.
        /// </summary>
        public string PlkTypeId
        {
            get { return Entity != null ? Entity.PlkTypeId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkTypeId, value))
                    {
                        Entity.PlkTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkTypeId);
                }
            }
        }

        /// <summary>
        /// Held separately from UnitId. The two are stored independently, and setting one does not
        /// change the other.
        /// </summary>
        public string PlkUnitId
        {
            get { return Entity != null ? Entity.PlkUnitId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkUnitId, value))
                    {
                        Entity.PlkUnitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkUnitId);
                }
            }
        }

        /// <summary>
        /// This is not nullable. With no record it reads as false, and setting it is ignored.
        /// </summary>
        public Boolean ConsiderForCII
        {
            get { return Entity != null ? Entity.ConsiderForCII : false; }

            set
            {
                if (Entity != null)
                {
                    // For example, with the flag false and true assigned, the record gets true and
                    // AddConditionalIsDirty runs once. Assigning true again only raises
                    // PropertyChanged.
                    if (!Entity.ConsiderForCII.Equals(value))
                    {
                        Entity.ConsiderForCII = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ConsiderForCII);
                }
            }
        }

        /// <summary>
        /// This is stored independently of IsDeleted. Setting one does not set or clear the other.
        /// </summary>
        public string RemoveFromCorrectionReason
        {
            get { return Entity != null ? Entity.RemoveFromCorrectionReason : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RemoveFromCorrectionReason, value))
                    {
                        // Any string is accepted as given. Since empty differs from null,
                        // replacing a null reason with an empty one counts as a change.
                        Entity.RemoveFromCorrectionReason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RemoveFromCorrectionReason);
                }
            }
        }

        public string PlkIdContainerConsumptionType
        {
            get { return Entity != null ? Entity.PlkIdContainerConsumptionType : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlkIdContainerConsumptionType, value))
                    {
                        Entity.PlkIdContainerConsumptionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlkIdContainerConsumptionType);
                }
            }
        }

        /// <summary>
        /// The name is not looked up from PlkIdContainerConsumptionType. Both must be set to stay
        /// in step.
        /// </summary>
        public string ContainerConsumptionTypeName
        {
            get { return Entity != null ? Entity.ContainerConsumptionTypeName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContainerConsumptionTypeName, value))
                    {
                        Entity.ContainerConsumptionTypeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ContainerConsumptionTypeName);
                }
            }
        }

        /// <summary>
        /// Stored without checks like the other ids. Only a real change marks the record.
        /// </summary>
        public string PlaId
        {
            get { return Entity != null ? Entity.PlaId : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PlaId, value))
                    {
                        Entity.PlaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlaId);
                }
            }
        }

        /// <summary>
        /// Not looked up from PlkCategoryId. It keeps whatever text was last assigned.
        /// </summary>
        public string CategoryName
        {
            get { return Entity != null ? Entity.CategoryName : null; }

            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CategoryName, value))
                    {
                        Entity.CategoryName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CategoryName);
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        /// <summary>
        /// The short overloads pass true for isStartMarkingDirty. A record passed in reaches the
        /// base with false as the third argument.
        /// </summary>
        public PosEventFuelCorrectionAttributeDetailViewModel(PosEventFuelCorrectionAttributeDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The caller's isStartMarkingDirty goes to the base unchanged. The fifth argument is true
        /// here, as in the other constructor that calls the base with arguments.
        /// </summary>
        public PosEventFuelCorrectionAttributeDetailViewModel(PosEventFuelCorrectionAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Chains to the two-argument constructor, so this path always starts from a newly created
        /// blank record rather than an existing one.
        /// </summary>
        public PosEventFuelCorrectionAttributeDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a blank record for a new row, and the base gets true as the third argument.
        /// </summary>
        public PosEventFuelCorrectionAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PosEventFuelCorrectionAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Calls the base's parameterless constructor, so no record or navigation context is passed
        /// here.
        /// </summary>
        public PosEventFuelCorrectionAttributeDetailViewModel()
        {
        }
        #endregion Constructors
    }
}
