/*
 * Loads a vessel management's client portfolio and turns it into a flat list of name/value rows
 * for a scrolling view. The constructor starts GetPortFolioDetails without awaiting it. That
 * method first fills the spare part type list, then fetches the portfolio XML, parses every
 * element into a ClientPortfolioViewModel, and finally invokes OnRefreshComplete. The spare part
 * list has to be loaded before parsing, because drop-down values are shown as spare part names
 * looked up by id. The _textAlignment field is shared scratch state: GetAttributeValue sets it for
 * each element and ParseXML copies it into that element's row straight after.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region Usings

    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.DataServiceContracts.Custom.Purchasing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml.Linq;

    #endregion

    /// <summary>
    /// Client Portfolio Collection View Model
    /// </summary>
    public class ClientPortfolioCollectionViewModel : BaseScrollCollection<ClientPortfolioViewModel>
    {
        #region Class Members
        /// <summary>
        /// Refresh Complete with Out Delay.
        /// </summary>
        public Action OnRefreshComplete;

        /// <summary>
        /// Text Alignment.
        /// </summary>
        private string _textAlignment;

        /// <summary>
        /// Xml String Of Client Portfolios.
        /// </summary>
        private string _clientPortfolioXmlString;

        /// <summary>
        /// The management identifier.
        /// </summary>
        private string _managementId;

        /// <summary>
        /// The spare part type list
        /// </summary>
        private SpecialisedObservableCollection<SparePartType> _sparePartTypeList;
        #endregion

        #region Constructors

        /// <summary>
        /// The portfolio of a vessel management; loading starts at once and ends with <see cref="OnRefreshComplete"/>.
        /// </summary>
        public ClientPortfolioCollectionViewModel(INavigationContext context, string managementId)
            : base(context)
        {
            // The id must be stored before loading starts, because GetPortfolioXml reads it once
            // the spare part request has finished.
            this._managementId = managementId;
            // The returned task is kept only in a local, so callers learn that loading has ended
            // only through OnRefreshComplete. That action must be assigned before the load
            // finishes, or the notification is missed.
            var task = this.GetPortFolioDetails();
        }
        #endregion

        #region Event Methods

        /// <summary>
        /// Executes OnRefreshComplete Action.
        /// </summary>
        private void RaiseOnRefreshComplete()
        {
            // Null when nobody subscribed or after Cleanup; a load that finishes then raises
            // nothing.
            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the port folio details.
        /// </summary>
        /// <returns></returns>
        private async Task GetPortFolioDetails()
        {
            // Order matters: drop-down values in the XML are resolved against the spare part list,
            // so the list must be filled before parsing.
            await this.GetSparePartTypeList();
            await this.GetPortfolioXml();

            // Raised once both steps have returned, whether or not either of them was cancelled.
            this.RaiseOnRefreshComplete();
        }

        /// <summary>
        /// Gets the spare part type list.
        /// </summary>
        /// <returns>SparePartTypes(Engine/Deck) List</returns>
        private async Task GetSparePartTypeList()
        {
            this.AddIsBusy();
            // Any earlier token is released and a new one is created. GetPortfolioXml reuses this
            // same token through GetCurrentCancellationToken, so cancelling it stops both
            // requests.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            List<SparePartType> result = null;

            // A cancelled request leaves result null. The finally block always decrements the busy
            // count, which keeps each AddIsBusy paired with one RemoveIsBusy.
            try
            {
                result = await this.VMService.DataService.PurchasingDataserviceAPI.GetSparePartTypes(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Created lazily, so the lookup in GetAttributeValue has a collection even when the
            // service returned nothing.
            if (this._sparePartTypeList == null)
            {
                this._sparePartTypeList = new SpecialisedObservableCollection<SparePartType>();
            }

            // A null or empty result keeps the existing items instead of clearing them.
            if (result != null && result.Any())
            {
                this._sparePartTypeList.CleanupItems();
                this._sparePartTypeList.Clear();
                this._sparePartTypeList.AddRange(result);
            }
        }

        /// <summary>
        /// Gets xml of portfolio view model.
        /// </summary>
        /// <returns>Client Portfolio Xml</returns>
        private async Task GetPortfolioXml()
        {
            this.AddIsBusy();

            try
            {
                // On cancellation the field keeps its previous value, which is null on the first
                // load, so parsing then yields no rows.
                this._clientPortfolioXmlString = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselClientPortfolio(this._managementId, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Rows are appended to any already in the collection rather than replacing them.
            this.AddRange(this.ParseXML());
        }

        /// <summary>
        /// Parses the XML.
        /// </summary>
        /// <returns>List of Client Profile Models.</returns>
        private List<ClientPortfolioViewModel> ParseXML()
        {
            List<ClientPortfolioViewModel> clientPortfolioViewModelList = new List<ClientPortfolioViewModel>();

            if (!string.IsNullOrWhiteSpace(this._clientPortfolioXmlString))
            {
                XElement root = XElement.Parse(this._clientPortfolioXmlString);

                // Descendants walks nested elements at every depth but excludes the root itself.
                // An element that has children becomes a row too, and its Value is the
                // concatenated text of all its descendants.
                foreach (XElement decendent in root.Descendants())
                {
                    // Initializer order matters here. Value calls GetAttributeValue, which sets
                    // _textAlignment, and only then is TextAlignment read for this row.
                    ClientPortfolioViewModel clientPortfolio = new ClientPortfolioViewModel(this.NavigationContext)
                    {
                        AttributeName = decendent.Name.LocalName,
                        Value = this.GetAttributeValue(decendent),
                        TextAlignment = this._textAlignment
                    };

                    clientPortfolioViewModelList.Add(clientPortfolio);
                }
            }

            return clientPortfolioViewModelList;
        }

        /// <summary>
        /// Gets the attribute value.
        /// </summary>
        /// <param name="decendent">The decendent.</param>
        /// <returns>Attribute Value</returns>
        private string GetAttributeValue(XElement decendent)
        {
            string datatype = null;
            // Reset on every call, so each element starts left-aligned. The field is written
            // directly, so no TextAlignment change notification is raised.
            this._textAlignment = "Left";

            if (decendent.FirstAttribute != null)
            {
                // The first attribute is taken as the data type, whatever its name.
                datatype = decendent.FirstAttribute.Value;
            }

            // Numbers are right-aligned and returned unchanged.
            if (datatype == ComponentParameterDataType.Number.GetKeyValue())
            {
                this._textAlignment = "Right";
                return decendent.Value;
            }

            if (datatype == ComponentParameterDataType.DropDown.GetKeyValue())
            {
                // Drop-down values are ids: text equal to a spare part's SptId is displayed as
                // that part's SptName. An id with no match falls through and is shown as it is.
                if (this._sparePartTypeList != null && this._sparePartTypeList.Any(spare => spare.SptId == decendent.Value))
                {
                    return this._sparePartTypeList.FirstOrDefault(spare => spare.SptId == decendent.Value).SptName;
                }
            }

            return decendent.Value;
        }

        /// <summary>
        /// Clean up method.
        /// </summary>
        public override void Cleanup()
        {
            // Cleared first, so a load still running when the view model is cleaned up cannot call
            // back.
            this.OnRefreshComplete = null;

            if (this._sparePartTypeList != null)
            {
                this._sparePartTypeList.Cleanup();
                this._sparePartTypeList.Clear();
                this._sparePartTypeList = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// Public view of the shared alignment field; after parsing it holds the alignment of the
        /// last element processed.
        /// </summary>
        public string TextAlignment
        {
            get { return _textAlignment; }
            set
            {
                _textAlignment = value;
                RaisePropertyChanged(() => TextAlignment);
            }
        }
    }
}
