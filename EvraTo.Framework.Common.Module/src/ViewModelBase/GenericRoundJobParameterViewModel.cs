/*
 * Wraps a GenericRoundJobParameter entity for binding. Each entity-backed property reads through
 * to the entity and, on set, writes the value back, calls AddConditionalIsDirty only when the
 * value differs, and raises a change notification. Every constructor ends in OnInitialised, which
 * derives IsParameterText and IsParameterNumeric from MlaIdDataType and then registers the
 * blank-name and blank-type validation rules. The two flags are fixed at that point, because the
 * MlaIdDataType setter here does not recompute them. OnSelected is a callback supplied by the
 * caller, and RaiseOnSelected invokes it after marking the wrapper dirty.
 */
using System;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericRoundJobParameterViewModel: BaseEntityWrapper<GenericRoundJobParameter>
    {

        #region Public Properties

        /// <summary>
        /// Callback set by the owner. RaiseOnSelected invokes it only when it is non-null, so
        /// leaving it unset is allowed.
        /// </summary>
        public Action OnSelected;


        #region Round job parameter setting list

        /// <summary>
        /// Pattern shared by every entity-backed property below. With no Entity, the getter returns
        /// null and the setter does nothing, not even a notification. With an Entity, the dirty
        /// mark is added only for a changed value, but the notification is raised on every set,
        /// including a repeat of the same value.
        /// </summary>
        public string RstId
        {
            get => Entity?.RstId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RstId, value))
                    {
                        Entity.RstId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RstId);
                }
            }
        }
        public string RjpId
        {
            get => Entity?.RjpId;
            set
            {
                if(Entity != null)
                { 
                    if (!Equals(Entity.RjpId, value))
                    {
                        Entity.RjpId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => RjpId);
                }
            }
        }
        public string PjbId
        {
            get => Entity?.PjbId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PjbId, value))
                    {
                        Entity.PjbId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PjbId);
                }
            }
        }
        public string PstId
        {
            get => Entity?.PstId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PstId);
                }
            }
        }
        public string ParameterName
        {
            get => Entity?.ParameterName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterName, value))
                    {
                        Entity.ParameterName = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ParameterName);
                }
            }
        }
        public string ParameterValue
        {
            get => Entity?.ParameterValue;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParameterValue, value))
                    {
                        Entity.ParameterValue = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => ParameterValue);
                }
            }
        }
        /// <summary>
        /// Value-type getters fall back to a default when there is no Entity, so IsReadOnly reads
        /// false rather than null.
        /// </summary>
        public bool IsReadOnly
        {
            get => Entity?.IsReadOnly ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsReadOnly, value))
                    {
                        Entity.IsReadOnly = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => IsReadOnly);
                }
            }
        }
        /// <summary>
        /// Holds the key that OnInitialised compares against the RoundJobParameterType keys, and a
        /// blank rule in CreateValidations checks it.
        /// </summary>
        public string MlaIdDataType
        {
            get => Entity?.MlaIdDataType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MlaIdDataType, value))
                    {
                        Entity.MlaIdDataType = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => MlaIdDataType);
                }
            }
        }
        public string DataType
        {
            get => Entity?.DataType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DataType, value))
                    {
                        Entity.DataType = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => DataType);
                }
            }
        }
        /// <summary>
        /// Reads 0 when there is no Entity, and that 0 cannot be told apart from a stored sequence
        /// number of 0.
        /// </summary>
        public int SequenceNumber
        {
            get => Entity?.SequenceNumber ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNumber, value))
                    {
                        Entity.SequenceNumber = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => SequenceNumber);
                }
            }
        }
        /// <summary>
        /// Equals compares the boxed bools by value, so setting true twice marks dirty only the
        /// first time and just notifies the second time.
        /// </summary>
        public bool IsDeleted
        {
            get => Entity?.IsDeleted ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;

                        AddConditionalIsDirty();
                     }

                    this.RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public string PtrId
        {
            get => Entity?.PtrId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;

                        AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => PtrId);
                }
            }
        }

        private bool _isSelected = false;
        private bool _isDuplicate;
        private bool _isParameterText;
        private bool _isParameterNumeric;
        #endregion

        #endregion

        #region Private Methods

        /// <summary>
        /// Runs at the end of each constructor, after the base constructor has run, so
        /// MlaIdDataType is read through the entity passed to the base.
        /// </summary>
        private void OnInitialised()
        {         
            // With a null or blank type, both flags keep their default false and no notification
            // is raised for them.
            if (!string.IsNullOrWhiteSpace(MlaIdDataType))
            {
                // The field is written directly and notified separately. The Text and Numeric
                // checks are independent, so a key that matches neither leaves both flags false.
                _isParameterText = MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Text);                
                RaisePropertyChanged(() => IsParameterText);


                _isParameterNumeric = MlaIdDataType == EnumsHelper.GetKeyValue(RoundJobParameterType.Numeric);            
                RaisePropertyChanged(() => IsParameterNumeric);
            }

            CreateValidations();
        }

        /// <summary>
        /// Marks dirty unconditionally through AddIsDirty, unlike the setters' conditional mark,
        /// and then notifies the owner if a callback is set.
        /// </summary>
        private void RaiseOnSelected()
        {
            AddIsDirty();

            if (OnSelected != null)
                OnSelected();
        }
        #endregion

        #region Validation

        /// <summary>
        /// Each rule returns an empty string for a valid value and a message otherwise.
        /// Whitespace-only text counts as blank, so a name of three spaces fails.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ParameterName, () =>
            {
                if (string.IsNullOrWhiteSpace(ParameterName))
                {
                    return "Parameter name cannot be blank";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => MlaIdDataType, () =>
            {
                if (string.IsNullOrWhiteSpace(MlaIdDataType))
                {
                    return "Parameter type cannot be blank";
                }
                return string.Empty;
            });
        }

        #endregion

        /// <summary>
        /// Unlike the entity-backed properties, these flags live only in the view model. Their
        /// setters notify on every set, with no change check and no dirty mark.
        /// </summary>
        public bool IsParameterText
        {
            get { return _isParameterText; }
            set
            {
                _isParameterText = value;
                RaisePropertyChanged(() => IsParameterText);
            }
        }

        public bool IsParameterNumeric
        {
            get { return _isParameterNumeric; }
            set
            {
                _isParameterNumeric = value;
                RaisePropertyChanged(() => IsParameterNumeric);
            }
        }

        /// <summary>
        /// Wraps an existing entity, with isStartMarkingDirty defaulted to true.
        /// </summary>
        public GenericRoundJobParameterViewModel(GenericRoundJobParameter entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument for an existing entity. The constructors that
        /// build a new GenericRoundJobParameter pass true there.
        /// </summary>
        public GenericRoundJobParameterViewModel(GenericRoundJobParameter entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public GenericRoundJobParameterViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds a fresh entity, so OnInitialised sees whatever MlaIdDataType that new entity
        /// starts with. If it is blank, both flags stay false.
        /// </summary>
        public GenericRoundJobParameterViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new GenericRoundJobParameter(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
