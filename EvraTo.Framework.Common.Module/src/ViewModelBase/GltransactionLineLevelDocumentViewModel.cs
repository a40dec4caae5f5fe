/*
 * Exposes a GltransactionLineLevelDocument entity to bindable UI code through properties that read
 * and write the wrapped Entity held by BaseEntityWrapper. Each getter falls back to its type's
 * default when no entity is wrapped, and each setter ignores writes in that case. A setter writes
 * and calls AddConditionalIsDirty only when the value differs, but raises a change notification
 * whenever an entity is present.
 */
using GalaSoft.MvvmLight;
using System;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class GltransactionLineLevelDocumentViewModel: BaseEntityWrapper<GltransactionLineLevelDocument>
    {
        public GltransactionLineLevelDocumentViewModel()
        {
        }

        /// <summary>
        /// Passes the entity and navigation context straight to BaseEntityWrapper; this class keeps
        /// no fields of its own.
        /// </summary>
        public GltransactionLineLevelDocumentViewModel(GltransactionLineLevelDocument entity, INavigationContext context)
            : base(entity, context)
        {
        }

		#region Public Properties	

        public String GeneralLedgerTransactionId
        {
            get
            {
                return Entity == null ? default(String) : Entity.GeneralLedgerTransactionId;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so assigning null to an
                    // already-null id neither writes nor calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.GeneralLedgerTransactionId, value))
                    {
                        Entity.GeneralLedgerTransactionId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views refresh on every
                    // assignment while the dirty state is left alone.
                    RaisePropertyChanged(() => GeneralLedgerTransactionId);
                }
            }
        }

        public int LineNumber
        {
            get
            {
                return Entity == null ? default(int) : Entity.LineNumber;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LineNumber, value))
                    {
                        Entity.LineNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LineNumber);
                }
            }
        }

        public String Text
        {
            get
            {
                return Entity == null ? default(String) : Entity.Text;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Text, value))
                    {
                        Entity.Text = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Text);
                }
            }
        }

        public CloudDocumentSearchResponse CloudDocumentDetail
        {
            get
            {
                return Entity == null ? default(CloudDocumentSearchResponse) : Entity.CloudDocumentDetail;
            }
            set
            {
                if (Entity != null)
                {
                    // Relies on CloudDocumentSearchResponse's own Equals; unless that type
                    // overrides it, a new instance with the same contents still counts as a change
                    // and calls AddConditionalIsDirty.
                    if (!Object.Equals(Entity.CloudDocumentDetail, value))
                    {
                        Entity.CloudDocumentDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CloudDocumentDetail);
                }
            }
        }
		#endregion
    }
}
