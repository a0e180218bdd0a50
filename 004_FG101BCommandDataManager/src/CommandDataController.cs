/*
 * Turns command objects into outgoing frames and assembles incoming bytes into parsed commands.
 * Received chunks collect in one buffer. Once the sub command bytes are present, a new command
 * object for that sub command parses the whole buffer. A frame that validates with OK status is
 * published through ParseCompleted and the buffer is cleared. Incomplete or invalid data stays in
 * the buffer and restarts a one-shot timer; if no more bytes arrive before it fires,
 * ParseCompleted is raised with whatever the shared result holds and the buffer is discarded.
 */
using FG101B_CommandDataManager.Commands;
using FG101B_CommandDataManager.Data;
using FG101B_CommandDataManager.Definitions;
using FG101B_CommandDataManager.Interface;
using FG101B_CommandDataManager.Utility;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;

namespace FG101B_CommandDataManager
{
    public class CommandDataController : ICommandDataController
    {
        /// <summary>
        /// Bytes received so far across calls; cleared after a successful parse or a timeout, kept
        /// otherwise.
        /// </summary>
        private List<byte> _receivedData;
        /// <summary>
        /// One result instance is reused for every parse and passed to each ParseCompleted handler,
        /// so a handler that keeps it will see later parses overwrite it.
        /// </summary>
        private ICommandData _parseData;
        private TimeoutManager _timeoutManager;

        public event Action<ICommandData> ParseCompleted;

        public CommandDataController(ITimeoutSettings timeoutSettings)
        {
            _receivedData = new List<byte>();
            _parseData = new CommandData();
            _timeoutManager = new TimeoutManager(timeoutSettings.ParseTimeout);
            _timeoutManager.TimeoutOccurred += OnTimeout;
        }

        /// <summary>
        /// Casts Payload to the class that matches CommandType. Returns null when CommandType has
        /// no case here, such as Unknown or OprMode, or when Payload is not that class, e.g.
        /// CommandType.Id with a CommandStatus payload.
        /// </summary>
        public List<byte> CreateSendData(ICommandData sendData)
        {
            List<byte> sendResult = null;

            switch (sendData.CommandType)
            {
                case CommandType.Status:
                    sendResult = (sendData.Payload as CommandStatus)?.CreateSendData(sendData.IsResponseData);
                    break;
                case CommandType.Id:
                    sendResult = (sendData.Payload as CommandId)?.CreateSendData(sendData.IsResponseData);
                    break;
                case CommandType.MeasTemp:
                    sendResult = (sendData.Payload as CommandMeasTemp)?.CreateSendData(sendData.IsResponseData);
                    break;
                case CommandType.LeakVolt:
                    sendResult = (sendData.Payload as CommandLeakVolt)?.CreateSendData(sendData.IsResponseData);
                    break;
                case CommandType.TipEarthRes:
                    sendResult = (sendData.Payload as CommandTipEarthRes)?.CreateSendData(sendData.IsResponseData);
                    break;
                case CommandType.StartStop:
                    sendResult = (sendData.Payload as CommandStartStop)?.CreateSendData(sendData.IsResponseData);
                    break;
                case CommandType.ChangeMode:
                    sendResult = (sendData.Payload as CommandChangeMode)?.CreateSendData(sendData.IsResponseData);
                    break;
            }

            return sendResult;
        }

