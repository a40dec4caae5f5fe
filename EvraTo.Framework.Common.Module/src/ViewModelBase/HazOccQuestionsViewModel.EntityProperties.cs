/*
 * Presents one HazOccQuestions entity to bindings as a single question item. The answer flags
 * IsYes, IsNo, IsNa and IsChecked are kept in view-model fields, and each runs its change handler
 * only when Set returns true. The six string properties read and write straight through to the
 * entity and ignore assignments when no entity is held. The constructors that take a context end
 * in OnInitialised, which sets the flags from the stored Value. The two that take only a context
 * first build a new entity.
 */
using System;
using System.Windows;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccQuestionsViewModel : BaseEntityWrapper<HazOccQuestions>
    {
        /// <summary>
        /// Display text kept in a view-model field; it is never written to the entity.
        /// </summary>
        public string ParentName
        {
            get
            {
                return _parentName;
            }
            set
            {
                Set(() => ParentName, ref _parentName, value);
            }
        }
        /// <summary>
        /// Serial number kept only in the view model and not copied to the entity.
        /// </summary>
        public int SrNo
        {
            get
            {
                return _srNo;
            }
            set
            {
                Set(() => SrNo, ref _srNo, value);
            }
        }
        public bool IsYes
        {
            get
            {
                return _isYes;
            }
            set
            {
                // The handler runs only when Set returns true. OnIsYesChanged then writes Value 1
                // and clears the other two flags.
                if (Set(() => IsYes, ref _isYes, value))
                {
                    OnIsYesChanged();
                }
            }
        }
        public bool IsNo
        {
            get
            {
                return _isNo;
            }
            set
            {
                // On a true result OnIsNoChanged writes Value 2 and clears IsYes and IsNa.
                if (Set(() => IsNo, ref _isNo, value))
                {
                    OnIsNoChanged();
                }
            }
        }
        public bool IsNa
        {
            get
            {
                return _isNa;
            }
            set
            {
                // On a true result OnIsNaChanged writes Value 3 and clears IsYes and IsNo.
                if (Set(() => IsNa, ref _isNa, value))
                {
                    OnIsNaChanged();
                }
            }
        }
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                // On a true result OnIsCheckedChanged writes 1 or 0 to Value and then calls
                // RaiseAnswerChanged.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    OnIsCheckedChanged();
                }
            }
        }

        public HazOccQuestionsViewModel(HazOccQuestions entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an entity that already exists. OnInitialised then sets the flags from its Value
        /// and LookupCode, so they match the stored answer before any binding reads them.
        /// </summary>
        public HazOccQuestionsViewModel(HazOccQuestions entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public HazOccQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh HazOccQuestions and passes true as the third base argument, where the
        /// wrapping constructors pass false. OnCreated runs before OnInitialised.
        /// </summary>
        public HazOccQuestionsViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new EvraTo.Contracts.Custom.HazardousOccurrences.HazOccQuestions(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Runs no initialisation, so all answer flags stay false.
        /// </summary>
        public HazOccQuestionsViewModel()
        {
        }

        /// <summary>
        /// Empty hook, called only from the constructor that builds a new entity.
        /// </summary>
        private void OnCreated()
        {
        }
        /// <summary>
        /// Each Changing hook takes the incoming value by ref, so it can replace the value before
        /// the equality check. Every one here has an empty body and leaves the value unchanged.
        /// </summary>
        private void OnParentIadIdChanging(ref string value)
        {
        }

        /// <summary>
        /// Each Changed hook runs only after a different value has been written to the entity and
        /// AddConditionalIsDirty has been called.
        /// </summary>
        private void OnParentIadIdChanged()
        {
        }

        private void OnValueChanging(ref System.Nullable<int> value)
        {
        }

        private void OnValueChanged()
        {
        }

        private void OnLookupCodeChanging(ref string value)
        {
        }

        private void OnLookupCodeChanged()
        {
        }

        private void OnLongDescriptionChanging(ref string value)
        {
        }

        private void OnLongDescriptionChanged()
        {
        }

        private void OnDescriptionChanging(ref string value)
        {
        }

        private void OnDescriptionChanged()
        {
        }

        private void OnIdcIdChanging(ref string value)
        {
        }

        private void OnIdcIdChanged()
        {
        }

        private void OnIadIdChanging(ref string value)
        {
        }

        private void OnIadIdChanged()
        {
        }

        /// <summary>
        /// Both delegates are dropped before the base cleanup, so no listener is called back from
        /// this item afterwards.
        /// </summary>
        public override void Cleanup()
        {
            AnswerChanged = null;
            DirectCauseActionChanged = null;
            base.Cleanup();
        }
        
        /// <summary>
        /// Each entity-backed property reads through to the entity and returns null when none is
        /// held.
        /// </summary>
        public string IadId
        {
            get
            {
                return Entity != null ? Entity.IadId : null;
            }
            set
            {
                // With no entity the assignment is dropped, and no change notification is raised.
                if (Entity != null)
                {
                    OnIadIdChanging(ref value);

                    // object.Equals treats two nulls as equal, so assigning null to an id that is
                    // already null neither writes nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.IadId, value))
                    {
                        Entity.IadId = value;
                        AddConditionalIsDirty();
                        OnIadIdChanged();
                    }

                    // Raised even when the value did not change, so bindings re-read it after
                    // every assignment.
                    RaisePropertyChanged(() => IadId);
                }
            }
        }

        public string IdcId
        {
            get
            {
                return Entity != null ? Entity.IdcId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnIdcIdChanging(ref value);

                    // Same guard as IadId: only a different value reaches the entity and the dirty
                    // call.
                    if (!object.Equals(Entity.IdcId, value))
                    {
                        Entity.IdcId = value;
                        AddConditionalIsDirty();
                        OnIdcIdChanged();
                    }

                    RaisePropertyChanged(() => IdcId);
                }
            }
        }

        public string Description
        {
            get
            {
                return Entity != null ? Entity.Description : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnDescriptionChanging(ref value);

                    // Only a different value is written, so re-entering the same text leaves the
                    // dirty state untouched.
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                        OnDescriptionChanged();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string LongDescription
        {
            get
            {
                return Entity != null ? Entity.LongDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLongDescriptionChanging(ref value);

                    if (!object.Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                        OnLongDescriptionChanged();
                    }

                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }

        public string LookupCode
        {
            get
            {
                return Entity != null ? Entity.LookupCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnLookupCodeChanging(ref value);

                    // LookupCode decides which branch OnInitialised takes and which callback
                    // RaiseAnswerChanged invokes. OnLookupCodeChanged is empty, so changing the
                    // code here does not reset the flags.
                    if (!object.Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                        OnLookupCodeChanged();
                    }

                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        public string ParentIadId
        {
            get
            {
                return Entity != null ? Entity.ParentIadId : null;
            }
            set
            {
                if (Entity != null)
                {
                    OnParentIadIdChanging(ref value);

                    // Same write-through rule as the other ids. Storing a new parent id does not
                    // change any answer flag.
                    if (!object.Equals(Entity.ParentIadId, value))
                    {
                        Entity.ParentIadId = value;
                        AddConditionalIsDirty();
                        OnParentIadIdChanged();
                    }

                    RaisePropertyChanged(() => ParentIadId);
                }
            }
        }
    }
}
