/*
 * Builds the exception reported when the remote server closes the TCP stream unexpectedly.
 */
using System;

namespace BestHTTP.Extensions
{
    public static class ExceptionHelper
    {
        public static System.Exception ServerClosedTCPStream()
        {
            return new System.Exception("TCP Stream closed unexpectedly by the remote server");
        }
    }
}
