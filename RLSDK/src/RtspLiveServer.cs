/*
 * Declares P/Invoke bindings to the native RtspLiveServer.dll, all using the cdecl convention and
 * ANSI C strings. The class holds only constants and declarations, so every method forwards
 * straight to the native library. Callers register callbacks, initialise the server, add or remove
 * named media streams, and start or stop it.
 */
using System;
using System.Runtime.InteropServices;

namespace RLSDK
{
    /// <summary>
    /// The FULL-DLL of RTSP Live Server
    /// </summary>
    public class RtspLiveServer
    {

        //比特流10MS所有帧的总大小一般小于100K，因此设置下限到100K
        public const int OUTPACKET_MINSIZE = 1024 * 100;
        public const int RLS_IP_LEN = 16;
        /// <summary>
        /// The imports that return a value are typed as int, not as this enum, so callers cast to
        /// compare.
        /// </summary>
        public enum RLS_RET
        {
            RLS_OK = 0,
            RLS_FAIL = -1,
        };

        /// <summary>
        /// Passed by value to the callback with default sequential layout, so field order and sizes
        /// must match the native struct.
        /// </summary>
        public struct RLS_CLIENT_INFO
        {
            /// <summary>
            /// Longer text is truncated to 15 chars to leave room for the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = RLS_IP_LEN)]
            public string ip;
            public UInt16 port;  
            public UInt16 status; 
        }
        /// <summary>
        /// The caller must keep a reference to the delegate while native code may call it, or the
        /// garbage collector can reclaim it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ClientOnOffCallBack(RLS_CLIENT_INFO info);
        [DllImport("RtspLiveServer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RLS_SetClientOnOffCallBack(ClientOnOffCallBack cb);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void ClientTickCallBack([MarshalAs(UnmanagedType.LPStr)]string streamName, uint count);
        [DllImport("RtspLiveServer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RLS_SetClientTickCallBack(ClientTickCallBack cb);


        /// <summary>
        /// The default packetSize is 1,024,000 bytes, well above the OUTPACKET_MINSIZE of 102,400;
        /// null credentials marshal as null pointers.
        /// </summary>
        [DllImport("RtspLiveServer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RLS_Init(
            UInt16 port = 554, 
            UInt32 packetSize = 1024 * 1000, 
            [MarshalAs(UnmanagedType.LPStr)]
            string username = null,
            [MarshalAs(UnmanagedType.LPStr)]
            string password = null);

        /// <summary>
        /// autoDeleted is marshaled as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport("RtspLiveServer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RLS_AddMedia(
            [MarshalAs(UnmanagedType.LPStr)]
            string inputStreamURL, 
            [MarshalAs(UnmanagedType.LPStr)]
            string streamName,
            [MarshalAs(UnmanagedType.Bool)]
            bool autoDeleted = false);


        [DllImport("RtspLiveServer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RLS_AddMedia2(
            [MarshalAs(UnmanagedType.LPStr)]
            string inputStreamURL,
            [MarshalAs(UnmanagedType.LPStr)]
            string streamName,
            UInt32 videoBitrate,
            UInt32 audioBitrate,
            [MarshalAs(UnmanagedType.Bool)]
            bool autoDeleted = false);

        [DllImport("RtspLiveServer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern void RLS_RemoveMedia(
            [MarshalAs(UnmanagedType.LPStr)]
            string streamName);

        [DllImport("RtspLiveServer.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public static extern int RLS_LookUp(
            [MarshalAs(UnmanagedType.LPStr)]
            string streamName);

        [DllImport("RtspLiveServer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RLS_Start();

        [DllImport("RtspLiveServer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int RLS_Status();


        /// <summary>
        /// Returns nothing, so failure cannot be detected from this call.
        /// </summary>
        [DllImport("RtspLiveServer.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void RLS_Stop();
    }


}
