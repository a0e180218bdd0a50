/*
 * Logging contract with five levels, Debug to Fatal; each takes any message object, with or
 * without an exception, and the implementation decides how to format it.
 */
using System;

namespace FX973_DeviceCommunication
{
    public interface IDeviceCommunicationLogger
    {
        void Debug(object message);
        void Debug(object message, Exception exception);
        void Info(object message);
        void Info(object message, Exception exception);
        void Warn(object message);
        void Warn(object message, Exception exception);
        void Error(object message);
        void Error(object message, Exception exception);
        void Fatal(object message);
        void Fatal(object message, Exception exception);
    }
}
