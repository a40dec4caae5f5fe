/*
 * Declares the task breakdown wrapper's private state and its nullable entity properties, plus
 * OnInitialised, which both entity constructors call to derive SeqNo, ResponsiblePerson and the
 * completion status once. A later change to ActualCompletionDate only fires the RaiseCommandChange
 * callback; it does not rederive the status text or colour.
 */
using System;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSATaskBreakdownDetailViewModel : BaseEntityWrapper<JSATaskBreakdownDetail>
    {
        /// <summary>
        /// An optional callback set by the owner; invoked only when ActualCompletionDate actually
        /// changes on an attached entity, and skipped while null.
        /// </summary>
        public Action RaiseCommandChange;
        private int _seqNo;
        private string _responsiblePerson;
        private CrewSearchResultViewModel _selected;
        /// <summary>
        /// The counter OnInitialised uses when there is no positive TaskSequenceNo; it is per
        /// instance, so every such instance starts from 0.
        /// </summary>
        public int _seqnumber;
        private KPI _completionStatusColor;
        private string _completionStatus;
        private bool _isItemChecked;

        public int? TaskSequenceNo
        {
            get { return this.Entity == null ? null : this.Entity.TaskSequenceNo; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaskSequenceNo, value))
                    {
                        this.Entity.TaskSequenceNo = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TaskSequenceNo);
                }
            }
        }

        public DateTime? EstCompletionDateTime
        {
            get { return this.Entity == null ? null : this.Entity.EstCompletionDateTime; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.EstCompletionDateTime, value))
                    {
                        this.Entity.EstCompletionDateTime = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.EstCompletionDateTime);
                }
            }
        }

        public DateTime? ActualCompletionDate
        {
            get { return this.Entity == null ? null : this.Entity.ActualCompletionDate; }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ActualCompletionDate, value))
                    {
                        this.Entity.ActualCompletionDate = value;
                        this.AddConditionalIsDirty();
                        // Runs after the dirty call, and only on a real change.
                        this.OnActualCompletionDateChanged();
                    }

                    this.RaisePropertyChanged(() => this.ActualCompletionDate);
                }
            }
        }

        private void OnActualCompletionDateChanged()
        {
            if (this.RaiseCommandChange != null)
            {
                this.RaiseCommandChange();
            }
        }

        private void OnInitialised()
        {
            // Lifted comparison: a null or non-positive TaskSequenceNo gives false here, so SeqNo
            // takes the counter's value before the increment. Example: TaskSequenceNo 3 gives
            // SeqNo 3; null or 0 gives SeqNo 0 and leaves _seqnumber at 1.
            this.SeqNo = this.TaskSequenceNo > 0 ? this.TaskSequenceNo.GetValueOrDefault() : this._seqnumber++;
            // Null names concatenate as empty strings, so two null names yield a single space, and
            // a forename alone yields it with a trailing space.
            this.ResponsiblePerson = this.CrewForeName + " " + this.CrewLastName;
            // Any date counts as completed, including one in the future.
            if (this.ActualCompletionDate != null)
            {
                this.CompletionStatus = "Completed";
                this.CompletionStatusColor = KPI.NA;
            }
            else
            {
                this.CompletionStatus = "Open";
                this.CompletionStatusColor = KPI.Amber;
            }
        }
    }
}
