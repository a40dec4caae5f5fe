/*
 * Exposes the fields of a transfer-file record for binding, reading through to the wrapped
 * TransferFileData and writing changes back. The properties keep the entity's lower-case names as
 * they stand. Constructors either wrap a given record or create a new one, and the two-argument
 * forms pass true for isStartMarkingDirty. The companion partial declaration adds generatedOn and
 * its day-level text, FilteredDate.
 */
using System;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    /// <summary>
    /// Editable wrapper for one transfer file from a payment run. Setters do nothing while Entity
    /// is null, mark dirty only on a real change, and always notify.
    /// </summary>
    public partial class TransferFileDataViewModel : BaseEntityWrapper<TransferFileData>
    {
        public string payRunNo
        {
            get => Entity?.payRunNo;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.payRunNo, value))
                    {
                        Entity.payRunNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => payRunNo);
                }
            }
        }
        public string epxId
        {
            get => Entity?.epxId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.epxId, value))
                    {
                        Entity.epxId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => epxId);
                }
            }
        }
        public string fileType
        {
            get => Entity?.fileType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.fileType, value))
                    {
                        Entity.fileType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => fileType);
                }
            }
        }
        public bool isError
        {
            // Reads false when there is no Entity.
            get => Entity != null && Entity.isError;
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both bool values and compares them. A flip between true and
                    // false is a change, while assigning true again is not.
                    if (!Equals(Entity.isError, value))
                    {
                        Entity.isError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => isError);
                }
            }
        }
        #region Constructor
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public TransferFileDataViewModel(TransferFileData entity, INavigationContext context)
            : this(entity, context, true)
        {

        }

        /// <summary>
        /// Passes false as the third base argument, where the overload that creates a new
        /// TransferFileData passes true. isStartMarkingDirty is forwarded unchanged.
        /// </summary>
        public TransferFileDataViewModel(TransferFileData entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true to the overload that creates a new record,
        /// so Entity is set from the start.
        /// </summary>
        public TransferFileDataViewModel(INavigationContext context)
            : this(context, true)
        {

        }

        /// <summary>
        /// Creates a fresh transfer record to wrap.
        /// </summary>
        public TransferFileDataViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TransferFileData(), context, true, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// No entity is supplied here. Until one is set, every getter reads null or false and every
        /// setter is ignored.
        /// </summary>
        public TransferFileDataViewModel()
        {

        }

        #endregion Constructor
    }
}
