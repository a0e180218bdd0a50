/*
 * Byte-level link to the station: send command parts, read reply bytes, name the port.
 */
using System;

namespace FX305_DeviceCommunication.Interface
{
    public interface IDeviceCommunicator : IDisposable
    {
        void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes);
        byte[] GetResponse();
        string ConnectedPort();
    }
}
