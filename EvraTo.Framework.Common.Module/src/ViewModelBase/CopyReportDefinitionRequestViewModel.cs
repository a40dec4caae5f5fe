/*
 * Binds the inputs of a CopyReportDefinitionRequest to a view: the new report description, report
 * type, header id, destination chart id, and source and destination chart names. Each property
 * passes through to the wrapped entity. It marks the wrapper dirty only when a value really
 * changes and raises change notification whenever an entity exists. AddValidationRules registers
 * two required-field checks. Nothing in this class calls it, so those checks apply only after a
 * caller invokes it.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class CopyReportDefinitionRequestViewModel : BaseEntityWrapper<CopyReportDefinitionRequest>
    {
        public string NewReportDesc
        {
            get
            {
                return this.Entity == null ? null : this.Entity.NewReportDesc;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals treats two null strings as equal, so re-setting null is not a
                    // change.
                    if (!object.Equals(this.Entity.NewReportDesc, value))
                    {
                        this.Entity.NewReportDesc = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.NewReportDesc);
                }
            }
        }

        public string ReportType
        {
            get
            {
                // A free string; no check against known report types happens here.
                return this.Entity == null ? null : this.Entity.ReportType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportType, value))
                    {
                        this.Entity.ReportType = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportType);
                }
            }
        }

        public string DestinationChartId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.DestinationChartId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DestinationChartId, value))
                    {
                        this.Entity.DestinationChartId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DestinationChartId);
                }
            }
        }

        public string ReportHeaderId
        {
            get
            {
                return this.Entity == null ? null : this.Entity.ReportHeaderId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ReportHeaderId, value))
                    {
                        this.Entity.ReportHeaderId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReportHeaderId);
                }
            }
        }

        public string SourceChartName
        {
            get
            {
                // This wrapper exposes the source chart only by name and has no source chart id.
                return this.Entity == null ? null : this.Entity.SourceChartName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.SourceChartName, value))
                    {
                        this.Entity.SourceChartName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.SourceChartName);
                }
            }
        }

        public string DestinationChartName
        {
            get
            {
                // Stored separately from DestinationChartId; setting the id does not fill in the
                // name.
                return this.Entity == null ? null : this.Entity.DestinationChartName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.DestinationChartName, value))
                    {
                        this.Entity.DestinationChartName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.DestinationChartName);
                }
            }
        }

        /// <summary>
        /// Pairs each rule with the property it checks by passing that property as an expression.
        /// </summary>
        public void AddValidationRules()
        {
            // A null, empty or whitespace-only description returns the message. For example, " "
            // fails, while "Q1 copy" passes with null.
            this.AddPropertyValidation(() => NewReportDesc, () => string.IsNullOrEmpty(NewReportDesc) || string.IsNullOrWhiteSpace(NewReportDesc) ? "Report name is missing" : null);
            // Only the id is required here; DestinationChartName may stay empty and still pass.
            this.AddPropertyValidation(() => DestinationChartId, () => string.IsNullOrEmpty(DestinationChartId) || string.IsNullOrWhiteSpace(DestinationChartId) ? "Chart is missing" : null);
        }
    }
}
