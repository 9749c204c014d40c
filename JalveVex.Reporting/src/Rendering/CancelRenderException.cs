/*
 * Defines an exception type whose only data is the message passed to the base Exception
 * constructor.
 */
using System;

namespace JalveVex.Reporting.Rendering
{
    public class CancelRenderException : Exception
    {
        public CancelRenderException(string message)
            : base(message)
        {
        }
    }
}
