using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace UST100.Communication
{
    /// <summary>
    /// The kernel32 serial port calls SerialCommunication makes, declared as Win32 declares them.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        internal const uint GENERIC_READ = 0x80000000;
        internal const uint GENERIC_WRITE = 0x40000000;
        internal const uint OPEN_EXISTING = 3;
        internal const int INVALID_HANDLE_VALUE = -1;
        internal const int ERROR_ACCESS_DENIED = 5;

        /// <summary>
        /// Win32 DCB; init packs the flow control flags into the bit field.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        internal struct DCB
        {
            internal int DCBlength;
            internal int BaudRate;
            internal int PackedValues;
            internal short wReserved;
            internal short XonLim;
            internal short XoffLim;
            internal byte ByteSize;
            internal byte Parity;
            internal byte StopBits;
            internal byte XonChar;
            internal byte XoffChar;
            internal byte ErrorChar;
            internal byte EofChar;
            internal byte EvtChar;
            internal short wReserved1;

            /// <summary>
            /// Bits: 0 binary (always set), 1 parity check, 2 CTS and 3 DSR output flow, 4-5 DTR
            /// control, 6 DSR sensitivity, 7 transmit while Xoff, 8 Xon/Xoff output, 9 Xon/Xoff
            /// input, 12-13 RTS control.
            /// </summary>
            internal void init(bool parity, bool outCts, bool outDsr, int dtr, bool inDsr, bool txc, bool xOut, bool xIn, int rts)
            {
                DCBlength = Marshal.SizeOf(typeof(DCB));
                PackedValues = 0x0001;
                if (parity) PackedValues |= 0x0002;
                if (outCts) PackedValues |= 0x0004;
                if (outDsr) PackedValues |= 0x0008;
                PackedValues |= (dtr & 0x03) << 4;
                if (inDsr) PackedValues |= 0x0040;
                if (txc) PackedValues |= 0x0080;
                if (xOut) PackedValues |= 0x0100;
                if (xIn) PackedValues |= 0x0200;
                PackedValues |= (rts & 0x03) << 12;
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct COMMTIMEOUTS
        {
            internal uint ReadIntervalTimeout;
            internal uint ReadTotalTimeoutMultiplier;
            internal uint ReadTotalTimeoutConstant;
            internal uint WriteTotalTimeoutMultiplier;
            internal uint WriteTotalTimeoutConstant;
        }

        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        internal static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode,
            IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CloseHandle(IntPtr hObject);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool CancelIo(IntPtr hFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool ReadFile(IntPtr hFile, [Out] byte[] lpBuffer, uint nNumberOfBytesToRead,
            out uint lpNumberOfBytesRead, NativeOverlapped* lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite,
            out uint lpNumberOfBytesWritten, NativeOverlapped* lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetupComm(IntPtr hFile, uint dwInQueue, uint dwOutQueue);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetCommState(IntPtr hFile, ref DCB lpDCB);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetCommState(IntPtr hFile, [In] ref DCB lpDCB);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool GetCommTimeouts(IntPtr hFile, out COMMTIMEOUTS lpCommTimeouts);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetCommTimeouts(IntPtr hFile, [In] ref COMMTIMEOUTS lpCommTimeouts);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool ClearCommError(IntPtr hFile, out uint lpErrors, IntPtr lpStat);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool PurgeComm(IntPtr hFile, uint dwFlags);

        [DllImport("kernel32.dll", SetLastError = true)]
        internal static extern bool SetCommBreak(IntPtr hFile);
    }
}
