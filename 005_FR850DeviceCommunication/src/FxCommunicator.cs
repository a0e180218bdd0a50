/*
 * Wraps an IDeviceCommunicator in typed request and reply calls for the device. Each public method
 * builds a two-byte address and a payload, then passes them to SendReceive with a GET, PUT or NOP
 * command code. SendReceive sends the command, reads the reply and hands it to ValidityChecker,
 * then gives the raw bytes to the matching result type's Create factory. Payloads are ASCII text,
 * padded to fixed widths where a method pads them, and PutFile adds a big-endian length field.
 * GetSensorTemperature also stores a flag in a static property that all instances share.
 */
using System;
using System.Linq;
using System.Text;
using FR850_DeviceCommunication.CodeDefinitions;
using FR850_DeviceCommunication.Interface;
using FR850_DeviceCommunication.Results;

namespace FR850_DeviceCommunication
{
    // ReSharper disable once InconsistentNaming
    public class FxCommunicator : IFxCommunicator
    {
        /// <summary>
        /// This is the transport that does the real sending and reading; every request in this
        /// class reaches it only through SendReceive.
        /// </summary>
        private readonly IDeviceCommunicator _communicator;

        public string PortName { get; set; }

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
        /// The command code is sent as a single leading byte, subCommand as the two-byte address
        /// and dataBytes as the payload; the reply is passed to ValidityChecker before the raw
        /// bytes go back to the caller.
        /// </summary>
        private byte[] SendReceive(FxCommandCode commandCode, byte[] subCommand, byte[] dataBytes)
        {
            // Locking the instance keeps each SendCmd and its GetResponse together as one pair, so
            // two threads sharing this object cannot send back to back and then read each other's
            // replies.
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
            // This sends a NOP to address 00 00 with an empty payload; GetOperationStatus uses the
            // same address and payload with GET instead.
            byte[] level1Addr = new byte[2];
            byte[] data = new byte[0];
            return StatusResult.Create(SendReceive(FxCommandCode.NOP, level1Addr, data));
        }

        public OperationStatusResult GetOperationStatus()
        {
            byte[] level1Addr = new byte[2];
            byte[] data = new byte[0];
            return OperationStatusResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public IdResult GetId()
        {
            byte[] level1Addr = new byte[] {0x00, 0x01};
            byte[] data = new byte[0];
            return IdResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public StatusResult PutId(string id)
        {
            byte[] level1Addr = new byte[] { 0x00, 0x01 };
            // The ID is padded with spaces to 16 characters, so "AB" becomes 16 bytes; PadRight
            // does not cut, so a longer ID is sent at its full length.
            byte[] data = Encoding.ASCII.GetBytes(id.PadRight(16, ' '));
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, level1Addr, data));
        }

