using Windows.Storage;
using Windows.Storage.Pickers;
using WinRT.Interop;

namespace SyreVik;

/// <summary>Save and open dialogs for the few places a room hands files over:
/// exported keys are not something a client should put away silently.</summary>
internal static class Files
{
    /// <summary>Asks where to keep the file and writes what
    /// <paramref name="bytes"/> returns; nothing is fetched before the user
    /// has picked a place, so cancelling downloads nothing.</summary>
    public static async Task<bool> Save(string suggestedName,
        Func<Task<byte[]>> bytes)
    {
        var extension = Path.GetExtension(suggestedName);
        // GetExtension gives "" for "keys" and "." for "keys.", so both fall back to ".bin".
        if (extension.Length < 2) extension = ".bin";
        var picker = new FileSavePicker
        {
            SuggestedFileName = Path.GetFileNameWithoutExtension(suggestedName),
            SuggestedStartLocation = PickerLocationId.Downloads
        };
        // The picker needs at least one type choice; ".txt" is labelled "TXT".
        picker.FileTypeChoices.Add(
            extension.TrimStart('.').ToUpperInvariant(), [extension]);
        // A desktop picker needs its owner window handle before it is shown.
        InitializeWithWindow.Initialize(picker, App.WindowHandle);

        var file = await picker.PickSaveFileAsync();
        // On cancel, bytes is never called.
        if (file is null) return false;
        await FileIO.WriteBytesAsync(file, await bytes());
        return true;
    }

    /// <summary>Lets the user pick one or more files of the given
    /// types.</summary>
    public static async Task<IReadOnlyList<StorageFile>> Pick(
        params string[] extensions)
    {
        var picker = new FileOpenPicker
        {
            SuggestedStartLocation = PickerLocationId.PicturesLibrary
        };
        // Pass at least one extension with its leading dot, or "*", since the picker rejects an
        // empty filter.
        foreach (var extension in extensions) picker.FileTypeFilter.Add(extension);
        InitializeWithWindow.Initialize(picker, App.WindowHandle);
        // Cancelling yields an empty list.
        return await picker.PickMultipleFilesAsync();
    }
}
