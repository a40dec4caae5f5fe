/*
 * A port-planning task tied to one certificate preview: opening its link asks that certificate to
 * navigate using PortFromDate, and cleanup also cleans up and releases the certificate.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using System;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;

	public class CertificatePortPlanningTaskItem : CommonPortPlanningTaskItem
	{
		/// <summary>
		/// The task of the given certificate.
		/// </summary>
		public CertificatePortPlanningTaskItem(INavigationContext context, CertificatePreviewViewModel certificate) : base(context)
		{
			_certificate = certificate;
		}

		private CertificatePreviewViewModel _certificate;
		private DateTime? _portFromDate;

		public DateTime? PortFromDate
		{
			get
			{
				return _portFromDate;
			}
			set
			{
				Set(() => PortFromDate, ref _portFromDate, value);
			}
		}

		/// <summary>
		/// Does nothing once Cleanup has released the certificate.
		/// </summary>
		protected override void OpenLink()
		{
			if (_certificate != null)
			{
				_certificate.NavigateCertificates(_portFromDate);
			}
		}

		public override void Cleanup()
		{
			if (_certificate != null)
			{
				_certificate.Cleanup();
				_certificate = null;
			}

			base.Cleanup();
		}
	}
}
