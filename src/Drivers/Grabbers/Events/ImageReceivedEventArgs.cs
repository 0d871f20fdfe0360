using System;
using Ralveto.Imaging;

namespace Ralveto.Drivers.Grabbers.Events
{
    /// <summary>
    /// Event data for an image received from a camera.
    /// </summary>
    public class ImageReceivedEventArgs : EventArgs
    {
        public ImageReceivedEventArgs(RawImage image)
        {
            Image = image;
        }

        public RawImage Image { get; private set; }
    }
}
