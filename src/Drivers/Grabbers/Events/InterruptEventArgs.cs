using System;

namespace Ralveto.Drivers.Grabbers.Events
{
    /// <summary>
    /// Event data for an interrupt raised by a camera.
    /// </summary>
    public class InterruptEventArgs : EventArgs
    {
    }
}
