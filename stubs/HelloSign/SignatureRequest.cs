// Stand-in for HelloSign's SignatureRequest: the title, test flag, signers and files of one request.
using System.Collections.Generic;

namespace HelloSign
{
    public class SignatureRequest
    {
        private readonly List<Signer> _signers = new List<Signer>();
        private readonly List<FileAttachment> _files = new List<FileAttachment>();

        public string Title { get; set; }

        public bool TestMode { get; set; }

        public IList<Signer> Signers
        {
            get { return _signers; }
        }

        public IList<FileAttachment> Files
        {
            get { return _files; }
        }

        public Signer AddSigner(string emailAddress, string name)
        {
            Signer signer = new Signer(emailAddress, name);
            _signers.Add(signer);
            return signer;
        }

        public FileAttachment AddFile(byte[] content, string fileName)
        {
            FileAttachment file = new FileAttachment(content, fileName);
            _files.Add(file);
            return file;
        }
    }
}
