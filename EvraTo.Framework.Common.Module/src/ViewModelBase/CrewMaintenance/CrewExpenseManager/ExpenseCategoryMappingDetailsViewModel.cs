/*
 * Wraps an expense category mapping: activity and category ids, a recharge type shown as
 * SelectedCompanyType, and a short code set for some recharge types. OnInitialised registers the
 * required-field checks and then fills SelectedCompanyType and RechargeTypeShortCode from
 * RechargeType.
 */
using System;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager
{
    public partial class ExpenseCategoryMappingDetailsViewModel : BaseEntityWrapper<ExpenseCategoryMappingDetails>
    {
        #region Fields

        private string _selectedCompanyType;
        private string _rechargeTypeShortCode;

        #endregion

        #region Properties Only

        public int? ActivityId
        {
            get
            {
                return Entity?.ActivityId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ActivityId, value))
                {
                    Entity.ActivityId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ActivityId);
            }
        }
        public int? CategoryId
        {
            get
            {
                return Entity?.CategoryId;
            }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.CategoryId, value))
                {
                    Entity.CategoryId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => CategoryId);
            }
        }

        #endregion

        #region Init Methods

        /// <summary>
        /// Validations are registered before SelectedCompanyType is assigned.
        /// </summary>
        private void OnInitialised()
        {
            AddPropertyValidations();
            // Both branches give the number's text, so 0 gives "0" and 8 gives "8";
            // SelectedCompanyType is never left empty here.
            if (RechargeType == 0)
            {
                SelectedCompanyType = (0).ToString();
            }

            else
            {
                SelectedCompanyType = RechargeType.ToString();
            }

            // Only recharge types 8 and 9 get a short code; any other value leaves
            // RechargeTypeShortCode as it was.
            if (RechargeType == 8)
            {
                RechargeTypeShortCode = "ENTITY";
            }
            else if (RechargeType == 9)
            {
                RechargeTypeShortCode = "VESSEL";
            }
        }

        #endregion

        #region Methods

        private void AddPropertyValidations()
        {
            AddPropertyValidation(() => SelectedCompanyType, () =>
            {
                // An empty message means the field is valid.
                string message = string.Empty;

                // IsNullOrEmpty is used here, so a whitespace-only value passes, while the Coyid
                // and AccId checks below reject whitespace.
                if (string.IsNullOrEmpty(SelectedCompanyType))
                {
                    message = "Recharge Type cannot be blank.";
                }

                return message;
            });
            AddPropertyValidation(() => Coyid, () =>
            {
                string message = string.Empty;

                if (string.IsNullOrWhiteSpace(Coyid))
                {
                    message = "Coy Id cannot be blank.";
                }

                return message;
            });
            AddPropertyValidation(() => AccId, () =>
            {
                string message = string.Empty;

                if (string.IsNullOrWhiteSpace(AccId))
                {
                    message = "Account Code cannot be blank.";
                }

                return message;
            });
        }
        #endregion
    }
}
