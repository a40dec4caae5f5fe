/*
 * Wraps a CrewMonthlyDetail entity for binding. Most properties read and write straight through to
 * Entity, while the work-and-rest status fields and IsCurrentDate are kept in view-model fields.
 * Each entity setter runs an OnXChanging hook that may rewrite the value. If the value differs, it
 * stores it, marks the view model dirty and calls the OnXChanged hook, then raises
 * PropertyChanged. Setting HasDrill, HasMedicalLeave or IsErrorWithNoComment also raises
 * ShowErrorTriangle and CommentMessage, so bindings to those derived values re-read them, and
 * setting WorkAndRestStatusShortCode fills WorkAndRestStatusDescription from the WorkAndRestStatus
 * enumeration.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CefSharp.Wpf;
using EvraTo.Framework.Resource.Resource.Common.Alert;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.WorkAndRest;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewMonthlyDetailViewModel : BaseEntityWrapper<CrewMonthlyDetail>
    {
        /// <summary>
        /// Like every entity-backed property here, this reads false while Entity is null, and a set
        /// with no Entity is dropped with no hook, no dirty flag and no notification.
        /// </summary>
        public Boolean HasDrill
        {
            get => Entity == null ? default(Boolean) : Entity.HasDrill;
            set
            {
                if (Entity != null)
                {
                    // The hook gets the value by ref and runs before the comparison, so whatever
                    // it leaves is what gets compared and stored.
                    OnHasDrillChanging(ref value);
                    if (!Equals(Entity.HasDrill, value))
                    {
                        Entity.HasDrill = value;
                        AddConditionalIsDirty();
                        OnHasDrillChanged();
                    }
                    // This is raised even when the value was equal, so bindings always refresh;
                    // only the store, the dirty mark and the Changed hook are skipped.
                    RaisePropertyChanged(() => HasDrill);
                    // ShowErrorTriangle and CommentMessage have no setters here, so these raises
                    // are what makes the UI re-read them after the flag is set.
                    RaisePropertyChanged(() => ShowErrorTriangle);
                    RaisePropertyChanged(() => CommentMessage);
                }
            }
        }

        public Boolean HasMedicalLeave
        {
            get => Entity == null ? default(Boolean) : Entity.HasMedicalLeave;
            set
            {
                if (Entity != null)
                {
                    OnHasMedicalLeaveChanging(ref value);
                    if (!Equals(Entity.HasMedicalLeave, value))
                    {
                        Entity.HasMedicalLeave = value;
                        AddConditionalIsDirty();
                        OnHasMedicalLeaveChanged();
                    }
                    RaisePropertyChanged(() => HasMedicalLeave);
                    RaisePropertyChanged(() => ShowErrorTriangle);
                    RaisePropertyChanged(() => CommentMessage);
                }
            }
        }

        public List<CrewErrors> CrewErrors
        {
            // Returns the entity's own list, so items added or removed in place bypass the setter
            // and leave the view model unmarked and unnotified.
            get => Entity == null ? default(List<CrewErrors>) : Entity.CrewErrors;
            set
            {
                if (Entity != null)
                {
                    OnCrewErrorsChanging(ref value);
                    // Equals on a List compares references, so assigning a new list with the same
                    // items still counts as a change and marks the view model dirty.
                    if (!Equals(Entity.CrewErrors, value))
                    {
                        Entity.CrewErrors = value;
                        // Unlike the flag and Comment setters, the CrewErrors, WktId and WrkId
                        // setters call AddIsDirty rather than AddConditionalIsDirty.
                        AddIsDirty();
                        OnCrewErrorsChanged();
                    }
                    RaisePropertyChanged(() => CrewErrors);
                }
            }
        }
        public String Comment
        {
            get => Entity == null ? default(String) : Entity.Comment;
            set
            {
                if (Entity != null)
                {
                    OnCommentChanging(ref value);
                    if (!Equals(Entity.Comment, value))
                    {
                        Entity.Comment = value;
                        AddConditionalIsDirty();
                        OnCommentChanged();
                    }
                    RaisePropertyChanged(() => Comment);
                }
            }
        }
        public String WktId
        {
            get => Entity == null ? default(String) : Entity.WktId;
            set
            {
                if (Entity != null)
                {
                    OnWktIdChanging(ref value);
                    if (!Equals(Entity.WktId, value))
                    {
                        Entity.WktId = value;
                        AddIsDirty();
                        OnWktIdChanged();
                    }
                    RaisePropertyChanged(() => WktId);
                }
            }
        }
        public String WrkId
        {
            get => Entity == null ? default(String) : Entity.WrkId;
            set
            {
                if (Entity != null)
                {
                    OnWrkIdChanging(ref value);
                    if (!Equals(Entity.WrkId, value))
                    {
                        Entity.WrkId = value;
                        AddIsDirty();
                        OnWrkIdChanged();
                    }
                    RaisePropertyChanged(() => WrkId);
                }
            }
        }
        public Boolean IsErrorWithNoComment
        {
            get => Entity == null ? default(Boolean) : Entity.IsErrorWithNoComment;
            set
            {
                if (Entity != null)
                {
                    OnIsErrorWithNoCommentChanging(ref value);
                    if (!Equals(Entity.IsErrorWithNoComment, value))
                    {
                        Entity.IsErrorWithNoComment = value;
                        AddConditionalIsDirty();
                        OnIsErrorWithNoCommentChanged();
                    }
                    RaisePropertyChanged(() => IsErrorWithNoComment);
                    RaisePropertyChanged(() => ShowErrorTriangle);
                    RaisePropertyChanged(() => CommentMessage);
                }
            }
        }
        /// <summary>
        /// The status colour, short code, description and IsCurrentDate are held in view-model
        /// fields, not on Entity, so setting them never writes into the wrapped CrewMonthlyDetail
        /// and works even when there is no entity.
        /// </summary>
        public KPI WorkAndRestStatusColour
        {
            get
            {
                return _workAndRestStatusColour;
            }
            set
            {
                Set(() => WorkAndRestStatusColour, ref _workAndRestStatusColour, value);
            }
        }
        public String WorkAndRestStatusShortCode
        {
            get
            {
                return _workAndRestStatusShortCode;
            }
            set
            {
                // Set reports whether the stored value changed, so assigning the same code again
                // does not look up the description again.
                if (Set(() => WorkAndRestStatusShortCode, ref _workAndRestStatusShortCode, value))
                {
                    // A null, empty or whitespace code is still stored, but
                    // WorkAndRestStatusDescription keeps the text from the previous code.
                    if (!String.IsNullOrWhiteSpace(WorkAndRestStatusShortCode))
                    {
                        WorkAndRestStatusDescription = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetEnumItemFromKeyValue(typeof(EvraTo.DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus), WorkAndRestStatusShortCode);
                    }
                }
            }
        }
        public String WorkAndRestStatusDescription
        {
            get
            {
                return _workAndRestStatusDescription;
            }
            set
            {
                Set(() => WorkAndRestStatusDescription, ref _workAndRestStatusDescription, value);
            }
        }
        /// <summary>
        /// Nullable, so a binding can tell an unset state (null) apart from false.
        /// </summary>
        public Boolean? IsCurrentDate
        {
            get
            {
                return _isCurrentDate;
            }
            set
            {
                Set(() => IsCurrentDate, ref _isCurrentDate, value);
            }
        }
        /// <summary>
        /// Computed on every read with no backing field; it raises no notification of its own and
        /// relies on the three flag setters to raise it.
        /// </summary>
        public String CommentMessage => GetCommentMessage();

        /// <summary>
        /// The two-argument constructors call the four-argument base overload and the
        /// three-argument ones call the five-argument overload. The third argument is false when
        /// the caller supplies the entity and true when a new CrewMonthlyDetail is created.
        /// </summary>
        public CrewMonthlyDetailViewModel(CrewMonthlyDetail entity, INavigationContext context)
            : base(entity, context, false, true)
        {

        }

        public CrewMonthlyDetailViewModel(INavigationContext context)
            : base(new CrewMonthlyDetail(), context, true, true)
        {

        }

        public CrewMonthlyDetailViewModel(INavigationContext context, Boolean isStartMarkingDirty)
            : base(new CrewMonthlyDetail(), context, true, isStartMarkingDirty, true)
        {

        }

        public CrewMonthlyDetailViewModel(CrewMonthlyDetail entity, INavigationContext context, Boolean isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

        }

        /// <summary>
        /// These hook methods are empty, so the setters store values unchanged; code placed in a
        /// Changing hook runs on every set, even when the value ends up equal.
        /// </summary>
        public void OnCrewErrorsChanging(ref List<CrewErrors> value)
        {
        }

        public void OnCrewErrorsChanged()
        {
        }
        public void OnCommentChanging(ref String value)
        {
        }

        public void OnCommentChanged()
        {
        }
        public void OnTransactionDateChanging(ref DateTime? value)
        {
        }

        public void OnTransactionDateChanged()
        {
        }
        public void OnIsWatchChanging(ref Boolean? value)
        {
        }

        public void OnIsWatchChanged()
        {
        }
        public void OnStatusChanging(ref EvraTo.DataServices.Shared.Enumerations.Vessel.WorkAndRestStatus? value)
        {
        }

        public void OnStatusChanged()
        {
        }
        public void OnWktIdChanging(ref String value)
        {
        }

        public void OnWktIdChanged()
        {
        }
        public void OnWrkIdChanging(ref String value)
        {
        }

        public void OnWrkIdChanged()
        {
        }
        public void OnIsErrorWithNoCommentChanging(ref Boolean value)
        {
        }

        public void OnIsErrorWithNoCommentChanged()
        {
        }

        public void OnHasMedicalLeaveChanging(ref Boolean value)
        {
        }

        public void OnHasMedicalLeaveChanged()
        {
        }

        public void OnHasDrillChanging(ref Boolean value)
        {
        }

        public void OnHasDrillChanged()
        {
        }
    }
}
