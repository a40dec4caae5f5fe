/*
 * Wraps a SendMemoToSuppliersRequest contract for binding a memo's category, title, message and
 * order-notes choice. Each property reads the wrapped Entity, falls back to null or false when
 * there is none, and ignores writes when there is none. A changed value is stored and
 * AddConditionalIsDirty is called, and a notification is raised on every write that reaches an
 * Entity.
 */
using System;
using SendMemoToSuppliersRequestContract = EvraTo.DataServices.Shared.Contracts.Purchasing.SendMemoToSuppliersRequest;
using EvraTo.Framework.Common.ViewModel;
using OrderMemoTypeEnum = EvraTo.DataServices.Shared.Enumerations.Purchasing.OrderMemoType;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SendMemoToSuppliersRequestViewModel : BaseEntityWrapper<SendMemoToSuppliersRequestContract>
    {
        /// <summary>
        /// A nullable OrderMemoType, so null means no category chosen and stays distinct from every
        /// enum member.
        /// </summary>
        public OrderMemoTypeEnum? Category {
            get { return (this.Entity != null) ? this.Entity.Category : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Object.Equals boxes both values and compares the enum members. Null against
                    // any member counts as a change, and picking the member already set only
                    // re-raises the notification.
                    if (!Object.Equals(this.Entity.Category, value))
                    {
                        this.Entity.Category = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Category);
                }
            }
        }
        public string Title
        {
            get { return (this.Entity != null) ? this.Entity.Title : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Title, value))
                    {
                        this.Entity.Title = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Title);
                }
            }
        }
        public string Message
        {
            get { return (this.Entity != null) ? this.Entity.Message : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.Message, value))
                    {
                        this.Entity.Message = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Message);
                }
            }
        }
        public bool IncludeOrderNotes
        {
            // Plain bool, so a wrapper without an Entity reports false rather than an unknown
            // state.
            get { return (this.Entity != null) ? this.Entity.IncludeOrderNotes : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.IncludeOrderNotes, value))
                    {
                        this.Entity.IncludeOrderNotes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IncludeOrderNotes);
                }
            }
        }
    }
}
