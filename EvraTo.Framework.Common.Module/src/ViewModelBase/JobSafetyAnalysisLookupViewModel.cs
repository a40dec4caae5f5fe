/*
 * Wraps a JobSafetyAnalysisLookup entity so a view can bind to its five text fields, reading and
 * writing straight through to the entity. Every setter follows one pattern: with no entity it does
 * nothing; otherwise it writes only a value that differs, calls AddConditionalIsDirty on an actual
 * change, and then raises PropertyChanged whether or not the value changed. The constructors that
 * take an entity pass false as the base's third argument. The constructors that take only a
 * context build a new empty JobSafetyAnalysisLookup and pass true. The shorter overloads chain in
 * with isStartMarkingDirty set to true, and the class declares no fields of its own.
 */
using System.Windows.Forms;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Net.Configuration;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Each property maps one-to-one onto the entity field of the same name, so the entity holds
    /// the only copy of each value, and reading the entity after an edit made through the view
    /// model shows the new value.
    /// </summary>
    public class JobSafetyAnalysisLookupViewModel : BaseEntityWrapper<JobSafetyAnalysisLookup>
    {
        /// <summary>
        ///generated summary for JobSafetyAnalysisLookup.JobId <see cref="JobSafetyAnalysisLookup.JobId"/>
        /// </summary>
        public string JobId
        {
            // A binding that reads this with no entity attached gets null instead of an exception.
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                // With no entity the assignment is dropped silently and no change notification
                // goes out, so the view keeps showing whatever it last read.
                if (Entity != null)
                {
                    // Static object.Equals compares string contents and treats null as equal only
                    // to null; for example, moving from null to an empty string counts as a change
                    // and reaches AddConditionalIsDirty.
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        // Called only for a real change, so assigning the value already stored
                        // does not reach the dirty handling.
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so a bound control is refreshed on
                    // every assignment; the lambda supplies the property name in a form the
                    // compiler checks when the property is renamed.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        /// <summary>
        ///generated summary for JobSafetyAnalysisLookup.JobName <see cref="JobSafetyAnalysisLookup.JobName"/>
        /// </summary>
        public string JobName
        {
            get { return Entity != null ? Entity.JobName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        ///generated summary for JobSafetyAnalysisLookup.RefNo <see cref="JobSafetyAnalysisLookup.RefNo"/>
        /// </summary>
        public string RefNo
        {
            get { return Entity != null ? Entity.RefNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RefNo, value))
                    {
                        Entity.RefNo = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RefNo);
                }
            }
        }
        /// <summary>
        ///generated summary for JobSafetyAnalysisLookup.Status <see cref="JobSafetyAnalysisLookup.Status"/>
        /// </summary>
        public string Status
        {
            get { return Entity != null ? Entity.Status : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        ///generated summary for JobSafetyAnalysisLookup.SystemArea <see cref="JobSafetyAnalysisLookup.SystemArea"/>
        /// </summary>
        public string SystemArea
        {
            get { return Entity != null ? Entity.SystemArea : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SystemArea, value))
                    {
                        Entity.SystemArea = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemArea);
                }
            }
        }

        /// <summary>
        /// generated constructor for JobSafetyAnalysisLookupViewModel
        /// </summary>
        /// <param name="entity">JobSafetyAnalysisLookup object</param>
        /// <param name="context">navigationContext</param>
        public JobSafetyAnalysisLookupViewModel(JobSafetyAnalysisLookup entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// generated constructor for JobSafetyAnalysisLookupViewModel
        /// </summary>
        /// <param name="entity">JobSafetyAnalysisLookup object</param>
        /// <param name="context">navigationContext</param>
        ///<param name="isStartMarkingDirty">Start marking as dirty.</param>
        public JobSafetyAnalysisLookupViewModel(JobSafetyAnalysisLookup entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// generated constructor for JobSafetyAnalysisLookupViewModel
        /// </summary>
        /// <param name="context">navigationContext</param>
        public JobSafetyAnalysisLookupViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// generated constructor for JobSafetyAnalysisLookupViewModel
        /// </summary>
        /// <param name="context">navigationContext</param>
        /// <param name="isStartMarkingDirty">Start marking as dirty.</param>
        public JobSafetyAnalysisLookupViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JobSafetyAnalysisLookup(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// generated constructor for JobSafetyAnalysisLookupViewModel
        /// </summary>
        public JobSafetyAnalysisLookupViewModel() { }
    }
}
