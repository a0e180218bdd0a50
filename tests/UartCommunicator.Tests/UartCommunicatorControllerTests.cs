/*
 * Exercises UartCommunicatorController against an fg101b device on a virtual serial line: opening
 * from settings, a request and its reply, the receive timeout, errors for data that cannot be sent
 * and sends after Close, and a port that cannot be opened. Session builds the line and the
 * controller, attaches the controller to SerialEventPump and collects received bytes and reported
 * errors, which the tests then compare.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using MonoSerialEvents;
using TestShared;
using UartCommunicator.Data;
using UartCommunicator.Definitions;
using Xunit;

namespace UartCommunicator.Tests
{
    public class UartCommunicatorControllerTests
    {
        /// <summary>
        /// Sent as is; the first test expects one exact nine-byte reply to it.
        /// </summary>
        private static readonly List<byte> StatusRequest = new List<byte> { 0x02, 0x10, 0x00, 0x00, 0x00, 0x10, 0x03 };

        private sealed class Session : IDisposable
        {
            public readonly VirtualLine Line = new VirtualLine("fg101b");
            public readonly List<byte> Received = new List<byte>();
            public readonly List<ErrorType> Errors = new List<ErrorType>();
            public readonly UartCommunicatorController Controller;

            /// <summary>
            /// The response timeout is a parameter so each test can make a timeout either likely or
            /// impossible.
            /// </summary>
            public Session(int responseTimeout = 3000)
            {
                Controller = new UartCommunicatorController(new UartSettings { PortName = Line.Port },
                    new TimeoutSettings { ResponseTimeout = responseTimeout });
                SerialEventPump.Attach(Controller);
                // The handlers append under a lock because they can run on another thread while
                // the test reads the lists.
                Controller.DataReceived += data => { lock (Received) Received.AddRange(data); };
                Controller.ErrorOccurred += error => { lock (Errors) Errors.Add(error); };
            }

            public void Wait(Func<bool> done)
            {
                // Checks every 20 ms for at most 150 checks, about 3 s, then returns whether or
                // not the condition holds.
                for (var i = 0; i < 150 && !done(); i++) Thread.Sleep(20);
            }

            public void Dispose()
            {
                Controller.Close();
                Line.Dispose();
            }
        }

        [Fact]
        public void OpensFromTheSettingsSendsAndPassesTheReplyOn()
        {
            using (var session = new Session())
            {
                Assert.Equal(session.Line.Port, session.Controller.PortName);
                session.Controller.Send(StatusRequest);
                session.Wait(() => session.Received.Count >= 9);
                // The extra wait lets any bytes beyond the nine arrive, so the exact comparison
                // would catch them.
                Thread.Sleep(200);
                Assert.Equal(new byte[] { 0x02, 0x11, 0x00, 0x00, 0x02, 0x00, 0x00, 0x13, 0x03 }, session.Received.ToArray());
                Assert.Empty(session.Errors);
            }
        }

        [Fact]
        public void ReportsReceiveTimeoutWhenNothingAnswersWithinTheResponseTimeout()
        {
            using (var session = new Session(300))
            {
                // Without a start byte the tester waits for more and answers nothing.
                session.Controller.Send(new List<byte> { 0x00 });
                // With a 300 ms response timeout, the error arrives well within Wait's 3 s.
                session.Wait(() => session.Errors.Count > 0);
                Assert.Equal(new[] { ErrorType.ReceiveTimeout }, session.Errors.ToArray());
            }
        }

        [Fact]
        public void ReportsOtherErrorForDataThatCannotBeSentAndAfterClose()
        {
            // A 60 s timeout keeps a receive timeout out of the list, so exactly two OtherError
            // entries are expected: one for null and one for the send after Close, both read
            // without waiting.
            using (var session = new Session(60000))
            {
                session.Controller.Send(null);
                session.Controller.Close();
                session.Controller.Send(StatusRequest);
                Assert.Equal(new[] { ErrorType.OtherError, ErrorType.OtherError }, session.Errors.ToArray());
            }
        }

        [Fact]
        public void ThrowsWhenThePortCannotBeOpened()
        {
            // The constructor itself opens the port, so a path that does not exist makes it throw.
            Assert.ThrowsAny<Exception>(() => new UartCommunicatorController(
                new UartSettings { PortName = "/nonexistent/port" }, new TimeoutSettings()));
        }
    }
}
