/*
 * Wraps the result of validating an inspection report for binding. It passes the missing-item
 * flags and the executive summary through to the entity, and it adds two values of its own. The
 * first, IsSummaryMissing, is worked out on every read: the summary's HTML is turned into plain
 * text and its length is checked against a global minimum. The second, IsExecutiveSummaryVisible,
 * is a view-only flag. Neither touches the entity or the dirty state.
 */
using EvraTo.Contracts.Custom.Inspections;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Data;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.FormatProviders.Html;
using Telerik.Windows.Documents.FormatProviders.Txt;


namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class ValidateInspectionReportResponseViewModel : BaseEntityWrapper<ValidateInspectionReportResponse>
    {
        /// <summary>
        /// View state only: it is never copied to the entity and is not affected by the entity's
        /// values.
        /// </summary>
        private bool _isExecutiveSummaryVisible;

        /// <summary>
        /// Reports whether the summary is absent or too short once its markup is removed.
        /// </summary>
        private bool IsSummaryMissingCheck()
        {
            // A null, empty or whitespace summary counts as missing without any conversion, so the
            // settings below are not read in that case.
            if (string.IsNullOrWhiteSpace(ExecutiveSummary))
            {
                return true;
            }
            // Fresh providers are made on each call, so every read of IsSummaryMissing repeats the
            // whole import and export.
            ITextBasedDocumentFormatProvider formatExport = new TxtFormatProvider();
            HtmlFormatProvider formatImport = new HtmlFormatProvider();
            // Importing the HTML into a Telerik document and exporting that as plain text drops
            // the tags, so only the visible text is measured.
            string cleanTextExecutiveSummary = formatExport.Export(formatImport.Import(ExecutiveSummary));

            // The plain text is measured against the global minimum. For example, with a minimum
            // of 10, HTML whose visible text is "Hi" counts as missing however long its markup is.
            // The minimum comes through VMService.ModuleService.GlobalSettings, which must be
            // available whenever a non-blank summary is checked.
            return string.IsNullOrWhiteSpace(cleanTextExecutiveSummary) || (cleanTextExecutiveSummary.Length < this.VMService
                      .ModuleService.GlobalSettings.VIRExecutiveSummaryMinLength);
        }

        public bool IsFindingMissing
        {
            get
            {
                return Entity != null ? Entity.IsFindingMissing : default(bool);
            }

            set
            {
                // Without an entity the flag cannot be set, and reading it gives false, which a
                // binding would show as "not missing".
                if (Entity != null)
                {
                    if (!Equals(Entity.IsFindingMissing, value))
                    {
                        Entity.IsFindingMissing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsFindingMissing);
                }
            }
        }

        public bool IsRatingMissing
        {
            get
            {
                return Entity != null ? Entity.IsRatingMissing : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsRatingMissing, value))
                    {
                        Entity.IsRatingMissing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsRatingMissing);
                }
            }
        }

        public string ExecutiveSummary
        {
            get
            {
                return Entity != null ? Entity.ExecutiveSummary : default(string);
            }

            set
            {
                if (Entity != null)
                {
                    // Changing the summary marks the wrapper dirty, but the setter notifies only
                    // ExecutiveSummary. Views bound to IsSummaryMissing see the new result only on
                    // their next read.
                    if (!Equals(Entity.ExecutiveSummary, value))
                    {
                        Entity.ExecutiveSummary = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ExecutiveSummary);
                }
            }
        }

        public bool IsPhotographMissing
        {
            get
            {
                return Entity != null ? Entity.IsPhotographMissing : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsPhotographMissing, value))
                    {
                        Entity.IsPhotographMissing = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsPhotographMissing);
                }
            }
        }

        public bool AllRequiredQuestionsAnswered
        {
            get
            {
                return Entity != null ? Entity.AllRequiredQuestionsAnswered : default(bool);
            }

            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AllRequiredQuestionsAnswered, value))
                    {
                        Entity.AllRequiredQuestionsAnswered = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AllRequiredQuestionsAnswered);
                }
            }
        }
    
        /// <summary>
        /// Initializes a new instance of <see cref="ValidateInspectionReportResponseViewModel"/> over an existing entity.
        /// </summary>
        public ValidateInspectionReportResponseViewModel(ValidateInspectionReportResponse entity, EvraTo.Framework.Common.Services.INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ValidateInspectionReportResponseViewModel"/> over an existing entity.
        /// </summary>
        public ValidateInspectionReportResponseViewModel(ValidateInspectionReportResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Gets whether the executive summary counts as missing (see IsSummaryMissingCheck).
        /// </summary>
        public bool IsSummaryMissing
        {
            // This has no backing field and no notification, so its value is current only at the
            // moment it is read.
            get { return IsSummaryMissingCheck(); }
        }

        /// <summary>
        /// Gets or sets whether the executive summary is shown for the report.
        /// </summary>
        public bool IsExecutiveSummaryVisible
        {
            get { return _isExecutiveSummaryVisible; }
            // There is no equality check, so every assignment notifies, even when the value is the
            // same.
            set
            {
                _isExecutiveSummaryVisible = value;
                RaisePropertyChanged(() => IsExecutiveSummaryVisible);
            }
        }
}
}
