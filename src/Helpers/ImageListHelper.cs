/*
 * Looks up one image in an ImageList. A valid index wins; otherwise the key is tried. A null list,
 * or an out-of-range index with an empty or unknown key, yields null.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zalteno.Controls
{
    /// <summary>
    /// ImageList 函数库.
    /// </summary>
    internal static class ImageListHelper
    {
        #region 公共函数

        /// <summary>
        /// 按 imageIndex(有效时)或 imageKey 取 imageList 中的图像, 都没有时返回 null.
        /// </summary>
        internal static Image GetImage(ImageList imageList, int imageIndex, string imageKey)
        {
            if (imageList == null)
            {
                return null;
            }
            if (imageIndex >= 0 && imageIndex < imageList.Images.Count)
            {
                return imageList.Images[imageIndex];
            }
            return string.IsNullOrEmpty(imageKey) ? null : imageList.Images[imageKey];
        }

        #endregion
    }
}
