// Stand-in for HelloSign's file of a request: its bytes, name and the form fields placed on it.
using System.Collections.Generic;

namespace HelloSign
{
    public class FileAttachment
    {
        private readonly List<FormField> _fields = new List<FormField>();

        public FileAttachment(byte[] content, string fileName)
        {
            Content = content;
            FileName = fileName;
        }

        public byte[] Content { get; private set; }

        public string FileName { get; private set; }

        public IList<FormField> Fields
        {
            get { return _fields; }
        }

        public FileAttachment WithFields(params FormField[] fields)
        {
            if (fields != null)
            {
                _fields.AddRange(fields);
            }

            return this;
        }
    }
}