        // Synchronized with OnTimeout, which runs on the timer's thread and clears the same buffer.
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ParseReceivedData(List<byte> receivedData)
        {
            // 受信データバッファに追加
            _timeoutManager.Stop();
            // Stopping first means each new chunk extends the timeout window. A null chunk adds
            // nothing: the result is reset to Unknown and the timer restarted, with the buffer
            // kept.
            if (receivedData == null)
            {
                _parseData.CommandType = CommandType.Unknown;
                _parseData.Payload = null;
                _timeoutManager.Start();
                return;
            }
            // Appended before any checks so partial frames from separate calls join up; e.g. a
            // 3-byte chunk is held until a later chunk brings the count to at least 4, the end of
            // the sub command.
            _receivedData.AddRange(receivedData);
            // データがスコマンドの途中までしかない場合は終了
            if (_receivedData.Count < ConstantData.SubCommandIndex + ConstantData.SubCommandSize)
            {
                _parseData.CommandType = CommandType.Unknown;
                _parseData.Payload = null;
                _timeoutManager.Start();
                return;
            }

            // The two bytes after the main command pick the command class. A new instance each
            // time means its statuses start at the enum default, OK. An unrecognised pair falls to
            // default and waits for more data or the timeout.
            switch (CommandTypeConverter.ConvertCommand(_receivedData.GetRange(ConstantData.SubCommandIndex, ConstantData.SubCommandSize)))
            {
                case CommandType.Status:
                    _parseData.CommandType = CommandType.Status;
                    _parseData.Payload = new CommandStatus();
                    break;
                case CommandType.Id:
                    _parseData.CommandType = CommandType.Id;
                    _parseData.Payload = new CommandId();
                    break;
                case CommandType.MeasTemp:
                    _parseData.CommandType = CommandType.MeasTemp;
                    _parseData.Payload = new CommandMeasTemp();
                    break;
                case CommandType.LeakVolt:
                    _parseData.CommandType = CommandType.LeakVolt;
                    _parseData.Payload = new CommandLeakVolt();
                    break;
                case CommandType.TipEarthRes:
                    _parseData.CommandType = CommandType.TipEarthRes;
                    _parseData.Payload = new CommandTipEarthRes();
                    break;
                case CommandType.StartStop:
                    _parseData.CommandType = CommandType.StartStop;
                    _parseData.Payload = new CommandStartStop();
                    break;
                case CommandType.ChangeMode:
                    _parseData.CommandType = CommandType.ChangeMode;
                    _parseData.Payload = new CommandChangeMode();
                    break;
                default:
                    _parseData.CommandType = CommandType.Unknown;
                    _parseData.Payload = null;
                    _timeoutManager.Start();
                    return;
            }

            (_parseData.Payload as Commands.Common.CommandCommon)?.ParseReceivedData(_receivedData);
            _parseData.IsResponseData = (_parseData.Payload as Commands.Common.CommandCommon)?.IsResponseData ?? false;

            // Any non-OK status keeps the buffer and waits, including a frame still too short or a
            // response carrying an error status from the device. E.g. a length byte of 3 with 6
            // bytes buffered needs 10, so DataInvalid is set and the next chunk is appended. After
            // success the timer stays stopped.
            if ((_parseData.Payload as Commands.Common.CommandCommon)?.MainStatus !=
                MainStatusType.OK)
            {
                _timeoutManager.Start();
                return;
            }

            // 受信データの解析が完了した場合はイベントを発行
            ParseCompleted?.Invoke(_parseData);

            // バッファをクリア
            _receivedData.Clear();
        }

        /// <summary>
        /// Runs on a thread-pool thread when the timer elapses. Publishes the last result as it
        /// stands, which may be Unknown or carry a failure status, then empties the buffer so the
        /// next bytes start a new frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void OnTimeout()
        {
            ParseCompleted?.Invoke(_parseData);
            _receivedData.Clear();
        }
    }

    /// <summary>
    /// Wraps a System.Timers.Timer with AutoReset false, so each Start yields at most one
    /// TimeoutOccurred.
    /// </summary>
    internal class TimeoutManager
    {
        private Timer _timer;
        public event Action TimeoutOccurred;

        /// <summary>
        /// timeoutPeriod is the interval in milliseconds; System.Timers.Timer throws for a value of
        /// zero or less.
        /// </summary>
        public TimeoutManager(int timeoutPeriod)
        {
            _timer = new Timer(timeoutPeriod)
            {
                AutoReset = false
            };
            _timer.Elapsed += OnTimeout;
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }

        private void OnTimeout(object sender, ElapsedEventArgs e)
        {
            TimeoutOccurred?.Invoke();
        }
    }
}
