/*
 * Wraps a SendMemoToEntitySuppliersRequest contract so that a memo's title, message, category and
 * order-notes choice can be bound and edited. Each property reads the wrapped Entity, falls back
 * to null or false when there is none, and on write stores only a changed value, calls
 * AddConditionalIsDirty and always notifies. CreateValidations defines mandatory-field rules for
 * Title, Message and CategoryId.
 */
using System;
using CompanyDetailContract = EvraTo.DataServices.Shared.Contracts.Purchasing.CompanyDetails;
using SendMemoToEntitySuppliersRequestContract = EvraTo.DataServices.Shared.Contracts.Purchasing.SendMemoToEntitySuppliersRequest;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SendMemoToEntitySuppliersRequestViewModel : BaseEntityWrapper<SendMemoToEntitySuppliersRequestContract>
    {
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
        /// <summary>
        /// Plain bool, so it reads as false when there is no Entity, and only a real true/false
        /// flip is stored.
        /// </summary>
        public bool IncludeOrderNotes
        {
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
        public string CategoryId
        {
            // default(string) is null, so this getter behaves the same as the Title and Message
            // getters.
            get { return (this.Entity != null) ? this.Entity.CategoryId : default(string); }
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.CategoryId, value))
                    {
                        this.Entity.CategoryId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CategoryId);
                }
            }
        }

        /// <summary>
        /// Registers one rule per mandatory field. Each rule returns a message text when it fails
        /// and null otherwise.
        /// </summary>
        private void CreateValidations()
        {
            this.AddPropertyValidation(() => Title, () =>
            {
                // IsNullOrEmpty accepts whitespace, so a Title of "   " passes this rule, whereas
                // the CategoryId rule rejects the same input.
                if (String.IsNullOrEmpty(this.Entity.Title))
                {
                    return "Title is mandatory.";
                }

                return null;
            });

            this.AddPropertyValidation(() => Message, () =>
            {
                // Like the Title rule, this reads Entity directly rather than going through the
                // Message property's null-checked getter.
                if (String.IsNullOrEmpty(this.Entity.Message))
                {
                    return "Message is mandatory.";
                }

                return null;
            });
            this.AddPropertyValidation(() => CategoryId, () =>
            {
                // Goes through the CategoryId property, whose getter returns null when there is no
                // Entity, so a missing Entity also fails this rule.
                if (String.IsNullOrWhiteSpace(CategoryId))
                {
                    return "Category is mandatory.";
                }
                return null;


            });

        }
    }
}
