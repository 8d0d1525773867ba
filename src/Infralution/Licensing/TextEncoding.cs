namespace Infralution.Licensing
{
    /// <summary>
    /// Text encoding
    /// </summary>
    public enum TextEncoding
    {
        /// <summary>
        /// Hex is fixed at 0, and Base32 follows as 1.
        /// </summary>
        Hex = 0,
        Base32,
    }

}
