/*
 * Runs the main loop; isPortSearch is passed by ref so Run can update the caller's variable.
 */
using System.Threading;

namespace FX973_DeviceCommunication.Interface
{
    public interface IMainProc
    {
        void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch);
    }
}
