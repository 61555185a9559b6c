/*
 * Turns a byte array bound from the view model into a BitmapImage, falling back to the shared
 * default employee picture when the array is missing or empty. Decoding goes through
 * ByteArrayToBitmapImage, and ConvertBack is not supported.
 */
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

using JaltaNix.Utilities;

namespace JaltaNix.UI.WPF.Converters
{
    public class ByteToImage : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is byte[] imageBytes && imageBytes.Length > 0)
                return ByteArrayToBitmapImage(imageBytes);
            else
                return ByteArrayToBitmapImage(SharedData.DefaultImageBytesEmployee);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private BitmapImage ByteArrayToBitmapImage(byte[] byteArray)
        {
            if (byteArray == null || byteArray.Length == 0)
                return null;

            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = new MemoryStream(byteArray); // MemoryStream es IDisposable pero BitmapImage mantiene su propia copia
            // OnLoad decodes the whole image during EndInit, so the bitmap no longer reads from
            // the stream after this method returns.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            return image;
        }
    }
}
