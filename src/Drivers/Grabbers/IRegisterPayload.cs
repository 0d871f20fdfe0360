namespace Ralveto.Drivers.Grabbers
{
    /// <summary>
    /// Interface for the payloads used in the board registers reading and writting operations
    /// </summary>
    public interface IRegisterPayload
    {
        /// <summary>
        /// The sensor ID we pretend to read/write
        /// </summary>
        int SensorID { get; }

        /// <summary>
        /// The segment of the register
        /// </summary>
        int Segment { get; }

        /// <summary>
        /// The address of the register
        /// </summary>
        int Address { get; }

        /// <summary>
        /// The value of the register
        /// </summary>
        int Value { get; set; }

        /// <summary>
        /// Indicates whether the payload targets a sensor register
        /// </summary>
        bool IsSensorRegister { get; }
    }
}
