namespace Ralveto.Imaging.Processing
{
    /// <summary>
    /// Input data format
    /// </summary>
    public enum InputFormat
    {
        /// <summary>
        /// 4 Bits LSB 
        /// </summary>
        FourBitsLSB,

        /// <summary>
        /// 4 Bits MSB 
        /// </summary>
        FourBitsMSB,

        /// <summary>
        /// 8 Bits LSB 
        /// </summary>
        EightBitsLSB,
        
        /// <summary>
        /// 8 Bits MSB 
        /// </summary>
        EightBitsMSB,

        /// <summary>
        /// 10 Bits LSB 
        /// </summary>
        TenBitsLSB,

        /// <summary>
        /// 10 Bits MSB 
        /// </summary>
        TenBitsMSB,

        /// <summary>
        /// 12 Bits LSB 
        /// </summary>
        TwelveBitsLSB,

        /// <summary>
        /// 12 Bits MSB 
        /// </summary>
        TwelveBitsMSB,

        /// <summary>
        /// 14 Bits LSB 
        /// </summary>
        FourteenBitsLSB,

        /// <summary>
        /// 14 Bits MSB 
        /// </summary>
        FourteenBitsMSB,
        
        /// <summary>
        /// 16 Bits 
        /// </summary>
        SixteenBits
    }
}
