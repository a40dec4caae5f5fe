using System;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Purchasing
{
    using GalaSoft.MvvmLight.Command;
    using EvraTo.DataServices.Shared.Enumerations.Purchasing;
    using EvraTo.Framework.Common.Model.Purchasing;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// View model for VesparticularDetails
    /// </summary>
    public partial class VesparticularDetailsViewModel : BaseEntityWrapper<VesparticularDetails>
    {
        #region MVVM Vars
        private PpmMakerDetails _makerDetail;
        private bool _isMarketPlace;
        /// <summary>
        /// Command to get maker details
        /// </summary>
        private RelayCommand<string> _getMakerDetailCommand;
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the PtrWarrantyEndDate property.
        /// </summary>
        public DateTime? PtrWarrantyEndDate
        {
            get
            {
                return this.Entity != null ? this.Entity.PtrWarrantyEndDate : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    // The dirty flag is raised only when the warranty end date really changes.
                    if (!Equals(this.Entity.PtrWarrantyEndDate, value))
                    {
                        this.Entity.PtrWarrantyEndDate = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.PtrWarrantyEndDate);
                }
            }
        }

        /// <summary>
        /// Gets the HasNotes property.
        /// </summary>
        public bool HasNotes
        {
            // Notes made only of whitespace count as no notes.
            get { return this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.PtrDetails); }
        }

        /// <summary>
        /// Gets the ComponentType property.
        /// </summary>
        public string ComponentType
        {
            // Whitespace-only type text is returned as null so the view can treat it like a
            // missing value.
            get { return this.Entity != null && !string.IsNullOrWhiteSpace(this.Entity.PptType) ? this.Entity.PptType : null; }
        }

        /// <summary>
        /// Gets the EquipmentCategory property.
        /// </summary>
        public string EquipmentCategory
        {
            get { return this.Entity != null && this.Entity.MlaName != null ? this.Entity.MlaName : null; }
        }

        /// <summary>
        /// Gets the GetMakerDetailCommand command
        /// </summary>
        public RelayCommand<string> GetMakerDetailCommand
        {
            get { return this._getMakerDetailCommand ?? (this._getMakerDetailCommand = new RelayCommand<string>(this.GetMakerDetail)); }
        }
        #endregion

        #region MVVM Methods

        /// <summary>
        /// Method to get MakerDetailById
        /// </summary>
        private async Task GetMakerDetailById(string makerId)
        {
            this.AddIsBusy();
            try
            {
                // cancel any current upadte operations
                this.ReleaseCurrentCancelationToken();
                var cancelToken = this.CreateCurrentCancelationToken();

                // The cancel token is created before the await so the next call can cancel this
                // one.
                this.MakerDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetMakerDetailById(makerId, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // ignored - cancel
            }
            finally
            {
                // This runs after a normal result, a cancellation or any other exception.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        ///  Method to check if the vessel product is a MarketPlace Product
        /// </summary>
        /// <param name="entity">Vesparticular Entity</param>
        /// <returns>True or false</returns>
        private bool CheckIsMarketPlace(VesparticularDetails entity)
        {
            // An entity with no mappings, or a null mapping list, is never a marketplace product.
            if (entity !=null && entity.VesParticularCatalogueMappings!= null && entity.VesParticularCatalogueMappings.Any() && entity.VesParticularCatalogueMappings !=null)
            {
                // Only the first mapping is looked at; the product counts as marketplace when that
                // mapping has a non-empty id.
                string result = entity.VesParticularCatalogueMappings.Select(x => x.VpmId).FirstOrDefault()?.ToString();
                if(!string.IsNullOrEmpty(result))
                {
                    return true;
                }                
            }

            return false;
        }
        #endregion
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The maker details and command are released before the base cleanup runs.
            if (this.MakerDetail != null)
            {
                this.MakerDetail = null;
            }

            if (this._getMakerDetailCommand != null)
            {
                this._getMakerDetailCommand = null;
            }

            // call base
            base.Cleanup();
        }
    }
}
