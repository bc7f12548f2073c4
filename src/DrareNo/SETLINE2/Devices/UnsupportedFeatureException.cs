using System;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// The device or its setting is of a kind this program does not handle.
    /// </summary>
    public class UnsupportedFeatureException : Exception
    {
        public UnsupportedFeatureException(string message) : base(message)
        {
        }
    }
}
