/*
 * Bindable state for previewing one supplier document. Each property returns its backing field and
 * writes through the MvvmLight Set helper. Set raises a change notice for that property name only
 * when the new value differs from the stored one, so assigning the same value again does not
 * refresh bound views.
 */
using System;
using System.Windows.Media;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.Fixed;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
	/// <summary>
	/// Holds the currently previewed supplier document: its name and paths, its content as an image
	/// or a PDF stream, its upload date and its size text.
	/// </summary>
	public partial class CompanyMaintainerDocumentPreviewViewModel : BaseViewModel
	{

		#region Fields
		#endregion

		public string DocumentName
		{
			get
			{
				return _documentName;
			}
			set
			{
				Set(() => DocumentName, ref _documentName, value);
			}
		}
		/// <summary>
		/// Nothing here ties IsImage to whether DocumentImage or PdfDocument is filled, so the code
		/// that sets them must keep the three consistent.
		/// </summary>
		public bool IsImage
		{
			get
			{
				return _isImage;
			}
			set
			{
				Set(() => IsImage, ref _isImage, value);
			}
		}
		public bool HasDocument
		{
			get
			{
				return _hasDocument;
			}
			set
			{
				Set(() => HasDocument, ref _hasDocument, value);
			}
		}
		public string DocumentPath
		{
			get
			{
				return _documentPath;
			}
			set
			{
				Set(() => DocumentPath, ref _documentPath, value);
			}
		}
		public ImageSource DocumentImage
		{
			get
			{
				return _documentImage;
			}
			set
			{
				Set(() => DocumentImage, ref _documentImage, value);
			}
		}
		public string PdfDocumentPath
		{
			get
			{
				return _pdfDocumentPath;
			}
			set
			{
				Set(() => PdfDocumentPath, ref _pdfDocumentPath, value);
			}
		}
		public FixedDocumentStreamSource PdfDocument
		{
			get
			{
				return _pdfDocument;
			}
			set
			{
				Set(() => PdfDocument, ref _pdfDocument, value);
			}
		}
		/// <summary>
		/// Nullable, so null stands for a document with no known upload date.
		/// </summary>
		public DateTime? UploadedOn
		{
			get
			{
				return _uploadedOn;
			}
			set
			{
				Set(() => UploadedOn, ref _uploadedOn, value);
			}
		}
		/// <summary>
		/// Held as display text rather than a number, so the size is formatted before it is
		/// assigned here.
		/// </summary>
		public string FileSize
		{
			get
			{
				return _fileSize;
			}
			set
			{
				Set(() => FileSize, ref _fileSize, value);
			}
		}

		#region Public Functions
		#endregion
	}
}
