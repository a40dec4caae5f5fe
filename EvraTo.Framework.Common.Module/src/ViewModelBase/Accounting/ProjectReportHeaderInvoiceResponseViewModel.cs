/*
 * Wraps a project report header invoice response and exposes its supplier invoice date and total
 * amount for binding, with required and numeric validation. Both setters ignore writes when no
 * entity is attached. They mark the wrapper dirty only on a real change, but raise the change
 * notice on every write to an entity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ValidationAttributes;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class ProjectReportHeaderInvoiceResponseViewModel : BaseEntityWrapper<ProjectReportHeaderInvoiceResponse>
    {
        #region Public Get and Set Property

        /// <summary>
        /// Marked Required, so an empty date fails validation.
        /// </summary>
        [MapPropertyTo(MapTo = true, Description = "Supplier Invoice Date", Name = "SupInvDate", Nullable = true,
            IsPK = false, IsUpdateDateTime = false, QueryOnly = false, SaveNull = false)]
        [Required]
        public DateTime? SupInvDate
        {
            get { return Entity?.SupInvDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SupInvDate, value))
                    {
                        Entity.SupInvDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SupInvDate);
                }
            }
        }

        /// <summary>
        /// Negative totals pass validation, and the attribute's message reports a blank amount.
        /// </summary>
        [MapPropertyTo(MapTo = true, Description = "Total Amount", Name = "TotalAmount", IsFetch = true,
            Nullable = false)]
        [NumberValidation(Destination = NumberValidationType.AllowNegative, AllowSpecialNumber = true,
            Message = "Amount cannot be blank.")]
        public decimal TotalAmount
        {
            // Returns 0 when no entity is attached, because the property itself is not nullable.
            get { return Entity?.TotalAmount??0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TotalAmount, value))
                    {
                        Entity.TotalAmount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TotalAmount);
                }
            }
        }

        #endregion
    }
}
