/*
 * Wraps one PayrollContractLine for editing: the line id, item name id and value live on the
 * entity, while a lookup list and a selected lookup live only on the wrapper. Two constructors
 * wrap a given entity and two create a new one; the ones that take a lookup list chain to the
 * plain ones, so validations are registered first, then the list is copied, the selected lookup is
 * found by matching its Identifier to ContractItemNameId, and the callback is stored. Validation
 * requires a non-empty item name id and value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.DtoClasses.PayrollContractMainTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class PayrollContractLineViewModel : BaseEntityWrapper<PayrollContractLine>
    {

        private SpecialisedObservableCollection<Lookup> _contractItemNamesList;
        private Action<string, string> SelectedContractItemNameChanged;
        /// <summary>
        /// Kept on the wrapper only; it is not written to the entity.
        /// </summary>
        private Lookup _selectedItem;
        private string _selectedItemDescription;

        /// <summary>
        /// The lookup list is copied into a new collection, so later changes to the caller's list
        /// are not seen here.
        /// </summary>
        public PayrollContractLineViewModel(PayrollContractLine entity, INavigationContext context, List<Lookup> contractItemNamesList, Action<string, string> selectedContractItemNameChanged) : this(entity, context, true)
        {
            ContractItemNamesList = new SpecialisedObservableCollection<Lookup>(contractItemNamesList);
            // Selection is matched by identifier; if no lookup matches, SelectedItem stays null.
            SelectedItem = ContractItemNamesList.FirstOrDefault(x => x.Identifier == ContractItemNameId);
            // The callback is stored after SelectedItem is set, so the initial selection does not
            // fire it.
            SelectedContractItemNameChanged = selectedContractItemNameChanged;
        }

        /// <summary>
        /// For a freshly created entity, SelectedItem is whichever lookup's Identifier equals the
        /// new entity's ContractItemNameId, or null if none does.
        /// </summary>
        public PayrollContractLineViewModel(INavigationContext context, List<Lookup> contractItemNamesList, Action<string, string> selectedContractItemNameChanged) : this(context, true)
        {
            ContractItemNamesList = new SpecialisedObservableCollection<Lookup>(contractItemNamesList);
            // With duplicate identifiers in the list, FirstOrDefault takes the earliest one in
            // list order.
            SelectedItem = ContractItemNamesList.FirstOrDefault(x => x.Identifier == ContractItemNameId);
            SelectedContractItemNameChanged = selectedContractItemNameChanged;
        }

        /// <summary>
        /// The lookup constructors call this with isStartMarkingDirty true, so validations already
        /// exist before the list and selection are set.
        /// </summary>
        public PayrollContractLineViewModel(PayrollContractLine entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            CreateValidations();
        }

        /// <summary>
        /// Differs from the entity constructor only in creating a new PayrollContractLine and
        /// passing true as the third base argument.
        /// </summary>
        public PayrollContractLineViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PayrollContractLine(), context, true, isStartMarkingDirty, true)
        {
            CreateValidations();
        }

        /// <summary>
        /// Each rule returns an empty string when the value passes and a fixed message otherwise.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ContractItemNameId, () =>
            {
                string message = string.Empty;
                // IsNullOrEmpty lets a whitespace-only value pass both checks.
                if (string.IsNullOrEmpty(ContractItemNameId))
                {
                    message = "Contract Line Name cannot be empty";
                }
                return message;
            });

            AddPropertyValidation(() => Value, () =>
            {
                string message = string.Empty;
                // Example: null or "" fails, while "0" or "abc" passes, since only emptiness is
                // checked and not the content.
                if (string.IsNullOrEmpty(Value))
                {
                    message = "Value cannot be empty";
                }
                return message;
            });
        }

        /// <summary>
        /// Replacing the list does not run the selection lookup again, so SelectedItem may refer to
        /// an item that is not in the new list.
        /// </summary>
        public SpecialisedObservableCollection<Lookup> ContractItemNamesList
        {
            get { return _contractItemNamesList; }
            set
            {
                _contractItemNamesList = value;
                RaisePropertyChanged(() => ContractItemNamesList);
            }
        }

        public Lookup SelectedItem
        {
            get { return _selectedItem; }
            // No equality check: every assignment notifies, and nothing here changes
            // ContractItemNameId or the entity.
            set
            {
                _selectedItem = value;
                RaisePropertyChanged(() => SelectedItem);
            }
        }

        public string ContractItemNameId
        {
            // Without an entity this returns null, unlike the contact wrapper's empty string.
            get { return Entity != null ? Entity.ContractItemNameId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractItemNameId, value))
                    {
                        Entity.ContractItemNameId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractItemNameId);
                }
            }
        }

        public string Value
        {
            get { return Entity == null ? default(string) : Entity.Value; }
            set
            {
                if (Entity != null)
                {
                    // Same static object.Equals comparison as the other setters, written without
                    // the type name.
                    if (!Equals(Entity.Value, value))
                    {
                        Entity.Value = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Value);
                }
            }
        }

        /// <summary>
        /// Unlike the other two entity fields, this one has no validation rule.
        /// </summary>
        public string ContractLineId
        {
            get { return Entity != null ? Entity.ContractLineId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ContractLineId, value))
                    {
                        Entity.ContractLineId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ContractLineId);
                }
            }
        }
    }
}
