/*
 * Turns each station request into one exchange on the shared device link. Every public method
 * picks a two-byte address and request data, and SendReceive sends the command code, address and
 * data, reads the reply, validates it against the command code and returns the raw bytes to the
 * matching result type's Create. SendReceive holds a lock on the instance for the whole
 * send-and-read, so threads sharing one instance cannot interleave one request with another
 * request's reply. Multi-block reads and writes are left to the caller, who issues the follow-up
 * calls.
 */
using System;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;
using FX973_DeviceCommunication.Interface;
using FX973_DeviceCommunication.Results;

namespace FX973_DeviceCommunication
{
    // ReSharper disable once InconsistentNaming
    public class FxCommunicator : IFxCommunicator
    {
        private readonly IDeviceCommunicator _communicator;

        /// <summary>
        /// PortName is the name given at construction, while GetConnectedPortName asks the link for
        /// the port it is actually connected to; the two are kept apart.
        /// </summary>
        public string PortName { get; }

        public FxCommunicator(IDeviceCommunicator deviceCommunicator, string portName)
        {
            _communicator = deviceCommunicator;
            PortName = portName;
        }

        public string GetConnectedPortName()
        {
            return _communicator.ConnectedPort();
        }

        /// <summary>
        /// The command code travels as a single byte ahead of the address. The reply is returned
        /// only when ValidityCheck completes without throwing.
        /// </summary>
        private byte[] SendReceive(FxCommandCode commandCode, byte[] subCommand, byte[] dataBytes)
        {
            lock (this)
            {
                _communicator.SendCmd(new[] { (byte)commandCode }, subCommand, dataBytes);
                var response = _communicator.GetResponse();
                ValidityChecker.ValidityCheck(commandCode, response);
                return response;
            }
        }

        public StatusResult CheckStatus()
        {
            // new byte[2] is the all-zero address 0x00 0x00; NOP is sent there with no data.
            return StatusResult.Create(SendReceive(FxCommandCode.NOP, new byte[2], new byte[0]));
        }

        public OperationStatusResult GetOperationStatus()
        {
            // Uses the same all-zero address as CheckStatus, but with GET.
            return OperationStatusResult.Create(SendReceive(FxCommandCode.GET, new byte[2], new byte[0]));
        }

        public IdResult GetId()
        {
            // GetId and PutId share address 0x0001: GET sends no data, and PUT sends the new id.
            byte[] level1Addr = new byte[] { 0x00, 0x01 };
            return IdResult.Create(SendReceive(FxCommandCode.GET, level1Addr, new byte[0]));
        }

