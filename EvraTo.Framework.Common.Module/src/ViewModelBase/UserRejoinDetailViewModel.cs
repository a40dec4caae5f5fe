/*
 * Wraps a UserRejoinDetail entity for a rejoin form, using the same setter shape as the
 * neighbouring wrappers: no effect without an entity, a write plus AddConditionalIsDirty only on a
 * real change, and PropertyChanged on every call. IsPassportChecked is view-only state that
 * decides which identity number CreateValidation requires, while date of birth is always required.
 * Cleanup detaches the two owner callbacks before running the base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UserRejoinDetailViewModel : BaseEntityWrapper<UserRejoinDetail>
    {
        #region Declaration

        /// <summary>
        /// Owner-assigned callbacks; Cleanup sets both to null so a cleaned-up wrapper keeps no
        /// reference to its owner.
        /// </summary>
        public Action OnPassortSeamanRadioButtonChanges;
        public Action OnPasswordChanges;
        private bool _isNewPasswordMandatory;
        private bool _isPasswordChange;

        #endregion

        #region Properties

        public string UserId
        {
            get { return Entity?.UserId; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.UserId, value))
                {
                    Entity.UserId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => UserId);
            }
        }

        public string PCNNumber
        {
            get { return Entity?.PCNNumber; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PCNNumber, value))
                {
                    Entity.PCNNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PCNNumber);
            }
        }

        public DateTime? DateOfBirth
        {
            get { return Entity?.DateOfBirth; }
            set
            {
                if (Entity == null) return;

                // DateTime equality compares ticks only, so a value that differs just in
                // DateTimeKind counts as unchanged and is not written.
                if (!Equals(Entity.DateOfBirth, value))
                {
                    Entity.DateOfBirth = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => DateOfBirth);
            }
        }

        public string SeamanBookNumber
        {
            get { return Entity?.SeamanBookNumber; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.SeamanBookNumber, value))
                {
                    Entity.SeamanBookNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => SeamanBookNumber);
            }
        }

        public string PassportNumber
        {
            get { return Entity?.PassportNumber; }
            set
            {
                if (Entity == null) return;

                if (!Equals(Entity.PassportNumber, value))
                {
                    Entity.PassportNumber = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => PassportNumber);
            }
        }


        public string NewPassword
        {
            get { return Entity?.NewPassword; }
            set
            {
                if (Entity == null) return;

                // Follows the same write-and-mark-dirty path as the other fields; CreateValidation
                // adds no rule for it.
                if (!Equals(Entity.NewPassword, value))
                {
                    Entity.NewPassword = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => NewPassword);
            }
        }

        #endregion


        private bool _isPassportChecked;

        /// <summary>
        /// Gets or sets whether the crew member is identified by passport; otherwise by seaman book.
        /// The number of the chosen document becomes required, so both are announced again.
        /// </summary>
        public bool IsPassportChecked
        {
            get { return _isPassportChecked; }
            set
            {
                // Assigned and announced unconditionally, with no equality check and no
                // AddConditionalIsDirty, so switching the radio choice alone never marks the
                // entity dirty. Both number validators read this flag, which is why their
                // properties are re-raised here.
                _isPassportChecked = value;
                RaisePropertyChanged(() => IsPassportChecked);
                RaisePropertyChanged(() => PassportNumber);
                RaisePropertyChanged(() => SeamanBookNumber);
            }
        }

        #region Methods

        private void CreateValidation()
        {
            // Valid results here are string.Empty rather than null. Date of birth is required
            // whatever the passport choice.
            AddPropertyValidation(() => DateOfBirth, () =>
            {
                if (DateOfBirth == null)
                {
                    return "Date of birth cannot be blank.";
                }

                return string.Empty;
            });

            // Only one number is required at a time. With IsPassportChecked true, a PassportNumber
            // of "  " fails while an empty SeamanBookNumber passes; with it false the roles swap.
            AddPropertyValidation(() => PassportNumber, () =>
            {
                if (IsPassportChecked && string.IsNullOrWhiteSpace(PassportNumber))
                {
                    return "Passport number cannot be blank.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => SeamanBookNumber, () =>
            {
                if (!IsPassportChecked && string.IsNullOrWhiteSpace(SeamanBookNumber))
                {
                    return "Seaman book number cannot be blank.";
                }

                return string.Empty;
            });
        }

        /// <summary>
        /// Clears both callbacks first, then hands over to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (OnPassortSeamanRadioButtonChanges != null)
            {
                OnPassortSeamanRadioButtonChanges = null;
            }

            if (OnPasswordChanges != null)
            {
                OnPasswordChanges = null;
            }

            base.Cleanup();
        }

        #endregion

    }
}
