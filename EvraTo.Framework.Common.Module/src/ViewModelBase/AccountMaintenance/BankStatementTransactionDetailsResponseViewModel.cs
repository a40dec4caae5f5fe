/*
 * Wraps a bank statement transaction detail response so a view can bind to its dates, amounts and
 * flags and edit them. Each setter writes through to the wrapped entity and requests dirty marking
 * only on a real change. The entity constructor splits the entity's newline-separated error text
 * into ReconcileErrorsList, and assigning that list drives IsError. StrDetailedDescription calls
 * DescriptionMaker on every read to build a tab-separated line from the detail block. That call
 * also rewrites the block's ValueDate into a display format, so the detail block is changed by
 * being read.
 */
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

namespace EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance
{

    public partial class BankStatementTransactionDetailsResponseViewModel : BaseEntityWrapper<BankStatementTransactionDetailsResponse>
    {
        /// <summary>
        /// Backing field for IsError, assigned only through that property's Set call, which the
        /// ReconcileErrorsList setter triggers.
        /// </summary>
        private bool _isError;
        /// <summary>
        /// Holds the split error lines; the shown code replaces the whole list through the setter
        /// rather than adding to it.
        /// </summary>
        private List<string> _reconcileErrorsList;

        /// <summary>
        /// Returns null without an entity. Equals on the boxed nullable compares values, so setting
        /// the same date and time again is not a change, and null over null is not a change either.
        /// </summary>
        public DateTime? Date
        {
            get { return Entity == null ? null : Entity.Date; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Date, value))
                    {
                        Entity.Date = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Date);
                }
            }
        }

        /// <summary>
        /// decimal equality compares value and ignores scale, so setting 1.00m over a stored 1.0m
        /// counts as no change; the entity keeps 1.0m and is not marked dirty.
        /// </summary>
        public decimal? Debit
        {
            get { return Entity == null ? null : Entity.Debit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Debit, value))
                    {
                        Entity.Debit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Debit);
                }
            }
        }

        /// <summary>
        /// Same pass-through and null rules as Debit.
        /// </summary>
        public decimal? Credit
        {
            get { return Entity == null ? null : Entity.Credit; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Credit, value))
                    {
                        Entity.Credit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Credit);
                }
            }
        }

        public decimal? ClosingBalance
        {
            get { return Entity == null ? null : Entity.ClosingBalance; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClosingBalance, value))
                    {
                        Entity.ClosingBalance = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClosingBalance);
                }
            }
        }

        /// <summary>
        /// Three states: null means no value and is distinct from false, so changing null to false
        /// counts as a change and marks the entity dirty.
        /// </summary>
        public bool? IsReconcilable
        {
            get { return Entity == null ? null : Entity.IsReconcilable; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReconcilable, value))
                    {
                        Entity.IsReconcilable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsReconcilable);
                }
            }
        }

        /// <summary>
        /// Follows the same three-state rule as IsReconcilable.
        /// </summary>
        public bool? IsContainsInvoice
        {
            get { return Entity == null ? null : Entity.IsContainsInvoice; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsContainsInvoice, value))
                    {
                        Entity.IsContainsInvoice = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsContainsInvoice);
                }
            }
        }
        /// <summary>
        /// Read-only; it is the source that the constructor splits into ReconcileErrorsList.
        /// </summary>
        public string ReconcileErrors
        {
            // With no entity this gives an empty string, while the other getters here give null.
            get { return Entity != null ? Entity.ReconcileErrors : string.Empty; }
        }

        /// <summary>
        /// The base constructor stores the entity before this body runs, so ReconcileErrors reads
        /// the supplied entity. Assigning the list goes through Set. The field starts as null, so
        /// the assignment counts as a change and IsError is recomputed: an empty list gives false,
        /// and ["a", "b"] gives true.
        /// </summary>
        public BankStatementTransactionDetailsResponseViewModel(BankStatementTransactionDetailsResponse entity, INavigationContext context,
            bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Splits on newlines, trims each line and drops blank ones; for example "a\r\n b\n\n"
            // gives ["a", "b"], since Trim also removes the stray \r.
            if (!string.IsNullOrWhiteSpace(ReconcileErrors))
            {
                // Only '\n' separates entries. Trim strips each entry's ends, so a '\r' in the
                // middle of a line stays inside that entry.
                ReconcileErrorsList = ReconcileErrors.Split('\n').Select(x => x.Trim()).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
            }
            else
            {
                // Always set to a list, never null, so bound views can enumerate it with no error
                // text present.
                ReconcileErrorsList = new List<string>();
            }
        }

        /// <summary>
        /// Builds one tab-separated line from the non-blank detail fields, in a fixed order, each
        /// ending with a tab.
        /// </summary>
        private string DescriptionMaker()
        {
            // Each matching field adds its text to this string, so the order of the checks below
            // is the order of the output.
            var descriptionResult = string.Empty;

            // Without an entity or detail block the result is an empty string, not null.
            if (Entity != null && Entity.BankStatementDetailedDescription != null)
            {
                var source = Entity.BankStatementDetailedDescription;

                // A field is added as "Label: value" plus a tab only when it has non-whitespace
                // text. For example, FTC "X" and YourRef "R" with everything else blank give "FTC:
                // X\tYour Ref: R\t".
                if (!string.IsNullOrWhiteSpace(source.FTC))
                {
                    descriptionResult = descriptionResult + "FTC: " + source.FTC + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.FTD))
                {
                    descriptionResult = descriptionResult + "FTD: " + source.FTD + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.YourRef))
                {
                    descriptionResult = descriptionResult + "Your Ref: " + source.YourRef + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.Ref))
                {
                    descriptionResult = descriptionResult + "Ref: " + source.Ref + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.InvNo))
                {
                    descriptionResult = descriptionResult + "Inv No: " + source.InvNo + "\t";
                }

                // The raw date may come as yyMMdd or dd-MM-yyyy; both are shown as dd MMM yyyy,
                // for example 240315 gives 15 Mar 2024.
                if (!string.IsNullOrWhiteSpace(source.ValueDate))
                {
                    // Two-digit years follow the current calendar's cut-off. With the default
                    // Gregorian setting, 240315 parses as 2024 and 991231 as 1999.
                    string sourceFormat = "yyMMdd";
                    string desFormat = "dd-MM-yyyy";
                    DateTime result;

                    // A null provider means the current culture, which also sets the month names
                    // used in the output.
                    if (DateTime.TryParseExact(source.ValueDate.ToString(), sourceFormat, null, DateTimeStyles.None, out result))
                    {
                        // MMM is the culture's abbreviated month name, so the text written back
                        // depends on the current culture.
                        var formattedDate = result.ToString("dd MMM yyyy");
                        // This writes the formatted text back onto the source. A later call
                        // matches neither format and shows that text as it stands.
                        source.ValueDate = formattedDate;
                        descriptionResult = descriptionResult + "Value Date: " + source.ValueDate + "\t";
                    }
                    else if (DateTime.TryParseExact(source.ValueDate.ToString(), desFormat, null, DateTimeStyles.None, out result))
                    {
                        // This branch handles the second input shape, so "15-03-2024" also becomes
                        // "15 Mar 2024" and is written back.
                        var formattedDate = result.ToString("dd MMM yyyy");
                        source.ValueDate = formattedDate;
                        descriptionResult = descriptionResult + "Value Date: " + source.ValueDate + "\t";
                    }
                    else
                    {
                        // A value in neither format is shown unchanged, not dropped.
                        descriptionResult = descriptionResult + "Value Date: " + source.ValueDate + "\t";
                    }
                }

                // The remaining codes come after Value Date, in the order the checks appear here.
                if (!string.IsNullOrWhiteSpace(source.Beneficiary))
                {
                    descriptionResult = descriptionResult + "Beneficiary: " + source.Beneficiary + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.BI))
                {
                    descriptionResult = descriptionResult + "BI: " + source.BI + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.BO))
                {
                    descriptionResult = descriptionResult + "BO: " + source.BO + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.OA))
                {
                    descriptionResult = descriptionResult + "OA: " + source.OA + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.AB))
                {
                    descriptionResult = descriptionResult + "AB: " + source.AB + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.BN))
                {
                    descriptionResult = descriptionResult + "BN: " + source.BN + "\t";
                }

                if (!string.IsNullOrWhiteSpace(source.VSGL00))
                {
                    descriptionResult = descriptionResult + "VSGL00: " + source.VSGL00 + "\t";
                }
            }

            // A non-empty result always ends with a tab, because every piece is added with a
            // trailing tab.
            return descriptionResult;
        }
    }
}