        public StatusResult PutId(string id)
        {
            byte[] level1Addr = new byte[] { 0x00, 0x01 };
            // The id is padded with spaces to 16 characters, the width IdResult reads back.
            byte[] data = Encoding.ASCII.GetBytes(id.PadRight(16, ' '));
            // PadRight does not shorten an id longer than 16 characters, and Encoding.ASCII turns
            // each non-ASCII character into '?'.
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, level1Addr, data));
        }

        /// <summary>
        /// The channel number ("01" to "03") is the request data.
        /// </summary>
        public ChannelOperationStatusResult GetChannelOperationStatus(string channelNum)
        {
            byte[] level1Addr = new byte[] { 0x00, 0x02 };
            // The channel text is sent as given, with no padding: "02" becomes 0x30 0x32.
            byte[] data = Encoding.ASCII.GetBytes(channelNum);
            return ChannelOperationStatusResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public GripIdResult GetGripId(string channelNum)
        {
            byte[] level1Addr = new byte[] { 0x00, 0x03 };
            byte[] data = Encoding.ASCII.GetBytes(channelNum);
            return GripIdResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        /// <summary>
        /// Asks for the readings from sensorNum on: the sensor number, then one raw byte, 0x00 for
        /// a single reading and 0x01 for the list, so the list from "01" sends 0x30 0x31 0x01.
        /// </summary>
        public SensorTemperatureResult GetSensorTemperature(string sensorNum, SensorTemperatureGetMode mode, bool isFirstResponse)
        {
            // Shares address 0x0202 with the continuation overload below.
            byte[] level1Addr = new byte[] { 0x02, 0x02 };
            byte[] data = Encoding.ASCII
                .GetBytes(sensorNum)
                .Concat(new[] { mode == SensorTemperatureGetMode.Single ? (byte)0x00 : (byte)0x01 })
                .ToArray();
            // isFirstResponse is handed to SensorTemperatureResult.Create unchanged; this method
            // does not use it itself.
            return SensorTemperatureResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data), isFirstResponse);
        }

        /// <summary>
        /// Asks for the next block of the readings, with no request data.
        /// </summary>
        public SensorTemperatureResult GetSensorTemperature(bool isFirstResponse)
        {
            byte[] level1Addr = new byte[] { 0x02, 0x02 };
            return SensorTemperatureResult.Create(SendReceive(FxCommandCode.GET, level1Addr, new byte[0]), isFirstResponse);
        }

        public OperationPresetResult GetOperationPreset(string channelNum)
        {
            byte[] level1Addr = new byte[] { 0x03, 0x07 };
            byte[] data = Encoding.ASCII.GetBytes(channelNum);
            return OperationPresetResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public StatusResult PutOperationPreset(string channelNum, string presetNum)
        {
            byte[] level1Addr = new byte[] { 0x03, 0x07 };
            // Only the preset is zero-padded to two digits. Channel "01" with preset "3" sends
            // "0103" as four ASCII bytes.
            byte[] data = Encoding.ASCII.GetBytes(channelNum + presetNum.PadLeft(2, '0'));//測定系統 + プリセット番号
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, level1Addr, data));
        }

        public FileResult GetFile(FileTypeCode fileType)
        {
            byte[] level1Addr = new byte[] { 0x04, 0x01 };
            // The enum member's name is the file name, followed by two zero bytes.
            // FileTypeCode.Chn, for example, sends 'C' 'h' 'n' 0x00 0x00.
            byte[] data = Encoding.ASCII
                .GetBytes(fileType.ToString())
                .Concat(new byte[] { 0x00, 0x00 })
                .ToArray();
            return FileResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        /// <summary>
        /// Sends the name, a zero byte, the 4-byte big-endian size (only when fileSize is not 0,
        /// that is on the first block) and the text.
        /// </summary>
        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize)
        {
            byte[] level1Addr = new byte[] { 0x04, 0x01 };
            byte[] name = Encoding.ASCII.GetBytes(fileType.ToString()).Concat(new byte[] { 0x00 }).ToArray();
            byte[] data = Encoding.ASCII.GetBytes(fileData);
            byte[] size = new byte[0];
            if (fileSize != 0)
            {
                // Worked example: fileSize 300 is 0x0000012C. On a little-endian machine GetBytes
                // gives 2C 01 00 00, which is reversed here to 00 00 01 2C.
                size = BitConverter.GetBytes(fileSize);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(size);
                }
            }
            // On later blocks the size is empty, so the text follows the name's zero byte
            // directly.
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, level1Addr, name.Concat(size).Concat(data).ToArray()));
        }

        public MeasurementTemperatureResult GetMeasurementTemperature()
        {
            // The three measurement reads at 0x0501 to 0x0503 take no request data.
            byte[] level1Addr = new byte[] { 0x05, 0x01 };
            return MeasurementTemperatureResult.Create(SendReceive(FxCommandCode.GET, level1Addr, new byte[0]));
        }

        public LeakVoltResult GetLeakVolt()
        {
            byte[] level1Addr = new byte[] { 0x05, 0x02 };
            return LeakVoltResult.Create(SendReceive(FxCommandCode.GET, level1Addr, new byte[0]));
        }

        public TipEarthResistanceResult GetTipEarthResistance()
        {
            byte[] level1Addr = new byte[] { 0x05, 0x03 };
            return TipEarthResistanceResult.Create(SendReceive(FxCommandCode.GET, level1Addr, new byte[0]));
        }

        public ModifyResult GetModify()
        {
            byte[] level1Addr = new byte[] { 0x08, 0x00 };
            return ModifyResult.Create(SendReceive(FxCommandCode.GET, level1Addr, new byte[0]));
        }

        public ErrorStatusResult GetErrorStatus()
        {
            // 0xFFFF is the error-status address; the adapter's CheckStatus asks for it after a
            // reply reports ERR_OCCUR.
            byte[] level1Addr = new byte[] { 0xFF, 0xFF };
            return ErrorStatusResult.Create(SendReceive(FxCommandCode.GET, level1Addr, new byte[0]));
        }
    }
}
