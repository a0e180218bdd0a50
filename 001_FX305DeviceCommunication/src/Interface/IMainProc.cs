using System.Threading;

namespace FX305_DeviceCommunication.Interface
{
    public interface IMainProc
    {
        /// <summary>
        /// Runs until the token is cancelled; isPortSearch is passed by ref so the loop can report
        /// search state back.
        /// </summary>
        void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken,ref bool isPortSearch);
    }
}
