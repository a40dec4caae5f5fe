/*
 * Wraps an ImportFromExcelRequest for binding, exposing the uploaded file bytes, the accounting
 * company id and the voucher journal type. Each getter reads through to Entity, with a null or
 * default fallback. Each setter writes only while an entity is wrapped, marks the wrapper dirty on
 * a change, and then raises PropertyChanged. The constructors either wrap a given request or
 * create an empty one, and they default isStartMarkingDirty to true.
 */
using System.Linq.Expressions;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ImportFromExcelRequestViewModel : BaseEntityWrapper<ImportFromExcelRequest>
    {

        #region Properties

        public byte[] File
        {
            get
            {
                return Entity?.File;
            }
            set
            {
                if (Entity != null)
                {
                    // For a byte array, Equals compares references, not contents. A new array
                    // holding the same bytes therefore still counts as a change and marks the
                    // wrapper dirty, while reassigning the same array instance does not.
                    if (!Equals(Entity.File, value))
                    {
                        Entity.File = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => File);
                }
            }
        }

        public string AccountingCompanyId
        {
            get
            {
                return Entity?.AccountingCompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        public JournalType VoucherJournalType
        {
            get
            {
                // Without an entity this falls back to the type's default, so an unwrapped view
                // model cannot be told apart from one whose entity holds the default journal type.
                return Entity?.VoucherJournalType ?? default(JournalType);
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VoucherJournalType, value))
                    {
                        Entity.VoucherJournalType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VoucherJournalType);
                }
            }
        }
        #endregion

        #region Constructors

        public ImportFromExcelRequestViewModel(ImportFromExcelRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public ImportFromExcelRequestViewModel(ImportFromExcelRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ImportFromExcelRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty ImportFromExcelRequest so the setters work straight away; the entity
        /// overloads pass false as the third base argument instead of true.
        /// </summary>
        public ImportFromExcelRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ImportFromExcelRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        public ImportFromExcelRequestViewModel() { }


        #endregion
    }
}
