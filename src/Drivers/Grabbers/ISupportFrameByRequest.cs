namespace Ralveto.Drivers.Grabbers
{
    /// <summary>
    /// Interface to be used by grabbers that require a grab request in order to get the current image
    /// </summary>
    public interface ISupportFrameByRequest
    {
        /// <summary>
        /// Requests a frame
        /// </summary>
        void RequestFrame();

        /// <summary>
        /// Requests the number of frames specified in the parameter 'frames'
        /// </summary>
        /// <param name="frames">Number of frames to request</param>
        void Request(int frames);
    }
}
