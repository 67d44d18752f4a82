using System;
using System.Diagnostics;
using System.IO;
using Torlafen.Print.Connection;

namespace Torlafen.Print.Mock
{
    public class MockPrinterConnection : IPrinterConnection
    {
        public bool CanSendCommands { get; set; } = true;
        /// <summary>
        /// All IPrinterConnection members are explicit implementations, callable only through an
        /// interface reference; none looks at its command, response, stream, path or wait time.
        /// </summary>
        bool IPrinterConnection.SendCommandWithResponse(IPrinterCommand command, IResponse response, int millisecondWait, bool forceSend)
        {
            return true;
        }

        bool IPrinterConnection.ForceSendCommand(IPrinterCommand command)
        {
            return true;
        }

        bool IPrinterConnection.SendCommand(IPrinterCommand command)
        {
            return true;
        }

        bool IPrinterConnection.SendFile(string path, bool forceSend)
        {
            return true;
        }

        bool IPrinterConnection.SendStream(Stream stream, bool forceSend)
        {
            return true;
        }

        bool IPrinterConnection.SendRawBytesToSpooler(string printerName, IntPtr pBytes, int dwCount, string documentNameInSpooler)
        {
            return true;
        }

        bool IPrinterConnection.SendRawFileToSpooler(string printerName, string fileName, string documentNameInSpooler)
        {
            return true;
        }

        void IPrinterConnection.EnableTracing(TraceSource source)
        {
        }

        /// <summary>
        /// Returns success without writing to bytesRead, so the caller's buffer stays exactly as it
        /// was passed in, null included.
        /// </summary>
        ReceiveResult IPrinterConnection.ReceiveBytes(int numberOfBytes, ref byte[] bytesRead)
        {
            return ReceiveResult.Success;
        }

    }

}
