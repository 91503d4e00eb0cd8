/*
 * Declares an empty class holding only a parameterless constructor.
 */
namespace EvveVik.Android.Common
{
    public class FilePickerFileType
    {
        public FilePickerFileType()
        {
        }
    }
}
