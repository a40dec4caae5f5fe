/*
 * Wraps a ReportWorkDoneReopenDetail record holding the comments, the person and the date of a
 * reopening, each property writing through to the entity with the shared pattern of changing hook,
 * equality check, conditional dirty mark, changed hook and change notification. All four
 * constructors end in one of two bodies, and both run the created hook followed by the initialised
 * hook, whether the record is supplied or freshly made. The shorter constructors default dirty
 * marking to true.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public partial class ReportWorkDoneReopenDetailViewModel : BaseEntityWrapper<ReportWorkDoneReopenDetail>
    {
        /// <summary>
        /// Unlike the wrapper for related defects, a supplied record also runs the created and
        /// initialised hooks, so code in them may meet a record that already has values.
        /// </summary>
        public ReportWorkDoneReopenDetailViewModel(ReportWorkDoneReopenDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        public string ReopenComments
        {
            // Reopen details follow the same rule as the other wrappers: reads give null without
            // an entity and writes are ignored.
            get => Entity != null ? Entity.ReopenComments : null;
            set
            {
                if (Entity != null)
                {
                    // The changing hook may rewrite the comment before it is compared and stored.
                    OnReopenCommentsChanging(ref value);
                    if (!Equals(Entity.ReopenComments, value))
                    {
                        Entity.ReopenComments = value;
                        AddConditionalIsDirty();
                        OnReopenCommentsChanged();
                    }
                    RaisePropertyChanged(() => ReopenComments);
                }
            }
        }

        /// <summary>
        /// ReopenedBy is plain text; nothing here checks it against a user or ties it to
        /// ReopenDate.
        /// </summary>
        public string ReopenedBy
        {
            get => Entity != null ? Entity.ReopenedBy : null;
            set
            {
                if (Entity != null)
                {
                    OnReopenedByChanging(ref value);
                    if (!Equals(Entity.ReopenedBy, value))
                    {
                        Entity.ReopenedBy = value;
                        AddConditionalIsDirty();
                        OnReopenedByChanged();
                    }
                    RaisePropertyChanged(() => ReopenedBy);
                }
            }
        }

        public DateTime? ReopenDate
        {
            // The reopen date stays nullable, so a record that has not been reopened keeps it
            // empty.
            get => Entity != null ? Entity.ReopenDate : null;
            set
            {
                if (Entity != null)
                {
                    OnReopenDateChanging(ref value);
                    // A change in the date's time part alone also counts as an edit, since
                    // DateTime equality compares ticks.
                    if (!Equals(Entity.ReopenDate, value))
                    {
                        Entity.ReopenDate = value;
                        AddConditionalIsDirty();
                        OnReopenDateChanged();
                    }
                    RaisePropertyChanged(() => ReopenDate);
                }
            }
        }

        /// <summary>
        /// Each new instance wraps its own empty reopen record; dirty marking starts according to
        /// the flag passed in.
        /// </summary>
        public ReportWorkDoneReopenDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportWorkDoneReopenDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        partial void OnReopenCommentsChanging(ref string value);
        partial void OnReopenCommentsChanged();
        partial void OnReopenedByChanging(ref string value);
        partial void OnReopenedByChanged();
        partial void OnReopenDateChanging(ref DateTime? value);
        partial void OnReopenDateChanged();

        /// <summary>
        /// Chains to the supplied-record constructor with dirty marking on, so the creation hooks
        /// still run through that body.
        /// </summary>
        public ReportWorkDoneReopenDetailViewModel(ReportWorkDoneReopenDetail entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Chains to the empty-record constructor, so the hooks run once, in that body, and not
        /// again here.
        /// </summary>
        public ReportWorkDoneReopenDetailViewModel(INavigationContext context) : this(context, true)
        {
        }
    }
}
