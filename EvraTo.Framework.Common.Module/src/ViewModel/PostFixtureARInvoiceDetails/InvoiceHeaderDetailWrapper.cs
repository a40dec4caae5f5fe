/*
 * Presents one invoice line for display by turning its signed amounts into a debit or credit
 * account and positive magnitudes. The entity stays the single store of data: every property
 * except JrnTypeDes reads it on each get, and Text writes straight back to it.
 */
using System;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using InvDetail = EvraTo.DataServices.Shared.Contracts.Accounts.InvDetail;

namespace EvraTo.Framework.Common.Module.ViewModel.PostFixtureARInvoiceDetails
{
    public class InvoiceHeaderDetailWrapper : BaseWrapper<InvDetail>
    {
        /// <summary>
        /// Wraps one line of an invoice whose journal type is described by jrnTypeDes.
        /// </summary>
        public InvoiceHeaderDetailWrapper(InvDetail entity, EvraTo.Framework.Common.Services.INavigationContext navigationContext, string jrnTypeDes)
            : base(entity, navigationContext)
        {
            JrnTypeDes = jrnTypeDes;
        }

        #region Public Properties

        /// <summary>
        /// The sign of AmtBase picks the side, and zero counts as credit: AmtBase -150 gives
        /// DebitAccount = AccId and CreditAccount = null, while AmtBase 0 fills only CreditAccount.
        /// </summary>
        public string DebitAccount => Entity.AmtBase < 0 ? Entity.AccId : null;
        public string CreditAccount => Entity.AmtBase >= 0 ? Entity.AccId : null;
        /// <summary>
        /// The sign of Amt decides the flip for both amounts, and so also for BaseAmount. Amt -40
        /// with AmtBase -32 gives 40 and 32. A null Amt makes .Value throw
        /// InvalidOperationException.
        /// </summary>
        public decimal OriginalAmount => (Entity.Amt < 0) ? Entity.Amt.Value * -1 : Entity.Amt.Value; 
        public decimal BaseAmount => (Entity.Amt < 0) ? Entity.AmtBase.Value * -1 : Entity.AmtBase.Value;
        public string Text
        {
            get
            {
                // Surrounding whitespace is trimmed only on read; the setter stores the value
                // untrimmed.
                return Entity.Text == null ? null : Entity.Text.Trim() ;
            }
            set
            {
                Entity.Text = value;
            }
        }
        /// <summary>
        /// The description of the invoice's journal type.
        /// </summary>
        public string JrnTypeDes { get; }
        public bool IsRecovery => Entity.HasRecoveryLines;
        public string DrCrValue => Entity.IsCreditLine ? "Credit Lines of Advance" : "Invoice Lines";
        #endregion
    }
}
