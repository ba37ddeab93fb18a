using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;

namespace SyreVik;

public sealed partial class StatusStrip : UserControl {
    /// <summary>
    /// Registered as a dependency property so XAML can bind it; it defaults to null and accepts any
    /// object type.
    /// </summary>
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register(nameof(Source), typeof(object), typeof(StatusStrip),
            new PropertyMetadata(null));

    public object Source {
        get => GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    /// <summary>
    /// Receives the clicked StripItem; clicks on items of any other type raise nothing.
    /// </summary>
    internal event Action<StripItem>? Picked;

    public StatusStrip() {
        this.InitializeComponent();
    }

    void OnClick(object sender, ItemClickEventArgs e) {
        // With no subscribers, the null-conditional call skips the raise.
        if (e.ClickedItem is StripItem item) Picked?.Invoke(item);
    }
}
