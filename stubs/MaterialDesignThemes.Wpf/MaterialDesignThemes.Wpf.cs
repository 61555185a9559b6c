// BUILD STAND-IN for the MaterialDesignThemes package (assembly MaterialDesignThemes.Wpf), which NuGet does not
// serve here; on Windows 004 uses the real package. Holds only what 004's XAML uses: Card, DrawerHost, PackIcon
// (the PackIconKind values it names), the *Assist attached properties it sets, BundledTheme with the brush keys
// it looks up, and in Themes/MaterialDesign2.Defaults.xaml the style keys it looks up; App.xaml merges them in
// that order, as the package's documentation asks. Everything looks plain: Themes/Generic.xaml gives Card and
// DrawerHost simple templates; a PackIcon is a rounded outline.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]

namespace MaterialDesignThemes.Wpf;

public enum PackIconKind
{
    BackspaceOutline,
    CheckCircle,
    Close,
    ContentSave,
    Download,
    FileWord,
    FileWordOutline,
    InformationOutline,
    PlusThick,
    Remove,
}

public enum Elevation
{
    Dp4,
    Dp8,
}

public enum ShadowDepth
{
    Depth1,
}

public enum BaseTheme
{
    Light,
}

// The real PrimaryColor and SecondaryColor live in MaterialDesignColors.
public enum PrimaryColor
{
    DeepPurple,
}

public enum SecondaryColor
{
    Lime,
}

/// <summary>
/// The theme dictionary: the real one builds its brushes from BaseTheme, PrimaryColor and SecondaryColor; this one
/// holds those of Light, DeepPurple and Lime that 004's XAML looks up, whatever the properties say.
/// </summary>
public class BundledTheme : ResourceDictionary
{
    public BundledTheme()
    {
        foreach (var (key, color) in new[] {
            ("MaterialDesign.Brush.Background", "White"),
            ("MaterialDesign.Brush.Primary", "#673AB7"),
            ("MaterialDesign.Brush.PrimaryHue.Light", "#D1C4E9"),
            ("MaterialDesign.Brush.PrimaryHue.Dark", "#512DA8"),
            ("MaterialDesign.Brush.Secondary.Foreground", "Black"),
            ("MaterialDesign.Brush.CurvedScrollbar.Thumb.Foreground", "#9E9E9E"),
            ("MaterialDesignTextAreaBorder", "#9E9E9E") })
            Add(key, new SolidColorBrush((Color)ColorConverter.ConvertFromString(color)));
    }

    public BaseTheme? BaseTheme { get; set; }
    public PrimaryColor? PrimaryColor { get; set; }
    public SecondaryColor? SecondaryColor { get; set; }
}

public class PackIcon : Control
{
    public static readonly DependencyProperty KindProperty = DependencyProperty.Register(nameof(Kind),
        typeof(PackIconKind), typeof(PackIcon), new FrameworkPropertyMetadata(default(PackIconKind), FrameworkPropertyMetadataOptions.AffectsRender));

    public PackIconKind Kind
    {
        get => (PackIconKind)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }

    protected override void OnRender(DrawingContext dc)
    {
        if (ActualWidth > 2 && ActualHeight > 2)
            dc.DrawRoundedRectangle(null, new Pen(Foreground, 1.5), new Rect(1, 1, ActualWidth - 2, ActualHeight - 2), 2, 2);
    }
}

public class Card : ContentControl
{
    static Card() => DefaultStyleKeyProperty.OverrideMetadata(typeof(Card), new FrameworkPropertyMetadata(typeof(Card)));

    public double UniformCornerRadius { get; set; }
}

/// <summary>Content with a left and a right panel shown over it while IsLeftDrawerOpen / IsRightDrawerOpen.</summary>
public class DrawerHost : ContentControl
{
    static DrawerHost() => DefaultStyleKeyProperty.OverrideMetadata(typeof(DrawerHost), new FrameworkPropertyMetadata(typeof(DrawerHost)));

