/*
 * Declares the channel that printer modules use to send commands, files and streams to a printer
 * and to read its answers. Modules hold an IPrinterConnection and hand it commands built by the
 * command-builder interfaces. IPrinterCommand, IResponse and ReceiveResult are the types these
 * members pass.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Torlafen.Print.Connection
{
    public interface IPrinterConnection
    {
        void EnableTracing(TraceSource source);
        bool ForceSendCommand(IPrinterCommand command);
        /// <summary>
        /// bytesRead is passed by ref, so an implementation can hand back a different buffer.
        /// Success is the only value ReceiveResult declares.
        /// </summary>
        ReceiveResult ReceiveBytes(int numberOfBytes, ref byte[] bytesRead);
        bool SendCommand(IPrinterCommand command);
        bool SendCommandWithResponse(IPrinterCommand command, IResponse response, int millisecondWait, bool forceSend);

        /// <summary>
        /// Sends a file to the printer as it is, for example a firmware image.
        /// </summary>
        bool SendFile(string path, bool forceSend);

        bool SendRawBytesToSpooler(string printerName, IntPtr pBytes, int dwCount, string documentNameInSpooler);
        bool SendRawFileToSpooler(string printerName, string fileName, string documentNameInSpooler);
        bool SendStream(Stream stream, bool forceSend);
    }

    public interface IPrinterCommand
    {
    }

    public interface IResponse
    {
    }

    public enum ReceiveResult
    {
        Success,
    }
}
