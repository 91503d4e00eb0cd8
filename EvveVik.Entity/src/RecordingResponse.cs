/*
 * A recording file entry with an id and name; the last-modified and last-used times are plain
 * strings.
 */
namespace EvveVik.Entity
{
    public class RecordingResponse
    {
        public int RecordingId { get; set; }
        public string FileName { get; set; }
        public string LastModified { get; set; }
        public string LastUsed { get; set; }
    }
}
