using System;
using System.Windows;

namespace JaltaNix.UI.WPF.Utilities
{
    /// <summary>
    /// Plain settings holder with no checks of its own, so callers must keep Path and Uri
    /// consistent and set ParentWindow whenever IsPrimaryTab is true.
    /// </summary>
    public class TabProperties
    {
        /// <summary>
        /// Height of the new tab
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// Width of the new tab
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// Path to the xaml file that will be opened
        /// </summary>
        public string? Path { get; set; }
        /// <summary>
        /// Uri of the xaml file that will be opened
        /// </summary>
        public Uri? Uri { get; set; }
        /// <summary>
        /// If true, the tab will be a primary tab
        /// </summary>
        public bool IsPrimaryTab { get; set; }
        /// <summary>
        /// If true, the tab will be a home page
        /// </summary>
        public bool IsHomePage { get; set; } = false;
        /// <summary>
        /// Parent window, this is used to set the owner of the tab if the tab is a primary tab
        /// </summary>
        public Window? ParentWindow { get; set; }
    }
}
