using System.Collections.Generic;

namespace Ralveto.Imaging.Netpbm
{
    /// <summary>
    /// Base Netpbm header
    /// </summary>
    internal interface INetpbmHeader
    {
        /// <summary>
        /// Netbpm header magic number
        /// </summary>
        char MagicNumber { get; set; }

        /// <summary>
        /// Optional Netpbm header tags
        /// </summary>
        ICollection<string> Tags { get; }

        /// <summary>
        /// Image width
        /// </summary>
        int Width { get; set; }

        /// <summary>
        /// Image height
        /// </summary>
        int Height { get; set; }

        /// <summary>
        /// Maximum intensity/pixel value
        /// </summary>
        int MaxIntensity { get; set; }
    }
}