    public static readonly DependencyProperty IsLeftDrawerOpenProperty = Register<bool>(nameof(IsLeftDrawerOpen), true);
    public static readonly DependencyProperty IsRightDrawerOpenProperty = Register<bool>(nameof(IsRightDrawerOpen), true);
    public static readonly DependencyProperty LeftDrawerContentProperty = Register<object>(nameof(LeftDrawerContent));
    public static readonly DependencyProperty RightDrawerContentProperty = Register<object>(nameof(RightDrawerContent));
    public static readonly DependencyProperty RightDrawerCornerRadiusProperty = Register<CornerRadius>(nameof(RightDrawerCornerRadius));

    public bool IsLeftDrawerOpen { get => (bool)GetValue(IsLeftDrawerOpenProperty); set => SetValue(IsLeftDrawerOpenProperty, value); }
    public bool IsRightDrawerOpen { get => (bool)GetValue(IsRightDrawerOpenProperty); set => SetValue(IsRightDrawerOpenProperty, value); }
    public object? LeftDrawerContent { get => GetValue(LeftDrawerContentProperty); set => SetValue(LeftDrawerContentProperty, value); }
    public object? RightDrawerContent { get => GetValue(RightDrawerContentProperty); set => SetValue(RightDrawerContentProperty, value); }
    public CornerRadius RightDrawerCornerRadius { get => (CornerRadius)GetValue(RightDrawerCornerRadiusProperty); set => SetValue(RightDrawerCornerRadiusProperty, value); }

    private static DependencyProperty Register<T>(string name, bool twoWay = false) => DependencyProperty.Register(name, typeof(T), typeof(DrawerHost),
        new FrameworkPropertyMetadata(default(T), twoWay ? FrameworkPropertyMetadataOptions.BindsTwoWayByDefault : FrameworkPropertyMetadataOptions.None));
}

public static class ButtonAssist
{
    public static readonly DependencyProperty CornerRadiusProperty = Attached<CornerRadius>("CornerRadius", typeof(ButtonAssist));
    public static CornerRadius GetCornerRadius(DependencyObject element) => (CornerRadius)element.GetValue(CornerRadiusProperty);
    public static void SetCornerRadius(DependencyObject element, CornerRadius value) => element.SetValue(CornerRadiusProperty, value);

    internal static DependencyProperty Attached<T>(string name, Type owner) =>
        DependencyProperty.RegisterAttached(name, typeof(T), owner, new FrameworkPropertyMetadata(default(T)));
}

public static class ComboBoxAssist
{
    public static readonly DependencyProperty ClassicModeProperty = ButtonAssist.Attached<bool>("ClassicMode", typeof(ComboBoxAssist));
    public static bool GetClassicMode(DependencyObject element) => (bool)element.GetValue(ClassicModeProperty);
    public static void SetClassicMode(DependencyObject element, bool value) => element.SetValue(ClassicModeProperty, value);
}

public static class ElevationAssist
{
    public static readonly DependencyProperty ElevationProperty = ButtonAssist.Attached<Elevation>("Elevation", typeof(ElevationAssist));
    public static Elevation GetElevation(DependencyObject element) => (Elevation)element.GetValue(ElevationProperty);
    public static void SetElevation(DependencyObject element, Elevation value) => element.SetValue(ElevationProperty, value);
}

public static class HintAssist
{
    public static readonly DependencyProperty HintProperty = ButtonAssist.Attached<object>("Hint", typeof(HintAssist));
    public static object? GetHint(DependencyObject element) => element.GetValue(HintProperty);
    public static void SetHint(DependencyObject element, object? value) => element.SetValue(HintProperty, value);
}

public static class ShadowAssist
{
    public static readonly DependencyProperty ShadowDepthProperty = ButtonAssist.Attached<ShadowDepth>("ShadowDepth", typeof(ShadowAssist));
    public static ShadowDepth GetShadowDepth(DependencyObject element) => (ShadowDepth)element.GetValue(ShadowDepthProperty);
    public static void SetShadowDepth(DependencyObject element, ShadowDepth value) => element.SetValue(ShadowDepthProperty, value);
}
