/*
 * Turns a small tag markup into WPF inlines each time Markup changes. Build tokenises the string
 * and walks down and up a tree of open spans through each span's Parent. It adds decoded text runs
 * to the innermost span and pushes a new span for each opening tag that CreateSpan knows. A
 * closing tag pops only when it names the innermost open span. The colours and font sizes come
 * from static properties shared by all controls and are read at build time, so changing them later
 * does not restyle existing text.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace CommonUI.Controls
{
    /// <summary>
    /// A text block showing a small HTML-like markup: &lt;b&gt;, &lt;i&gt;, &lt;u&gt;, &lt;br&gt;,
    /// &lt;em&gt; (emphasis colour), &lt;hl&gt; (highlight colour), &lt;small&gt;, &lt;big&gt;,
    /// &lt;huge&gt; and &lt;a href="..."&gt;, whose click runs <see cref="HyperlinkClickCmd"/>
    /// with the address. Unknown tags are dropped, their text kept.
    /// </summary>
    public class RichTextCtrl : TextBlock
    {
        /// <summary>The command a link click runs, with the link address as parameter.</summary>
        public static readonly RoutedCommand HyperlinkClickCmd = new RoutedCommand("HyperlinkClick", typeof(RichTextCtrl));

        /// <summary>The markup shown.</summary>
        public static readonly DependencyProperty MarkupProperty = DependencyProperty.Register("Markup", typeof(string), typeof(RichTextCtrl),
            new FrameworkPropertyMetadata(null, OnMarkupChanged));

        /// <summary>
        /// Matches three alternatives: a tag with an optional slash, a letter name and raw
        /// attributes; a run of text; or a lone "&lt;" that starts no tag. The last keeps stray
        /// brackets as text: "a&lt;3" gives the tokens "a", "&lt;" and "3".
        /// </summary>
        private static readonly Regex s_Tokens = new Regex("<(/?)([a-zA-Z]+)([^>]*)>|[^<]+|<", RegexOptions.Compiled);
        /// <summary>
        /// Takes the href value with or without quotes, stopping at a quote, whitespace or &gt;, so
        /// href='x y' yields only x.
        /// </summary>
        private static readonly Regex s_Href = new Regex("href\\s*=\\s*[\"']?([^\"'\\s>]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        static RichTextCtrl()
        {
            EmphasisColor = "#FF2A00";
            HighlightColor = "#00AA00";
            SmallSize = 10;
            NormalSize = 12;
            BigSize = 14;
            HugeSize = 18;
        }

        /// <summary>Creates an empty control.</summary>
        public RichTextCtrl()
        {
            TextWrapping = TextWrapping.Wrap;
        }

        /// <summary>The colour of &lt;em&gt; text (a colour name or #ARGB).</summary>
        public static string EmphasisColor { get; set; }

        /// <summary>The colour of &lt;hl&gt; text.</summary>
        public static string HighlightColor { get; set; }

        /// <summary>The font size of &lt;small&gt; text.</summary>
        public static int SmallSize { get; set; }

        /// <summary>The font size of plain text.</summary>
        public static int NormalSize { get; set; }

        /// <summary>The font size of &lt;big&gt; text.</summary>
        public static int BigSize { get; set; }

        /// <summary>The font size of &lt;huge&gt; text.</summary>
        public static int HugeSize { get; set; }

        /// <summary>The markup shown.</summary>
        public string Markup
        {
            get { return (string)GetValue(MarkupProperty); }
            set { SetValue(MarkupProperty, value); }
        }

        private static void OnMarkupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RichTextCtrl)d).Build(e.NewValue as string ?? string.Empty);
        }

        private void Build(string markup)
        {
            Inlines.Clear();
            // The base size is reset on every build, so a change to NormalSize shows only at the
            // next change of Markup.
            FontSize = NormalSize;
            Span root = new Span();
            Span current = root;
            foreach (Match token in s_Tokens.Matches(markup))
            {
                // Text tokens, including a lone "<", have no tag-name group; HtmlDecode turns
                // their entities into characters.
                if (!token.Groups[2].Success)
                {
                    current.Inlines.Add(new Run(System.Net.WebUtility.HtmlDecode(token.Value)));
                    continue;
                }
                string tag = token.Groups[2].Value.ToLowerInvariant();
                // This check comes before the slash test, so both <br> and </br> insert a line
                // break.
                if (tag == "br")
                {
                    current.Inlines.Add(new LineBreak());
                    continue;
                }
                if (token.Groups[1].Value == "/")
                {
                    // A closing tag that does not match the innermost open span is ignored: in
                    // "<b><i>x</b>y" the </b> does nothing and y stays bold and italic. Tags never
                    // closed stay open to the end. Closing tags of unknown tags never match,
                    // because those tags were never pushed.
                    if (current != root && current.Tag as string == tag)
                    {
                        current = (Span)current.Parent;
                    }
                    continue;
                }
                Span span = CreateSpan(tag, token.Groups[3].Value);
                // Unknown tags give null and push nothing, so their text lands in the enclosing
                // span.
                if (span != null)
                {
                    span.Tag = tag;
                    current.Inlines.Add(span);
                    current = span;
                }
            }
            Inlines.Add(root);
        }

        private static Span CreateSpan(string tag, string attributes)
        {
            switch (tag)
            {
                case "b": return new Bold();
                case "i": return new Italic();
                case "u": return new Underline();
                case "em": return new Span { Foreground = ToBrush(EmphasisColor) };
                case "hl": return new Span { Foreground = ToBrush(HighlightColor) };
                case "small": return new Span { FontSize = SmallSize };
                case "big": return new Span { FontSize = BigSize };
                case "huge": return new Span { FontSize = HugeSize };
                case "a":
                    Match href = s_Href.Match(attributes);
                    // A click runs the routed command with the raw href text as its parameter.
                    // NavigateUri is set only when that text parses as an absolute URI, and a link
                    // without href gets no parameter.
                    Hyperlink link = new Hyperlink { Command = HyperlinkClickCmd };
                    if (href.Success)
                    {
                        link.CommandParameter = href.Groups[1].Value;
                        Uri uri;
                        if (Uri.TryCreate(href.Groups[1].Value, UriKind.Absolute, out uri))
                        {
                            link.NavigateUri = uri;
                        }
                    }
                    return link;
                default: return null;
            }
        }

        private static Brush ToBrush(string color)
        {
            try
            {
                return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
