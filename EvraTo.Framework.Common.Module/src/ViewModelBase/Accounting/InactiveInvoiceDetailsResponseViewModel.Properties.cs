/*
 * Wraps an InactiveInvoiceDetailsResponse entity and exposes its INV_ID, SRC_COY_ID and CUR_ID
 * fields under the names InvoiceId, CoyId and Currency. It also adds selection state for a list of
 * child rows of the same view model type. Deselecting a row that has a non-empty child list clears
 * IsSelectAllInvoices and passes the row to CheckInactiveInvoice, while changing IsSelectInvoice
 * calls the SetAllInvoiceSelected callback when one is assigned. Selection changes call
 * RaiseCommandChanges, which RaiseActivateInvoiceCommandChanges also exposes publicly.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using System.Windows;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Accounting
{
    public partial class InactiveInvoiceDetailsResponseViewModel : BaseEntityWrapper<InactiveInvoiceDetailsResponse>
    {
        /// <summary>
        /// The bound names differ from the entity's fields, so a binding path must use InvoiceId,
        /// not INV_ID, and RaisePropertyChanged announces InvoiceId.
        /// </summary>
        public String InvoiceId
        {
            get { return Entity == null ? null : Entity.INV_ID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.INV_ID, value))
                    {
                        Entity.INV_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InvoiceId);
                }
            }
        }
        public String CoyId
        {
            get { return Entity == null ? null : Entity.SRC_COY_ID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SRC_COY_ID, value))
                    {
                        Entity.SRC_COY_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CoyId);
                }
            }
        }
        public String Currency
        {
            get { return Entity == null ? null : Entity.CUR_ID; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CUR_ID, value))
                    {
                        Entity.CUR_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Currency);
                }
            }
        }
        /// <summary>
        /// Each item is itself an InactiveInvoiceDetailsResponseViewModel, so rows can nest.
        /// IsSelected inspects this list to decide whether a deselection cascades.
        /// </summary>
        public SpecialisedObservableCollection<InactiveInvoiceDetailsResponseViewModel> InactiveInvoiceResponseList { get { return _inactiveInvoiceResponseList; } set { Set(() => InactiveInvoiceResponseList, ref _inactiveInvoiceResponseList, value); } }
        public Int32 InactiveInvoiceCoyCount { get { return _inactiveInvoiceCoyCount; } set { Set(() => InactiveInvoiceCoyCount, ref _inactiveInvoiceCoyCount, value); } }
        public Boolean IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Everything inside runs only when Set reports a change, so reassigning the
                // current value neither clears IsSelectAllInvoices nor raises command changes.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    // Only deselection of a row with at least one child takes this path:
                    // IsSelectAllInvoices is cleared first, and then CheckInactiveInvoice receives
                    // this row. A row with a null or empty list skips both steps.
                    if (!value && InactiveInvoiceResponseList != null && InactiveInvoiceResponseList.Any())
                    {
                        IsSelectAllInvoices = false;
                        CheckInactiveInvoice(this);
                    }
                    // Runs on every real change, whether selecting or deselecting, and whether or
                    // not the branch above ran.
                    RaiseCommandChanges();
                }
            }
        }

        public Boolean IsSelectAllInvoices
        {
            get { return _isSelectAllInvoices; }
            set
            {
                if (Set(() => IsSelectAllInvoices, ref _isSelectAllInvoices, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public Boolean IsSelectInvoice
        {
            get
            {
                return _isSelectInvoice;
            }
            set
            {
                // SetAllInvoiceSelected is optional. When it is null, the flag still changes and
                // notifies, but nothing else happens.
                if (Set(() => IsSelectInvoice, ref _isSelectInvoice, value))
                {
                    if (SetAllInvoiceSelected != null)
                    {
                        SetAllInvoiceSelected();
                    }
                }
            }
        }
        /// <summary>
        /// Null is ignored. Otherwise the row's IsSelected is set, so the setter's change check
        /// applies.
        /// </summary>
        private void ShowInactiveInvoiceList(InactiveInvoiceDetailsResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = true;
            }
        }
        /// <summary>
        /// Setting false goes through the IsSelected setter, so a row with children also clears
        /// IsSelectAllInvoices and is passed to CheckInactiveInvoice.
        /// </summary>
        private void HideInactiveInvoiceList(InactiveInvoiceDetailsResponseViewModel selectedCoy)
        {
            if (selectedCoy != null)
            {
                selectedCoy.IsSelected = false;
            }
        }
        public void RaiseActivateInvoiceCommandChanges()
        {
            RaiseCommandChanges();
        }
    }
}
