/*
 * Presents an inspection-report record to the UI as a bindable object. VstId, VisId and FromDate
 * read from and write to the wrapped entity. ReportDescription is held only on the view model and
 * is not copied into the entity. The entity-backed setters do nothing while there is no entity,
 * mark the wrapper dirty only when the value really changes, and raise change notification
 * whenever an entity exists.
 */
using System;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Inspections;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class HistoricalInspectionReportResponseViewModel : BaseEntityWrapper<HistoricalInspectionReportResponse>
    {
        /// <summary>
        /// Wraps the given entity in the given context.
        /// </summary>
        public HistoricalInspectionReportResponseViewModel(HistoricalInspectionReportResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context, false, true, true)
        {
        }

        /// <summary>
        /// Kept outside the entity, so its setter never calls AddConditionalIsDirty: changing the
        /// label does not mark the wrapper dirty.
        /// </summary>
        private string _reportDescription;

        /// <summary>
        /// Gets or sets the label the report is listed under (e.g. "Current Report" or "Mar 2023").
        /// </summary>
        public string ReportDescription
        {
            get { return _reportDescription; }
            set
            {
                _reportDescription = value;
                this.RaisePropertyChanged(() => this.ReportDescription);
            }
        }

        public string VstId
        {
            get
            {
                // With no entity, bindings read null rather than failing.
                return this.Entity == null ? default(string) : this.Entity.VstId;
            }
            set
            {
                // Without an entity the assigned value is dropped and no notification is raised.
                if (this.Entity != null)
                {
                    // Assigning the current value leaves the dirty state alone, but the
                    // notification below is still raised.
                    if(!object.Equals(this.Entity.VstId, value))
                    {
                        this.Entity.VstId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VstId);
                }
            }
        }
        public string VisId
        {
            get
            {
                return this.Entity == null ? default(string) : this.Entity.VisId;
            }
            set
            {
                if (this.Entity != null)
                {
                    if(!object.Equals(this.Entity.VisId, value))
                    {
                        this.Entity.VisId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VisId);
                }
            }
        }
        public DateTime? FromDate
        {
            get
            {
                return this.Entity == null ? default(DateTime?) : this.Entity.FromDate;
            }
            set
            {
                if (this.Entity != null)
                {
                    // object.Equals compares the boxed nullable values. Two nulls, or two equal
                    // dates, count as unchanged; null against any date counts as a change.
                    if(!object.Equals(this.Entity.FromDate, value))
                    {
                        this.Entity.FromDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.FromDate);
                }
            }
        }
    }
}
