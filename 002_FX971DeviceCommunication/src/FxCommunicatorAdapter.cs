using FX971_DeviceCommunication.CodeDefinitions;
using FX971_DeviceCommunication.Exceptions;
using FX971_DeviceCommunication.Interface;
using FX971_DeviceCommunication.Results;
using System;
using System.IO;

namespace FX971_DeviceCommunication
{
    /// <summary>
    /// Reads and writes whole settings files through an FxCommunicator in 128-character blocks,
    /// under one lock, checking each reply's status. Timeouts and port errors surface as
    /// DisconnectException.
    /// </summary>
    public class FxCommunicatorAdapter : IFxCommunicatorAdapter
    {
        public static FxCommunicatorAdapter Create(FxCommunicator com, IDeviceCommunicationLogger logger)
        {
            return new FxCommunicatorAdapter(com, logger);
        }

        private readonly FxCommunicator _com;
        private readonly IDeviceCommunicationLogger _logger;
        private const int BlockSize = 128;
        private readonly object lockObj = new object();

        private FxCommunicatorAdapter(FxCommunicator com, IDeviceCommunicationLogger logger)
        {
            _com = com;
            _logger = logger;
        }

        /// <summary>
        /// Each GetFile call returns the next block of the station file. The first reply carries
        /// DataLength, which sets how many blocks follow; its 4 length bytes stay at the head of
        /// the returned text.
        /// </summary>
        public string GetFileAllText(FileTypeCode code)
        {
            lock (lockObj)
            {
                _logger.Info("GetFileAllText");

                var fileResult = SendCommandWhenTimeOutThrow(() => _com.GetFile(code));

                // Rounds up to whole 128-character blocks, e.g. DataLength 300 gives 3 blocks.
                var loopCountMax = (fileResult.DataLength + BlockSize - 1) / BlockSize;

                var text = fileResult.DataText;
                for (var blockNo = 1; blockNo < loopCountMax; blockNo++)
                {
                    text += SendCommandWhenTimeOutThrow(() => _com.GetFile(code)).DataText;
                }
                return text;
            }
        }

        /// <summary>
        /// Sends the text in 128-character blocks. The total length goes only with the first block.
        /// </summary>
        public void PutFileAllText(string fileData, FileTypeCode code)
        {
            lock (lockObj)
            {
                _logger.Info("PutFileAllText");

                var fileSize = fileData.Length;
                var offset = 0;
                // Empty data still sends one empty block.
                do
                {
                    var block = fileData.Substring(offset, Math.Min(BlockSize, fileData.Length - offset));
                    SendCommandWhenTimeOutThrow(() => _com.PutFile(block, code, fileSize));
                    fileSize = 0;
                    offset += BlockSize;
                } while (offset < fileData.Length);
            }
        }

        /// <summary>
        /// Runs the command and then checks its status. Only timeout, invalid-operation and I/O
        /// exceptions become DisconnectException. Status exceptions pass through unchanged.
        /// </summary>
        public TResponse SendCommandWhenTimeOutThrow<TResponse>(Func<TResponse> sendCommand)
            where TResponse : Response
        {
            try
            {
                var result = sendCommand();
                return CheckStatus(result);
            }
            catch (Exception ex) when (ex is TimeoutException || ex is InvalidOperationException || ex is IOException)
            {
                throw new DisconnectException(ex.Message);
            }
        }

        /// <summary>
        /// A non-OK main status always throws. The sub-status OK and MODIFY_OCCURED both count as
        /// success.
        /// </summary>
        public TResponse CheckStatus<TResponse>(TResponse response) where TResponse : Response
        {
            _logger.Debug($"MainStatus:{response.MainStatus} SubStatus:{response.SubStatus}");

            if (response.MainStatus != StatusCode.OK)
            {
                throw new MainStatusErrorException($"MainStatus:{response.MainStatus}");
            }

            if (response.SubStatus == SubStatusCode.OK || response.SubStatus == SubStatusCode.MODIFY_OCCURED)
            {
                return response;
            }

            throw new SubStatusErrorException($"SubStatus:{response.SubStatus}");
        }
    }
}
