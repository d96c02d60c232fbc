using System;
using System.Runtime.InteropServices;

// The JNI types that the Java_* functions of Module1 take, as jni.h lays them out.
// A JNIEnv is a pointer to the JVM's function table; the rest are opaque references.
internal unsafe struct JNIEnv_
{
    /// <summary>
    /// Each entry is a native function pointer; the index selects the JNI function.
    /// </summary>
    public IntPtr* functions;
}

internal struct _jobject
{
}

internal struct _jstring
{
}

internal struct _jclass
{
}
