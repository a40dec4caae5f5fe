/*
 * Wraps a budget maintainer header entity for data binding. Five properties pass reads and writes
 * through to the wrapped entity, and each real change marks it dirty through
 * AddConditionalIsDirty. The constructor hands a new BudgetMaintainerHeader to the base, along
 * with the caller's isStartMarkingDirty flag, and then calls OnInitialised. OnInitialised derives
 * a status text, a short code and a KPI colour from IsActive, and registers the Name validation.
 * The status values are kept in view-model fields, not on the entity.
 */
using EvraTo.Contracts.Custom.Budget;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BudgetMaintainerHeaderViewModel : BaseEntityWrapper<BudgetMaintainerHeader>
    {
        /// <summary>
        /// The status fields are set once, in OnInitialised, from IsActive on the freshly created
        /// entity. Changing IsActive later does not update them.
        /// </summary>
        KPI _statusColor;
        string _statusDescription;
        string _statusShortCode;
        
        #region Entity Properties
        /// <summary>
        /// With no entity the getter returns null, and the setter drops the value without raising
        /// PropertyChanged. Description, Name, DataType and IsActive follow the same pattern.
        /// </summary>
        public string HeaderId
        {
            get { return Entity != null ? Entity.HeaderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.HeaderId != value)
                    {
                        Entity.HeaderId = value;
                        // Only a value that differs from the entity's current one marks the row
                        // dirty, so assigning the same string again leaves the dirty state
                        // untouched.
                        AddConditionalIsDirty();
                    }

                    // Raised on every set while an entity exists, even when the value is
                    // unchanged, so bound controls still refresh.
                    RaisePropertyChanged(() => HeaderId);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Description != value)
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public string Name
        {
            get { return Entity != null ? Entity.Name : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.Name != value)
                    {
                        Entity.Name = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Name);
                }
            }
        }

        public string DataType
        {
            get { return Entity != null ? Entity.DataType : null; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.DataType != value)
                    {
                        Entity.DataType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DataType);
                }
            }
        }

        public bool IsActive
        {
            // A missing entity reads as inactive.
            get { return Entity != null ? Entity.IsActive : false; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsActive != value)
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        #endregion

        /// <summary>
        /// The base receives the new entity and the context, with true in the third and fifth
        /// positions and isStartMarkingDirty passed straight through.
        /// </summary>
        public BudgetMaintainerHeaderViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new BudgetMaintainerHeader(), context, true, isStartMarkingDirty, true)
        {
            // Must run after the base constructor has attached the entity, because the status
            // branch reads IsActive through Entity.
            OnInitialised();
        }

        /// <summary>
        /// The constructor calls this with a new BudgetMaintainerHeader, so the status reflects
        /// that new entity's IsActive. Validations are registered once per instance.
        /// </summary>
        private void OnInitialised()
        {
            if (IsActive)
            {
                // Example: IsActive true gives "Active", "A" and KPI.Green, while false gives
                // "Inactive", "I" and KPI.Red. Each of the three assignments raises its own
                // PropertyChanged.
                StatusDescription = "Active"; StatusShortCode = "A"; StatusColor = KPI.Green;
            }
            else { StatusDescription = "Inactive"; StatusShortCode = "I"; StatusColor = KPI.Red; }

            // Called only after the status fields are set, so the validation is registered last
            // during initialisation.
            AddValidations();
        }

        #region AddValidations

        public void AddValidations()
        {
            // Whitespace-only names fail too. A valid name returns an empty string instead of
            // null, the same as the victualling template rule.
            AddPropertyValidation(() => Name, () =>
            {
                if (string.IsNullOrWhiteSpace(Name))
                {
                    return "Name is mandatory.";

                }
                else { return string.Empty; }
            });
        }
        #endregion
        /// <summary>
        /// The three status setters store the value and raise PropertyChanged on every call, with
        /// no equality check and no dirty marking, because these values are not written to the
        /// entity.
        /// </summary>
        public string StatusDescription
        {
            get { return _statusDescription; }
            set
            {
                _statusDescription = value;
                RaisePropertyChanged(() => StatusDescription);
            }
        }

        public string StatusShortCode
        {
            get { return _statusShortCode; }
            set
            {
                _statusShortCode = value;
                RaisePropertyChanged(() => StatusShortCode);
            }
        }

        public KPI StatusColor
        {
            get { return _statusColor; }
            set
            {
                _statusColor = value;
                RaisePropertyChanged(() => StatusColor);
            }
        }
    }
}
