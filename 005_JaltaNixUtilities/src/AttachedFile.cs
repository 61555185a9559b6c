/*
 * Holds a file's name, path, bytes and size; the text FileSize and numeric FileSizeInBytes are set
 * independently, and DateAdded defaults to the local time at construction.
 */
namespace JaltaNix.Utilities
{
    public class AttachedFile
    {
        public string FileName { get; set; } = string.Empty;
        public string FilePath { get; set; } = string.Empty;
        public string FileSize { get; set; } = string.Empty;
        public byte[]? FileBytes { get; set; }
        public DateTime DateAdded { get; set; } = DateTime.Now;
        public long FileSizeInBytes { get; set; }
    }
}
