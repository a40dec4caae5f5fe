/*
 * Wraps one EngineLogBookVesselSetupResponse row so a setup question and its answer can be bound
 * and edited. Every record-backed property follows one path: it does nothing without a record,
 * then passes the value through a Changing hook by ref, compares, stores, marks the wrapper dirty,
 * runs a Changed hook, and always raises change notification. The IsRequiredYes, IsRequiredNo and
 * IsRequired flags turn checkbox state into a SetupAnswer of "Y" or "N". That answer goes through
 * the SetupAnswer setter, so it is dirty-tracked like a direct edit. The constructors either wrap
 * a supplied row or create an empty one, and Cleanup drops the OnTabRequiredValueChanged
 * subscriber before the base cleanup runs.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.Model.EngineLogBook;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one setup question row. The yes/no flags are kept here and are not stored on the
    /// record; only SetupAnswer reaches it.
    /// </summary>
    public partial class EngineLogBookVesselSetupViewModel : BaseEntityWrapper<EngineLogBookVesselSetupResponse>
    {

        #region Private Variables

        #endregion
        /// <summary>
        /// Yes and No are held in separate fields, and setting one never clears the other, so both
        /// can read true at once unless the screen keeps them exclusive.
        /// </summary>
        public bool IsRequiredYes
        {
            get { return _isRequiredYes; }
            set
            {
                // Set returns false when the value is unchanged, so re-checking an already checked
                // box writes nothing.
                if (Set(() => IsRequiredYes, ref _isRequiredYes, value))
                {
                    // Only checking the box writes an answer. Clearing Yes leaves SetupAnswer as
                    // it was, so the record may still hold "Y".
                    if (value)
                    {
                        // The answer goes through the property rather than the record, so the
                        // Changing hook, dirty marking and notification all apply. With no record
                        // attached, the flag still changes but nothing is stored.
                        this.SetupAnswer = "Y";
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors IsRequiredYes: checking writes "N", and unchecking leaves the stored answer
        /// untouched.
        /// </summary>
        public bool IsRequiredNo
        {
            get { return _isRequiredNo; }
            set
            {
                if (Set(() => IsRequiredNo, ref _isRequiredNo, value))
                {
                    if (value)
                    {
                        this.SetupAnswer = "N";
                    }
                }
            }
        }

        public bool IsRequired
        {
            get { return _isRequired; }
            set
            {
                // Unlike the Yes/No pair, this flag writes an answer both ways: true gives "Y" and
                // false gives "N".
                if (Set(() => IsRequired, ref _isRequired, value))
                {
                    // For example, IsRequired going from false to true stores "Y" and then back to
                    // false stores "N". Setting true twice writes once, because the second Set
                    // call reports no change.
                    if (value)
                    {
                        this.SetupAnswer = "Y";
                    }
                    else
                    {
                        this.SetupAnswer = "N";
                    }
                }
            }
        }

        #region NotSetMethods
        /// <summary>
        /// This is a view-only flag. It is not on the record and never marks it dirty.
        /// </summary>
        public bool IsLast
        {
            get { return _isLast; }
            set
            {
                Set(() => IsLast, ref _isLast, value);
            }
        }

        #endregion

        public string EngineLogBookSetupId
        {
            get => Entity?.EngineLogBookSetupId;
            set
            {
                if (Entity != null)
                {
                    // The hook runs before the comparison and may rewrite value by ref, so
                    // whatever it returns decides whether this counts as a change. It runs even
                    // when the value then turns out unchanged.
                    OnEngineLogBookSetupIdChanging(ref value);
                    if (!object.Equals(Entity.EngineLogBookSetupId, value))
                    {
                        Entity.EngineLogBookSetupId = value;
                        AddConditionalIsDirty();
                        // Runs only after the new value is stored and the dirty mark is added, so
                        // the hook reads the updated record. An unchanged value skips it.
                        OnEngineLogBookSetupIdChanged();
                    }
                	// Notification is raised even for an unchanged value, so a binding that pushes
                	// back the same id still gets a refresh without dirtying the record.
                	RaisePropertyChanged(() => this.EngineLogBookSetupId);

                }
            }
        }

        public string EvsId
        {
            get => Entity?.EvsId;
            set
            {
                if (Entity != null)
                {
                    OnEvsIdChanging(ref value);
                    if (!object.Equals(Entity.EvsId, value))
                    {
                        Entity.EvsId = value;
                        AddConditionalIsDirty();
                        OnEvsIdChanged();
                    }
                	RaisePropertyChanged(() => this.EvsId);

                }
            }
        }

        public Boolean IsDeleted
        {
            // With no record this reads as false, and SequenceNumber as 0, rather than null.
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    OnIsDeletedChanging(ref value);
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                        OnIsDeletedChanged();
                    }
                	RaisePropertyChanged(() => this.IsDeleted);

                }
            }
        }

        public string ParentEngineLogBookVesselSetupId
        {
            get => Entity?.ParentEngineLogBookVesselSetupId;
            set
            {
                if (Entity != null)
                {
                    OnParentEngineLogBookVesselSetupIdChanging(ref value);
                    if (!object.Equals(Entity.ParentEngineLogBookVesselSetupId, value))
                    {
                        Entity.ParentEngineLogBookVesselSetupId = value;
                        AddConditionalIsDirty();
                        OnParentEngineLogBookVesselSetupIdChanged();
                    }
                	RaisePropertyChanged(() => this.ParentEngineLogBookVesselSetupId);

                }
            }
        }

        /// <summary>
        /// The boxed ints compare by value, so writing 3 over 3 is not a change and leaves the
        /// record clean.
        /// </summary>
        public Int32 SequenceNumber
        {
            get => Entity?.SequenceNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    OnSequenceNumberChanging(ref value);
                    // Because the Changing hook can rewrite value first, a hook that clamps a
                    // number could make an out-of-range entry equal the stored one and so skip the
                    // dirty mark.
                    if (!object.Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;
                        AddConditionalIsDirty();
                        OnSequenceNumberChanged();
                    }
                	RaisePropertyChanged(() => this.SequenceNumber);

                }
            }
        }

        /// <summary>
        /// The setter accepts any string, null included, and does not update the Yes/No/IsRequired
        /// flags. Loading "Y" directly therefore leaves those checkboxes as they were.
        /// </summary>
        public string SetupAnswer
        {
            get => Entity?.SetupAnswer;
            set
            {
                if (Entity != null)
                {
                    OnSetupAnswerChanging(ref value);
                    // The comparison is ordinal and case-sensitive, so "y" replacing "Y" counts as
                    // a change and marks the record dirty.
                    if (!object.Equals(Entity.SetupAnswer, value))
                    {
                        // Storing an answer triggers OnSetupAnswerChanged, which may notify the
                        // owning tab. Setting IsRequiredYes or IsRequired therefore reaches that
                        // callback as well.
                        Entity.SetupAnswer = value;
                        AddConditionalIsDirty();
                        OnSetupAnswerChanged();
                    }
                	RaisePropertyChanged(() => this.SetupAnswer);

                }
            }
        }

        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                	RaisePropertyChanged(() => this.VesselId);

                }
            }
        }
        public string EtsId
        {
            get => Entity?.EtsId;
            set
            {
                if (Entity != null)
                {
                    OnEtsIdChanging(ref value);
                    if (!object.Equals(Entity.EtsId, value))
                    {
                        Entity.EtsId = value;
                        AddConditionalIsDirty();
                        OnEtsIdChanged();
                    }
                	RaisePropertyChanged(() => this.EtsId);

                }
            }
        }
        public string ElgId
        {
            get => Entity?.ElgId;
            set
            {
                if (Entity != null)
                {
                    OnElgIdChanging(ref value);
                    if (!object.Equals(Entity.ElgId, value))
                    {
                        Entity.ElgId = value;
                        AddConditionalIsDirty();
                        OnElgIdChanged();
                    }
                	RaisePropertyChanged(() => this.ElgId);

                }
            }
        }
        public string SetupQuestion
        {
            get => Entity?.SetupQuestion;
            set
            {
                if (Entity != null)
                {
                    OnSetupQuestionChanging(ref value);
                    if (!object.Equals(Entity.SetupQuestion, value))
                    {
                        Entity.SetupQuestion = value;
                        AddConditionalIsDirty();
                        OnSetupQuestionChanged();
                    }
                	RaisePropertyChanged(() => this.SetupQuestion);

                }
            }
        }

        /// <summary>
        /// The two-argument overloads pass true for isStartMarkingDirty, so edits are tracked from
        /// the start.
        /// </summary>
        public EngineLogBookVesselSetupViewModel(EngineLogBookVesselSetupResponse entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// A supplied record goes to the base with false as its third argument. Only the path that
        /// creates a new record passes true.
        /// </summary>
        public EngineLogBookVesselSetupViewModel(EngineLogBookVesselSetupResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) 
        {
            // OnInitialised runs for both supplied and new records. OnCreated runs only for a new
            // one, and always first.
            OnInitialised();
        }

        public EngineLogBookVesselSetupViewModel(INavigationContext context) : this(context, true) { }

        public EngineLogBookVesselSetupViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EngineLogBookVesselSetupResponse(), context, true, isStartMarkingDirty, true) 
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// The parameterless constructor runs neither OnCreated nor OnInitialised and passes
        /// nothing to the base, so no record is supplied here.
        /// </summary>
        public EngineLogBookVesselSetupViewModel()
        {
        }



        
        #region Partial Methods

        /// <summary>
        /// Both construction hooks have empty bodies, so construction does no work beyond the base
        /// constructor.
        /// </summary>
        public void OnCreated()
        {
        }

        public void OnInitialised()
        {
        }

        public void OnCylinderCounterChanging(ref int? value)
        {
        }

        public void OnCylinderCounterChanged()
        {
        }

        /// <summary>
        /// Every Changing hook shown has an empty body, so each value reaches the comparison
        /// exactly as the caller passed it.
        /// </summary>
        public void OnEngineLogBookSetupIdChanging(ref string value)
        {
        }

        public void OnEngineLogBookSetupIdChanged()
        {
        }

        public void OnEvsIdChanging(ref string value)
        {
        }

        public void OnEvsIdChanged()
        {
        }

        /// <summary>
        /// The bool arrives by ref like the strings, so a hook here could veto a delete by
        /// resetting value to the stored flag, which the comparison would then treat as no change.
        /// </summary>
        public void OnIsDeletedChanging(ref Boolean value)
        {
        }

        public void OnIsDeletedChanged()
        {
        }

        public void OnParentEngineLogBookVesselSetupIdChanging(ref string value)
        {
        }

        public void OnParentEngineLogBookVesselSetupIdChanged()
        {
        }

        public void OnSequenceNumberChanging(ref Int32 value)
        {
        }

        public void OnSequenceNumberChanged()
        {
        }
        public void OnSetupAnswerChanging(ref string value)
        {
        }

        public void OnVesselIdChanging(ref string value)
        {
        }

        public void OnVesselIdChanged()
        {
        }

        public void OnSetupQuestionChanging(ref string value)
        {
        }

        public void OnSetupQuestionChanged()
        {
        }
        public void OnElgIdChanging(ref string value)
        {
        }

        public void OnElgIdChanged()
        {
        }
        public void OnMyPropertyChanging(ref Int32 value)
        {
        }
        public void OnMyPropertyChanged()
        {
        }

        public void OnEtsIdChanging(ref string value)
        {
        }

        public void OnEtsIdChanged()
        {
        }

        /// <summary>
        /// Identity is EvsId alone, so two rows with null EvsId compare equal. vm must not be null.
        /// </summary>
        public bool Equals(EngineLogBookVesselSetupViewModel vm)
        {
            // The static Object.Equals compares the two strings by value, ordinal and
            // case-sensitive, so "ABC" and "abc" are different rows.
            return Object.Equals(vm.EvsId, this.EvsId);
        }

        /// <summary>
        /// The handler is cleared before base.Cleanup, so nothing the base does during cleanup can
        /// call back into the former subscriber through this row.
        /// </summary>
        public override void Cleanup()
        {
            // Setting the field to null releases the row's reference to the handler. A row reused
            // after cleanup therefore raises nothing until a handler is assigned again.
            OnTabRequiredValueChanged = null;
            base.Cleanup();
        }

        #endregion

    }



}
