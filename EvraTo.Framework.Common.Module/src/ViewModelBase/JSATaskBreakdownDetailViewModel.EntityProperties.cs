/*
 * Exposes each field of a JSATaskBreakdownDetail as a bindable property and offers constructors
 * that either wrap a given entity or create a new one. Reads fall back to null or false while
 * Entity is null, and writes are then dropped without notification. The constructors without
 * isStartMarkingDirty pass true for it. Both entity-taking paths finish in OnInitialised, which
 * reads TaskSequenceNo, CrewForeName, CrewLastName and ActualCompletionDate through these
 * properties to fill the display fields once, so the entity must hold those values before
 * construction.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.Navigation;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one task breakdown step. Entity-backed properties write through to the entity and mark
    /// it dirty only when the value actually changes. View-only properties (SeqNo,
    /// ResponsiblePerson, the status fields, IsItemChecked) use Set and never mark the record
    /// dirty.
    /// </summary>
    public partial class JSATaskBreakdownDetailViewModel : BaseEntityWrapper<JSATaskBreakdownDetail>
    {

        #region *** Entity Properties ***

        public string JtdId
        {
            get
            {
                // Returns null when no entity is attached, so a binding shows an empty value
                // instead of failing.
                return Entity == null ? default(string) : Entity.JtdId;
            }
            set
            {
                if (Entity != null)
                {
                    // String != compares contents, so assigning an equal string from another
                    // instance counts as unchanged and the record is not marked.
                    if (Entity.JtdId != value)
                    {
                        Entity.JtdId = value;
                        AddConditionalIsDirty();
                    }

                    // Notifies even when nothing changed, as long as an entity is attached.
                    RaisePropertyChanged(() => JtdId);
                }
            }
        }

        /// <summary>
        /// Changing this only rewrites the entity field; the wrapper does not reload any task data
        /// for a different job.
        /// </summary>
        public string JobId
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.JobId != value)
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        /// <summary>
        /// Setting this alone does not update CrewForeName, CrewLastName, Rank or
        /// ResponsiblePerson; each of those is set through its own property.
        /// </summary>
        public string CrewId
        {
            get
            {
                return Entity == null ? default(string) : Entity.CrewId;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CrewId != value)
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change, after the entity holds the new id and the
                        // record is marked dirty.
                        OnCrewIdChanged();
                    }

                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        /// <summary>
        /// Stored as given and independent of CrewId.
        /// </summary>
        public string CrewIdTp
        {
            get
            {
                return Entity == null ? default(string) : Entity.CrewIdTp;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CrewIdTp != value)
                    {
                        Entity.CrewIdTp = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewIdTp);
                }
            }
        }

        /// <summary>
        /// Read once by OnInitialised to build ResponsiblePerson; later edits here leave
        /// ResponsiblePerson as it was first built.
        /// </summary>
        public string CrewForeName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CrewForeName;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CrewForeName != value)
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        public string CrewLastName
        {
            get
            {
                return Entity == null ? default(string) : Entity.CrewLastName;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CrewLastName != value)
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CrewLastName);
                }
            }
        }

        /// <summary>
        /// RankId and Rank are stored separately, and neither setter updates the other.
        /// </summary>
        public string RankId
        {
            get
            {
                return Entity == null ? default(string) : Entity.RankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.RankId != value)
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        public string Rank
        {
            get
            {
                return Entity == null ? default(string) : Entity.Rank;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Rank != value)
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Rank);
                }
            }
        }

        /// <summary>
        /// StepDescription and TaskDescription are separate entity fields; neither setter copies
        /// into the other.
        /// </summary>
        public string StepDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.StepDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.StepDescription != value)
                    {
                        Entity.StepDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StepDescription);
                }
            }
        }

        public string TaskDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.TaskDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.TaskDescription != value)
                    {
                        Entity.TaskDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TaskDescription);
                }
            }
        }

        /// <summary>
        /// Setting this changes only the entity flag; the wrapper stays in whatever collection
        /// holds it. Reads false when there is no entity.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // A bool comparison, so only a real flip between false and true marks the
                    // record.
                    if (Entity.IsDeleted != value)
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// CompletedById, CompletedBy and CompletedByRole are independent fields; none is filled
        /// from another or from ActualCompletionDate.
        /// </summary>
        public string CompletedById
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompletedById;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CompletedById != value)
                    {
                        Entity.CompletedById = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedById);
                }
            }
        }

        /// <summary>
        /// Kept apart from CompletedById; changing the id leaves this value as it was.
        /// </summary>
        public string CompletedBy
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompletedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CompletedBy != value)
                    {
                        Entity.CompletedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedBy);
                }
            }
        }

        /// <summary>
        /// Role text is stored as given; nothing here validates it against CompletedById.
        /// </summary>
        public string CompletedByRole
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompletedByRole;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CompletedByRole != value)
                    {
                        Entity.CompletedByRole = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletedByRole);
                }
            }
        }

        /// <summary>
        /// Like the other completion fields, changing this does not affect CompletionStatus, which
        /// OnInitialised derives only from ActualCompletionDate.
        /// </summary>
        public string CompletionRemark
        {
            get
            {
                return Entity == null ? default(string) : Entity.CompletionRemark;
            }
            set
            {
                if (Entity != null)
                {
                    if (Entity.CompletionRemark != value)
                    {
                        Entity.CompletionRemark = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CompletionRemark);
                }
            }
        }

        #endregion
        #region *** View Model Properties ***

        /// <summary>
        /// Display ordinal, kept apart from the persisted TaskSequenceNo. Changing it does not
        /// touch the entity.
        /// </summary>
        public int SeqNo
        {
            // After initialisation this equals a positive TaskSequenceNo, and otherwise 0.
            set => Set(() => SeqNo, ref _seqNo, value);
            get => _seqNo;
        }

        public string ResponsiblePerson
        {
            // Built from the crew names at initialisation; writing it directly does not change
            // CrewForeName or CrewLastName on the entity.
            set => Set(() => ResponsiblePerson, ref _responsiblePerson, value);
            get => _responsiblePerson;
        }

        public CrewSearchResultViewModel Selected
        {
            // Holds a crew search result for the view; nothing here copies its values into CrewId
            // or the name fields.
            set => Set(() => Selected, ref _selected, value);
            get => _selected;
        }

        public KPI CompletionStatusColor
        {
            // OnInitialised sets this to KPI.NA for a completed step and to KPI.Amber for an open
            // one.
            set => Set(() => CompletionStatusColor, ref _completionStatusColor, value);
            get => _completionStatusColor;
        }

        public string CompletionStatus
        {
            // Holds the literal text Completed or Open after initialisation; this setter does not
            // write it to the entity.
            set => Set(() => CompletionStatus, ref _completionStatus, value);
            get => _completionStatus;
        }

        #endregion

        #region *** Constructors ***

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public JSATaskBreakdownDetailViewModel(JSATaskBreakdownDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity. OnCreated is not run, so _seqnumber keeps its default of 0
        /// when OnInitialised reads it.
        /// </summary>
        public JSATaskBreakdownDetailViewModel(JSATaskBreakdownDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Derives the display fields from the wrapped entity's current values, after the base
            // constructor has received the entity.
            OnInitialised();
        }

        /// <summary>
        /// Creates a new entity with isStartMarkingDirty set to true.
        /// </summary>
        public JSATaskBreakdownDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// New, empty entity. OnCreated runs before OnInitialised so the counter is reset before
        /// SeqNo is taken from it.
        /// </summary>
        public JSATaskBreakdownDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JSATaskBreakdownDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        #endregion

        #region *** On Events ***

        private void OnCreated()
        {
            // When TaskSequenceNo is not positive, OnInitialised then assigns SeqNo 0 from this
            // counter and leaves the counter at 1.
            _seqnumber = 0;
        }

        #endregion

        #region *** OnChanged Methods ***

        /// <summary>
        /// Has no body, so a CrewId change does nothing beyond the entity write, the dirty call and
        /// the notification.
        /// </summary>
        protected void OnCrewIdChanged()
        {
        }

        #endregion
        /// <summary>
        /// No initialisation hook runs here, so SeqNo, ResponsiblePerson and the status fields stay
        /// at their defaults.
        /// </summary>
        public JSATaskBreakdownDetailViewModel()
        {
        }
        /// <summary>
        /// View-only checkbox state. Toggling it raises PropertyChanged but never marks the entity
        /// dirty.
        /// </summary>
        public bool IsItemChecked
        {
            set => Set(() => IsItemChecked, ref _isItemChecked, value);
            get => _isItemChecked;
        }



    }
}
