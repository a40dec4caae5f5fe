/*
 * Adds two properties, a thumbnail image view model and a file path, that live in private fields
 * of the view model instead of on the wrapped CloudDocumentDetails entity, so they bypass the
 * generated Changing and Changed hooks.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselCertificates
{
    /// <summary>
    ///  VIEWMODEL FOR BASE ENTITY [Marine.CertificateManager.CloudDocumentDetails]
    /// </summary>
    public partial class CloudDocumentDetailsViewModel : BaseEntityWrapper<EvraTo.Framework.Common.Model.Marine.CertificateManager.CloudDocumentDetails>
    {
        private BaseImageViewModel _thumbnail;
        public BaseImageViewModel Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                // The base Set method receives the backing field by ref along with the property
                // expression, so the assignment is done by the base keyed to this property.
                Set(() => Thumbnail, ref _thumbnail, value);
            }
        }
        private string _filePath;
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                Set(() => FilePath, ref _filePath, value);
            }
        }
    }
}
