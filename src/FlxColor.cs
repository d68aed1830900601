/// <summary>
/// Named colors packed as 32-bit ARGB with alpha in the top byte: 0xffff0000 is opaque red, and
/// SILVER, 0xffc0c0c0, has red, green and blue each at 0xc0. Every entry except TRANSPARENT has
/// alpha 0xff; TRANSPARENT is all zero. The fields are static but not readonly, so any code can
/// reassign them.
/// </summary>
public class FlxColor
{
    public static uint RED = 0xffff0000;
    public static uint YELLOW = 0xffffff00;
    public static uint GREEN = 0xff008000;
    public static uint BLUE = 0xff0000ff;
    public static uint PINK = 0xffffc0cb;
    public static uint PURPLE = 0xff800080;
    public static uint WHITE = 0xffffffff;
    public static uint BLACK = 0xff000000;
    public static uint GRAY = 0xff808080;
    public static uint BROWN = 0xff964b00;
    public static uint IVORY = 0xfffffff0;
    public static uint BEIGE = 0xfff5f5dc;
    public static uint WHEAT = 0xfff5deb3;
    public static uint TAN = 0xffd2b48c;
    public static uint KHAKI = 0xffc3b091;
    public static uint SILVER = 0xffc0c0c0;
    public static uint CHARCOAL = 0xff464646;
    public static uint NAVY_BLUE = 0xff000080;
    public static uint ROYAL_BLUE = 0xff084c9e;
    public static uint MEDIUM_BLUE = 0xff0000cd;
    public static uint AZURE = 0xff007fff;
    public static uint CYAN = 0xff00ffff;
    public static uint AQUAMARINE = 0xff7fffd4;
    public static uint TEAL = 0xff008080;
    public static uint FOREST_GREEN = 0xff228b22;
    public static uint OLIVE = 0xff808000;
    public static uint TRANSPARENT = 0x00000000;
    public static uint CHARTREUSE = 0xff7fff00;
    public static uint LIME = 0xffbfff00;
    public static uint GOLDEN = 0xffffd700;
    public static uint GOLDENROD = 0xffdaa520;
    public static uint CORAL = 0xffff7f50;
    public static uint SALMON = 0xfffa8072;
    public static uint HOT_PINK = 0xfffc0fc0;
    public static uint FUCHSIA = 0xffff77ff;
    public static uint PUCE = 0xffcc8899;
    public static uint MAUVE = 0xffe0b0ff;
    public static uint LAVENDER = 0xffb57edc;
    public static uint PLUM = 0xff843179;
    public static uint INDIGO = 0xff4b0082;
    public static uint MAROON = 0xff800000;
    public static uint CRIMSON = 0xffdc143c;
}
