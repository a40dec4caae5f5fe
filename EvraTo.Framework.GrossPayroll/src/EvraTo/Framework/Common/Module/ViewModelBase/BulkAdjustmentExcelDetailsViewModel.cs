/*
 * Wraps a BulkAdjustmentExcelDetails row for binding, with string and flag properties that read
 * from and write straight into the base class's Entity. Entity-backed setters write and call
 * AddConditionalIsDirty only when Equals reports a change. While an entity exists, they raise
 * PropertyChanged on every assignment. AdjustmentType is different: it lives in a field on this
 * view model, so its value is never placed in the entity. Constructors either wrap a supplied
 * entity or create an empty one, and pass a dirty-marking flag that defaults to true.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class BulkAdjustmentExcelDetailsViewModel: BaseEntityWrapper<BulkAdjustmentExcelDetails>
    {
        #region PROPERTIES

        public string PpcId
        {
            // Null both for a missing entity and for an entity whose value is null.
            get => Entity?.PpcId;
            set
            {
                if (Entity != null)
                {
                    // Strings compare by content, ordinal and case-sensitive. Assigning "abc" over
                    // "ABC" is written and marks the wrapper dirty, while assigning an equal
                    // string is skipped.
                    if (!Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PpcId);
                }
            }
        }

        public string CrewId
        {
            get => Entity?.CrewId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        public string CrewPCN
        {
            get => Entity?.CrewPCN;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        public string CrewFullName
        {
            get => Entity?.CrewFullName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFullName, value))
                    {
                        Entity.CrewFullName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewFullName);
                }
            }
        }

        public string RankDescription
        {
            get => Entity?.RankDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        public string RankShortCode
        {
            get => Entity?.RankShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        public string CrewStatusId
        {
            get => Entity?.CrewStatusId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewStatusId, value))
                    {
                        Entity.CrewStatusId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewStatusId);
                }
            }
        }

        public string ErrorMessage
        {
            get => Entity?.ErrorMessage;
            set
            {
                if (Entity != null)
                {
                    // Assigning the same message again skips the write and the dirty mark, but the
                    // notification below still fires, so bound controls re-read it.
                    if (!Equals(Entity.ErrorMessage, value))
                    {
                        Entity.ErrorMessage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ErrorMessage);
                }
            }
        }

        public bool IsCrewExcluded
        {
            // A missing entity reads as not excluded, the same as an entity whose flag is false.
            get => Entity?.IsCrewExcluded ?? false;
            set
            {
                if (Entity != null)
                {
                    // Each real toggle calls AddConditionalIsDirty. Setting the flag back to its
                    // earlier value is just another change, and this class does not undo a
                    // previous mark.
                    if (!Equals(Entity.IsCrewExcluded, value))
                    {
                        Entity.IsCrewExcluded = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCrewExcluded);
                }
            }
        }

        public string PphId
        {
            get => Entity?.PphId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PphId, value))
                    {
                        Entity.PphId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PphId);
                }
            }
        }


        /// <summary>
        /// Held only on the view model and never copied into the wrapped BulkAdjustmentExcelDetails
        /// object; it starts as null for every new wrapper.
        /// </summary>
        private string _adjustmentType;
        public string AdjustmentType
        {
            get => _adjustmentType;
            // Goes through the base Set helper instead of the entity. Unlike the entity-backed
            // properties, this setter does not call AddConditionalIsDirty itself and does not
            // depend on Entity being present.
            set => Set(() => AdjustmentType, ref _adjustmentType, value);
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Wraps a supplied entity with dirty marking on by default.
        /// </summary>
        public BulkAdjustmentExcelDetailsViewModel(BulkAdjustmentExcelDetails entity, INavigationContext context) : this(entity, context, true) { }

        public BulkAdjustmentExcelDetailsViewModel(BulkAdjustmentExcelDetails entity, INavigationContext context, bool isStartMarkingDirty) :
            base(entity, context, false, isStartMarkingDirty, true) { }

        public BulkAdjustmentExcelDetailsViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Creates an empty entity so setters always have a target; the third base argument is true
        /// here and false when an entity is supplied.
        /// </summary>
        public BulkAdjustmentExcelDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new BulkAdjustmentExcelDetails(), context, true, isStartMarkingDirty, true) { }

        /// <summary>
        /// Leaves all setup to the base default; entity-backed setters take effect only if the base
        /// provides an entity, though AdjustmentType works either way.
        /// </summary>
        public BulkAdjustmentExcelDetailsViewModel() { }

        #endregion
    }
}
