/*
 * Wraps an EngineLogBookVesselSetupResponse for binding and derives yes/no and required flags from
 * the text in SetupAnswer, together with whether EtsId and ElgId are filled. OnSetupAnswerChanged
 * passes the answer to any OnTabRequiredValueChanged subscriber. SetPrivateIsRequiredYesNo sets
 * the yes/no pair, and SetPrivateIsRequired sets the required flag from a value the caller passes
 * in. All three compare the trimmed answer with "Y" and "N" case-sensitively.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Framework.Common.Model.EngineLogBook;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Defines the <see cref="EngineLogBookVesselSetupViewModel" />
    /// </summary>
    public partial class EngineLogBookVesselSetupViewModel : BaseEntityWrapper<EngineLogBookVesselSetupResponse>
    {
        #region Variables
        /// <summary>
        /// Callback that receives true when the trimmed answer is "Y" and false for any other
        /// non-blank answer. In this class it is invoked only from OnSetupAnswerChanged, and it may
        /// be left null.
        /// </summary>
        public Action<bool> OnTabRequiredValueChanged;
        private bool _isRequiredYes = false;
        private bool _isRequiredNo = false;

        private bool _isRequired = false;

        private bool _isLast = false;
        #endregion

        #region Property
        #region Public Property

        /// <summary>
        /// Gets or sets the CylinderCounter
        /// </summary>
        public int? CylinderCounter
        {
            get
            {
                return Entity?.CylinderCounter;
            }

            set
            {
                if (this.Entity != null)
                {
                    // The hook receives the value by reference and may replace it before the
                    // comparison, so the stored value is whatever the hook leaves.
                    this.OnCylinderCounterChanging(ref value);
                    if (!object.Equals(this.Entity.CylinderCounter, value))
                    {
                        this.Entity.CylinderCounter = value;
                        this.AddConditionalIsDirty();
                        // Runs only after an actual change, unlike the notification below, which
                        // is raised on every assignment while an entity exists.
                        this.OnCylinderCounterChanged();
                    }
                    this.RaisePropertyChanged(() => this.CylinderCounter);
                }
            }
        }

        #endregion Public Property
        #endregion Property

        #region Public Methods
        public void OnSetupAnswerChanged()
        {
            // Only rows with an EtsId, no ElgId and a non-blank answer notify. For example, " Y "
            // trims to "Y" and sends true, while "y" sends false.
            if (!string.IsNullOrWhiteSpace(this.EtsId)  && string.IsNullOrWhiteSpace(this.ElgId)
                && !string.IsNullOrWhiteSpace(SetupAnswer))
            {
                OnTabRequiredValueChanged?.Invoke(SetupAnswer.Trim() == "Y" ? true : false);
            }
        }
        public bool SetPrivateIsRequiredYesNo()
        {
                    // Flags change only for rows with an EtsId and no ElgId. Other rows keep their
                    // earlier flags but still raise both notifications.
                    if (string.IsNullOrWhiteSpace(this.ElgId) && !string.IsNullOrWhiteSpace(this.EtsId))
                    {
                        // A blank answer counts as yes. An answer that is neither Y nor N, such as
                        // "X", matches no branch and leaves both flags as they were.
                        if ((!string.IsNullOrWhiteSpace(SetupAnswer) && SetupAnswer.Trim() == "Y") || string.IsNullOrWhiteSpace(SetupAnswer))
                        {
                            _isRequiredYes = true;
                            _isRequiredNo = false;
                        }else if (!string.IsNullOrWhiteSpace(SetupAnswer) && SetupAnswer.Trim() == "N")
                        {
                            _isRequiredNo = true;
                            _isRequiredYes = false;
                        }
                    }
                    this.RaisePropertyChanged(() => this.IsRequiredYes);
                    this.RaisePropertyChanged(() => this.IsRequiredNo);
                    // Returns the IsRequiredYes property as read after the update, not the private
                    // field.
                    return IsRequiredYes;
        }
        public void SetPrivateIsRequired(bool parentValue = false)
        {
            // Only rows with an ElgId are touched. Because parentValue defaults to false, a call
            // without an argument clears the flag.
            if (!string.IsNullOrWhiteSpace(this.ElgId))
            {
                // An answer of N, or a false parentValue, always clears the flag. With parentValue
                // true, Y or a blank answer sets it, while any other answer such as "X" leaves it
                // unchanged and raises nothing.
                if ((!string.IsNullOrWhiteSpace(SetupAnswer) && SetupAnswer.Trim() == "N") || !parentValue)
                {
                    _isRequired = false;
                    this.RaisePropertyChanged(() => this.IsRequired);
                }
                else if ((!string.IsNullOrWhiteSpace(SetupAnswer) && SetupAnswer.Trim() == "Y") || string.IsNullOrWhiteSpace(SetupAnswer))
                {                
                    _isRequired = true;
                    this.RaisePropertyChanged(() => this.IsRequired);
                }
            }
        }
        #endregion Public Methods


    }
}
