/*
 * Maps integer image format IDs to a System.Drawing ImageFormat and to a file extension; both
 * switches cover the same IDs, so a format and its extension match.
 */
using System.Drawing.Imaging;

namespace Ethos
{
	public class ImageFormatHelper
	{
		public const int IMAGEFORMAT_JPEG = 0;
		public const int IMAGEFORMAT_PNG = 1;
		public const int IMAGEFORMAT_GIF = 2;
		public const int IMAGEFORMAT_BMP = 3;
		/// <summary>
		/// Counts the IDs 0 through 3, one above the highest.
		/// </summary>
		public const int MaxFormats = 4;

		public ImageFormatHelper()
		{
		}

		public static ImageFormat GetImageFormatFromID(int theID)
		{
			switch (theID)
			{
				case ImageFormatHelper.IMAGEFORMAT_GIF:
					return System.Drawing.Imaging.ImageFormat.Gif;

				case ImageFormatHelper.IMAGEFORMAT_PNG:
					return System.Drawing.Imaging.ImageFormat.Png;

				// Any other ID, such as -1 or 4, falls back to JPEG.
				default:
					return System.Drawing.Imaging.ImageFormat.Jpeg;

				case ImageFormatHelper.IMAGEFORMAT_BMP:
					return System.Drawing.Imaging.ImageFormat.Bmp;
			}
		}

		public static string GetExtensionFromID(int theID)
		{
			switch(theID)
			{
				case ImageFormatHelper.IMAGEFORMAT_GIF:
					return "gif";

				case ImageFormatHelper.IMAGEFORMAT_PNG:
					return "png";

				// Unknown IDs give "jpg", matching the JPEG fallback above.
				default:
					return "jpg";

				case ImageFormatHelper.IMAGEFORMAT_BMP:
					return "bmp";
			}
		}
	}
}
