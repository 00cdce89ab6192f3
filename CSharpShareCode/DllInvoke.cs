/*
 * Loads one native library per instance through the kernel32 loader and turns each named export
 * into a managed delegate of the type the caller supplies.
 */
using System;
using System.Runtime.InteropServices;

namespace CSharpShareCode
{
    /// <summary>
    /// Loads a native library and hands out delegates for its exports.
    /// </summary>
    public class DllInvoke
    {
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary")]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress")]
        private static extern IntPtr GetProcAddress(IntPtr lib, string funcName);

        /// <summary>
        /// Module handle from LoadLibrary, kept for every later export lookup on this instance.
        /// </summary>
        private IntPtr m_libraryHandle;

        public DllInvoke(string dllPath)
        {
            m_libraryHandle = LoadLibrary(dllPath);
        }

        public Delegate Invoke(string functionName, Type delegateType)
        {
            IntPtr functionPointer = GetProcAddress(m_libraryHandle, functionName);
            // delegateType must be a delegate type whose signature matches the export's, because
            // the marshaler builds the native call from it.
            return Marshal.GetDelegateForFunctionPointer(functionPointer, delegateType);
        }
    }
}
