/*
 * Holds one attachment's name, its size both as text and as a long, and its content path.
 */
namespace EvveVik.Android.Models
{
    public class AttachmentFile
    {
        public string FileName { get; set; }

        public string FileSize { get; set; }

        public long FileSizeInInt { get; set; }

        public string ContentPath { get; set; }

        public AttachmentFile()
        {
        }
    }
}
