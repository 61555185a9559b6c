// BUILD STAND-IN for the MahApps.Metro.IconPacks package, which NuGet does not serve here; on Windows 004 uses
// the real package. Holds only what 004 uses: PackIconMaterial and the PackIconMaterialKind values its code names
// (004 also casts numbers to the enum). The icon draws plainly: a rounded outline in its Foreground.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/iconpacks", "MahApps.Metro.IconPacks")]

namespace MahApps.Metro.IconPacks;

public enum PackIconMaterialKind
{
    AlertOutline,
    Check,
    Close,
    CogsOutline,
    ContentSave,
    ContentSaveOutline,
    FileDocumentEditOutline,
    FileDownloadOutline,
    FileExport,
    FileWord,
    FormDropdown,
    FormatListBulleted,
}

public class PackIconMaterial : Control
{
    public static readonly DependencyProperty KindProperty = DependencyProperty.Register(nameof(Kind),
        typeof(PackIconMaterialKind), typeof(PackIconMaterial), new FrameworkPropertyMetadata(default(PackIconMaterialKind), FrameworkPropertyMetadataOptions.AffectsRender));

    public PackIconMaterialKind Kind
    {
        get => (PackIconMaterialKind)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }

    protected override void OnRender(DrawingContext dc)
    {
        if (ActualWidth > 2 && ActualHeight > 2)
            dc.DrawRoundedRectangle(null, new Pen(Foreground, 1.5), new Rect(1, 1, ActualWidth - 2, ActualHeight - 2), 2, 2);
    }
}
