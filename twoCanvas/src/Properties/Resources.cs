using System;
using System.Drawing;
using System.IO;

namespace twoCanvas.Properties
{
    /// <summary>
    /// Images the code takes as System.Drawing bitmaps, read from the Resources folder.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// The eraser cursor picture (Resources/EraseRect2.png).
        /// </summary>
        internal static Bitmap EraseRect2
        {
            get { return Load("EraseRect2.png"); }
        }

        private static Bitmap Load(string name)
        {
            Stream stream = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Resources/" + name)).Stream;
            using (stream)
            using (Bitmap bitmap = new Bitmap(stream))
            {
                // A copy, so the bitmap does not depend on the closed stream.
                return new Bitmap(bitmap);
            }
        }
    }
}