        public ChannelOperationStatusResult GetChannelOperationStatus()
        {
            byte[] level1Addr = new byte[] { 0x00, 0x02 };
            // The "01" payload here and in the getters below is the same two-character prefix that
            // later methods label as the measurement system.
            byte[] data = Encoding.ASCII.GetBytes("01");
            return ChannelOperationStatusResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public GripIdResult GetGripId()
        {
            byte[] level1Addr = new byte[] { 0x00, 0x03 };
            byte[] data = Encoding.ASCII.GetBytes("01");
            return GripIdResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public SettingTempResult GetSettingTemp()
        {
            byte[] level1Addr = new byte[] { 0x01, 0x01 };
            byte[] data = Encoding.ASCII.GetBytes("01");
            return SettingTempResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public OffsetTempResult GetOffsetTemp()
        {
            byte[] level1Addr = new byte[] { 0x01, 0x02 };
            byte[] data = Encoding.ASCII.GetBytes("01");
            return OffsetTempResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public FlowSettingResult GetFlowSetting()
        {
            byte[] level1Addr = new byte[] { 0x01, 0x03 };
            byte[] data = Encoding.ASCII.GetBytes("01");
            return FlowSettingResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public TimerSettingResult GetTimerSetting()
        {
            byte[] level1Addr = new byte[] { 0x01, 0x05 };
            byte[] data = Encoding.ASCII.GetBytes("01");
            return TimerSettingResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public SensorTemperatureResult GetSensorTemperature(SensorTemperatureGetMode mode)
        {
            byte[] level1Addr = new byte[] { 0x02, 0x02 };
            // The sensor selector is a raw byte, not ASCII, so the payload is three bytes: 0x30
            // 0x31 followed by 0x00 or 0x01.
            byte[] sensorNum = null;
            switch (mode)
            {
                case SensorTemperatureGetMode.Single:
                    sensorNum = new byte[] { 0x00 }; //センサ１
                    break;
                case SensorTemperatureGetMode.List:
                    sensorNum = new byte[] { 0x01 }; //センサ１～８
                    break;
                default:
                    break;
            }
            byte[] data = Encoding.ASCII
                .GetBytes("01")     //測定系統
                .Concat(sensorNum)  //センサ番号
                .ToArray();
            var rslt = SensorTemperatureResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));

            //センサデータ取得命令をFLEXで実行したかどうかのフラグを保存
            IsSensorComNotExec = rslt.IsSensorTempComNotExec;

            return rslt;
        }

        public TimerCountResult GetTimerCount()
        {
            byte[] level1Addr = new byte[] { 0x02, 0x04 };
            byte[] data = Encoding.ASCII
                .GetBytes("01");    //測定系統
            return TimerCountResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public OperationPresetResult GetOperationPreset()
        {
            byte[] level1Addr = new byte[] { 0x03, 0x07 };
            byte[] data = Encoding.ASCII
                .GetBytes("01");    //測定系統
            return OperationPresetResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public StatusResult PutOperationPreset(string presetNum)
        {
            byte[] level1Addr = new byte[] { 0x03, 0x07 };
            // The preset number is zero-padded on the left to two characters, so "5" gives the
            // ASCII text "0105", which is four bytes; a longer number is not cut.
            byte[] data = Encoding.ASCII
                .GetBytes("01" + presetNum.PadLeft(2, '0'));//測定系統 + プリセット番号
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, level1Addr, data));
        }

        public FileResult GetFile(FileTypeCode fileType)
        {
            byte[] level1Addr = new byte[] { 0x04, 0x01 };
            // The enum member name is sent as ASCII text followed by two zero bytes, with no
            // length field.
            byte[] data = Encoding.ASCII
                .GetBytes(fileType.ToString())
                .Concat(new byte[] { 0x00, 0x00 })
                .ToArray();
            return FileResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        // ReSharper disable once InconsistentNaming
        public StatusResult PutFile(string fileData, FileTypeCode fileType, int fileSize)
        {
            byte[] level1Addr = new byte[] { 0x04, 0x01 };
            // Like GetFile, this uses the enum member name as the file name, but here it is
            // followed by one 0x00 separator instead of two.
            byte[] name = Encoding.ASCII.GetBytes(fileType.ToString());
            // File content is ASCII-encoded, so it must already be text; the byte count of data is
            // not checked against fileSize.
            byte[] data = Encoding.ASCII.GetBytes(fileData);
            byte[] size = new byte[4];

            byte[] requestData;
            // A zero fileSize leaves the length field out entirely, so the payload is the name,
            // then 0x00, then the data; size is used only in the non-zero branch.
            if (fileSize != 0)
            {
                // The length goes out big-endian in four bytes. For example, 300 on a
                // little-endian machine gives 2C 01 00 00, which is reversed to 00 00 01 2C.
                size = BitConverter.GetBytes(fileSize);
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(size);
                }
                requestData =
                    name.Concat(new byte[] { 0x00 })
                        .Concat(size)
                        .Concat(data)
                        .ToArray();
            }
            else
            {

                requestData =
                    name.Concat(new byte[] { 0x00 })
                        .Concat(data)
                        .ToArray();
            }

            

            return StatusResult.Create(
                SendReceive(FxCommandCode.PUT, level1Addr, requestData));
        }

        public MeasurementTemperatureResult GetMeasurementTemperature()
        {
            byte[] level1Addr = new byte[] { 0x05, 0x01 };
            byte[] data = new byte[0];
            return MeasurementTemperatureResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public LeakVoltResult GetLeakVolt()
        {
            byte[] level1Addr = new byte[] { 0x05, 0x02 };
            byte[] data = new byte[0];
            return LeakVoltResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public TipEarthResistanceResult GetTipEarthResistance()
        {
            byte[] level1Addr = new byte[] { 0x05, 0x03 };
            byte[] data = new byte[0];
            return TipEarthResistanceResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public StatusResult PutChangeMode(ChangeModeCode changeMode)
        {
            byte[] level1Addr = new byte[] { 0x06, 0x10 };
            // The mode's enum name is padded with spaces to eight characters, so a five-letter
            // name gains three trailing spaces.
            byte[] data = Encoding.ASCII.GetBytes(changeMode.ToString().PadRight(8, ' '));
            return StatusResult.Create(SendReceive(FxCommandCode.PUT, level1Addr, data));
        }

        public ModifyResult GetModify()
        {
            byte[] level1Addr = new byte[] { 0x08, 0x00 };
            byte[] data = new byte[0];
            return ModifyResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        public ErrorStatusResult GetErrorStatus()
        {
            // The FF FF address is sent with an empty payload, and its reply is read by
            // ErrorStatusResult.
            byte[] level1Addr = new byte[] { 0xFF, 0xFF };
            byte[] data = new byte[0];
            return ErrorStatusResult.Create(SendReceive(FxCommandCode.GET, level1Addr, data));
        }

        /// <summary>
        /// This flag is shared across all FxCommunicator instances and is set from the
        /// sensor-temperature reply in GetSensorTemperature.
        /// </summary>
        public static bool IsSensorComNotExec { get; set; }

        /// <summary>
        /// Both this and GetConnectedPortName ask the transport, rather than reading the PortName
        /// property set in the constructor.
        /// </summary>
        public string GetPortName()
        {
            return _communicator.GetPortName();
        }
    }
}
