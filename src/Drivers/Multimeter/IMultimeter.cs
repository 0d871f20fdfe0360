using System;

namespace Ralveto.Drivers.Multimeter
{
    /// <summary>
    /// Contract for a bench multimeter. A reading is available as a parsed value with units from
    /// GetReading, or as the raw display text from GetCurrentScreenDisplay.
    /// </summary>
    public interface IMultimeter
    {
        /// <summary>
        /// Event that occurs when a new value is displayed on the screen.
        /// </summary>
        event EventHandler<EventArgs> OnReadingChange;
        /// <summary>
        /// Raised when the text shown on the screen changes. It is declared separately from
        /// OnReadingChange, so subscribers needing both events must attach to each one.
        /// </summary>
        event EventHandler<EventArgs> OnDisplayValueChange;
        
        /// <summary>
        /// Event that occurs when the device is connected.
        /// </summary>
        event EventHandler<EventArgs> DeviceConnected;

        /// <summary>
        /// Event that occurs when the device is disconnected.
        /// </summary>
        event EventHandler<EventArgs> DeviceDisConnected;

        /// <summary>
        /// Reads the value being currently displayed on the screen.
        /// This methods returns a double value and a string with its units.
        /// </summary>
        /// <returns> Tuple </returns>
        Tuple<double, string> GetReading();
        /// <summary>
        /// Reads the value being currently displayed on the screen.
        /// </summary>
        /// <returns>Display value</returns>
        string GetCurrentScreenDisplay();

        /// <summary>
        /// Gets the function being used by the multimeter
        /// </summary>
        /// <returns>Current Function</returns>
        string GetFunction();

        /// <summary>
        /// Connect to the multimeter
        /// </summary>
        void Connect();

        /// <summary>
        /// Disconnect from multimeter
        /// </summary>
        void Disconnect();
    }
}
