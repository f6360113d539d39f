/*
 * Exception for event errors, built from a message alone or from a message with an inner
 * exception.
 */
using System;

namespace LuaFramework
{
    /// <summary>
    /// Event Exception
    /// </summary>
    public class EventException : Exception {
        public EventException(string message) : base(message) {

        }

        public EventException(string message, Exception innerException): base (message,innerException){

        }
    }
}
