/*
 * Tests of ListViewResource: how a RowStyleType maps to a five-colour ColorSchema, either from its
 * StyleConfigAttribute or from system colours, and how SwitchListViewItemStyle applies a schema to
 * a ListViewItem.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FSLib.Windows.Controls;
using FSLib.Windows.Drawing;
using Xunit;

public class ListViewResourceTests
{
    [Fact]
    public void AttributedMemberStyleHasAttributeColoursInAllFiveSlots()
    {
        // Reading the attribute first ties the expectations to what is declared on
        // RowStyleType.Error.
        var config = typeof(RowStyleType).GetField("Error").GetCustomAttribute<StyleConfigAttribute>();
        Assert.Equal(Color.DarkRed, config.ForColor);
        Assert.Equal(Color.MistyRose, config.BackColor);

        var style = ListViewResource.Style(RowStyleType.Error);

        // The fore colour fills the fore, border and line slots, the back colour fills the back
        // and caption slots, and no font is set.
        Assert.Equal(new[] { config.ForColor, config.BackColor, config.ForColor, config.BackColor, config.ForColor },
            new[] { style.ForColor, style.BackColor, style.BorderColor, style.CaptionColor, style.LineColor });
        Assert.Null(style.Font);
    }

    [Fact]
    public void NormalStyleHasSystemColours()
    {
        var style = ListViewResource.Style(RowStyleType.Normal);

        Assert.Equal(new[] { SystemColors.WindowText, SystemColors.Window, SystemColors.WindowFrame, SystemColors.ActiveCaptionText, SystemColors.WindowFrame },
            new[] { style.ForColor, style.BackColor, style.BorderColor, style.CaptionColor, style.LineColor });
    }

    [Fact]
    public void SwitchListViewItemStyleSetsColoursSwapsWhenInvertedAndKeepsFontWithoutSchemaFont()
    {
        using var font = new Font(FontFamily.GenericSansSerif, 11f);
        var item = new ListViewItem("row") { Font = font };
        var style = ListViewResource.Style(RowStyleType.Warning);

        // A schema without a font leaves the item's own font instance in place.
        ListViewResource.SwitchListViewItemStyle(item, RowStyleType.Warning);
        Assert.Equal(style.ForColor, item.ForeColor);
        Assert.Equal(style.BackColor, item.BackColor);
        Assert.Same(font, item.Font);

        // With true, the schema's fore and back colours are swapped on the item.
        ListViewResource.SwitchListViewItemStyle(item, RowStyleType.Warning, true);
        Assert.Equal(style.BackColor, item.ForeColor);
        Assert.Equal(style.ForColor, item.BackColor);
        Assert.Same(font, item.Font);

        using var bold = new Font(FontFamily.GenericSansSerif, 9f, FontStyle.Bold);
        // A schema with its own font replaces the item font with that same instance.
        ListViewResource.SwitchListViewItemStyle(item, new ColorSchema(Color.Blue, Color.White, Color.Blue, Color.White, Color.Blue) { Font = bold });
        Assert.Equal(Color.Blue, item.ForeColor);
        Assert.Equal(Color.White, item.BackColor);
        Assert.Same(bold, item.Font);
    }
}
