// Test-only stand-in for WPF's System.Windows.MessageBox, which exists only on Windows: it shows
// nothing and keeps what it was asked to show.
using System.Collections.Generic;

namespace System.Windows
{
    public static class MessageBox
    {
        public static List<string> Shown { get; } = new();

        public static void Show(string text) => Shown.Add(text);

        public static void Show(string text, string caption) => Shown.Add(text);
    }
}
