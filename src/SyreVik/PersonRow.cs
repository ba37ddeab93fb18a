using System.ComponentModel;
using Microsoft.UI.Xaml.Media;
using uniffi.zenlerio_ffi;

namespace SyreVik;

/// <summary>Jeden člověk v sidebaru — jméno, avatar a popisek stavu.</summary>
public sealed class PersonRow : INotifyPropertyChanged
{
    internal PersonRow(LivePerson person)
    {
        Person = person;
    }
    public event PropertyChangedEventHandler? PropertyChanged;

    internal LivePerson Person { get; private set; }
    public string Name => Person.Name ?? Person.UserId;
    public ImageSource? Avatar { get; private set; }
    /// <summary>Jak dlouho je to tady staré.</summary>
    public string Ago { get; private set; } = "";
    /// <summary>
    /// Replaces the record and recomputes the age label so the row reflects the new timestamp.
    /// </summary>
    internal void Update(LivePerson person)
    {
        Person = person;
        Refresh();
    }
    /// <summary>Popisek stáří polohy podle jejího časového razítka.</summary>
    internal void Refresh()
    {
        // A person with no timestamp gets a waiting label instead of an age.
        if (Person.UpdatedMs is not { } updated)
        {
            Ago = Loc.T("Čeká na polohu", "Waiting for a position");
        }
        else
        {
            // Whole minutes, truncated: 150 000 ms ago gives 2, shown as "2 min ago"; 7 200 000 ms
            // gives 120, shown as "2 h ago".
            var minutes = (int)((DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - (long)updated) / 60_000);
            Ago = minutes < 1 ? Loc.T("Právě teď", "Just now")
                : minutes < 60 ? Loc.T($"Před {minutes} min", $"{minutes} min ago")
                : Loc.T($"Před {minutes / 60} h", $"{minutes / 60} h ago");
        }
        // Raised on every call, so a periodic Refresh keeps the label current even when the person
        // is unchanged.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Ago)));
    }
    /// <summary>Avatar se načítá na pozadí, INotifyPropertyChanged nechá zobrazit až hotový obrázek.</summary>
    internal void SetAvatar(ImageSource? image)
    {
        Avatar = image;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Avatar)));
    }
}
