/*
 * Sends a command's parts to the device and reads back one raw reply frame.
 */
using System;

namespace FX971_DeviceCommunication.Interface
{
    public interface IDeviceCommunicator : IDisposable
    {
        void SendCmd(byte[] commandCode, byte[] subCommand, byte[] dataBytes);

        byte[] GetResponse();
    }
}
