/*
 * Runs two startup checks, then registers every listener callback interface, once, before the
 * class is first used.
 */
#nullable enable
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace uniffi.zenlerio_ffi;
internal static partial class _UniFFILib
{
    /// <summary>
    /// The runtime runs this static constructor once, before any member of the class is first
    /// accessed.
    /// </summary>
    static _UniFFILib()
    {
        // If either check throws, no listener gets registered and any later use of this class
        // raises TypeInitializationException.
        uniffiCheckContractApiVersion();
        uniffiCheckApiChecksums();
        UniffiCallbackInterfaceDownloadListener.Register();
        UniffiCallbackInterfaceEncryptionListener.Register();
        UniffiCallbackInterfaceFeedListener.Register();
        UniffiCallbackInterfaceIdentityChangeListener.Register();
        UniffiCallbackInterfaceLiveLocationListener.Register();
        UniffiCallbackInterfaceOwnStatusListener.Register();
        UniffiCallbackInterfaceRoomListListener.Register();
        UniffiCallbackInterfaceSyncStatusListener.Register();
        UniffiCallbackInterfaceTimelineListener.Register();
        UniffiCallbackInterfaceTypingListener.Register();
        UniffiCallbackInterfaceVerificationListener.Register();
        UniffiCallbackInterfaceVerificationRequestListener.Register();
    }
}
