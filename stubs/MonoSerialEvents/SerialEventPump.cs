// Stand-in for the serial event thread of the .NET Framework's SerialPort on Windows: Mono's
// SerialPort never raises DataReceived. This pump watches the port that a
// UartCommunicator.UartCommunicatorController opened and raises DataReceived through the
// port's own OnDataReceived whenever bytes are waiting, as the framework does.
using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace MonoSerialEvents
{
    public static class SerialEventPump
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        public static void Attach(object uartCommunicatorController)
        {
            var driver = uartCommunicatorController.GetType().GetField("_uartDriver", Private)
                .GetValue(uartCommunicatorController);
            var port = (SerialPort)driver.GetType().GetField("_serialPort", Private).GetValue(driver);
            var raise = typeof(SerialPort).GetMethod("OnDataReceived", Private, null,
                new[] { typeof(SerialDataReceivedEventArgs) }, null);
            if (raise == null)
            {
                return; // a runtime that raises the event itself
            }
            var args = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                Private | BindingFlags.Public, null, new object[] { SerialData.Chars }, null);
            new Thread(() =>
            {
                try
                {
                    while (port.IsOpen)
                    {
                        if (port.BytesToRead > 0)
                        {
                            raise.Invoke(port, new object[] { args });
                        }
                        Thread.Sleep(10);
                    }
                }
                catch (Exception)
                {
                    // the port was closed under the pump
                }
            }) { IsBackground = true }.Start();
        }
    }
}
