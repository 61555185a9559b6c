/*
 * A Button that carries a text label and a large image as dependency properties, for styles or
 * templates to show. SetIcon can replace its content with a centred 20×20 Material icon whose
 * colour comes from a named resource.
 */
using MahApps.Metro.IconPacks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media; // ImageSource

namespace JaltaNix.UI.WPF.CustomControls;

public class NavButton : Button
{
    public static readonly DependencyProperty LabelProperty =
        DependencyProperty.Register(nameof(Label), typeof(string), typeof(NavButton),
            new PropertyMetadata(string.Empty));
    public static readonly DependencyProperty LargeImageSourceProperty =
        DependencyProperty.Register(nameof(LargeImageSource), typeof(ImageSource),
            typeof(NavButton), new PropertyMetadata(null));

    public void SetIcon(PackIconMaterialKind kind, string brushKey)
    {
        var icon = new PackIconMaterial
        {
            Kind = kind,
            Width = 20,
            Height = 20,
            HorizontalAlignment = HorizontalAlignment.Center
        };
        // SetResourceReference keeps the icon linked to the resource key rather than to a fixed
        // brush, so replacing that resource later, for example on a theme change, recolours the
        // icon without calling SetIcon again.
        icon.SetResourceReference(Control.ForegroundProperty, brushKey);
        Content = icon;
    }

    public string Label
    {
        get => (string)GetValue(LabelProperty);
        set => SetValue(LabelProperty, value);
    }

    public ImageSource LargeImageSource
    {
        get => (ImageSource)GetValue(LargeImageSourceProperty);
        set => SetValue(LargeImageSourceProperty, value);
    }
}
