/*
 * Tints colors by soft-light blending each RGB channel with one fixed blend color; every path
 * feeds channel pairs through the byte SoftLight formula.
 */
using System.Windows.Media;

namespace DevComponents.WpfEditors
{
	internal class ColorBlendFactory : ColorFactory
	{
		Color m_BlendColor;

		public ColorBlendFactory(Color blendColor)
		{
			m_BlendColor = blendColor;
		}

		public override Color GetColor(int rgb)
		{
			// -1 means no color and returns default(Color), which is fully transparent.
			if (rgb == -1)
				return new Color();

            // Channels are unpacked from 0xRRGGBB, and alpha is always forced to 255.
            return Color.FromArgb(255, ColorBlendFactory.SoftLight((rgb & 0xff0000) >> 16, m_BlendColor.R),
                              ColorBlendFactory.SoftLight((rgb & 0x00ff00) >> 8, m_BlendColor.G),
                              ColorBlendFactory.SoftLight((rgb & 0x0000ff), m_BlendColor.B));
		}

		public override Color GetColor(Color c)
		{
			// Fully transparent colors pass through untinted.
			if (c.A == 0)
				return c;

			return Color.FromArgb(c.A, ColorBlendFactory.SoftLight(c.R, m_BlendColor.R),
			                  ColorBlendFactory.SoftLight(c.G, m_BlendColor.G),
                              ColorBlendFactory.SoftLight(c.B, m_BlendColor.B));
		}

        internal static byte SoftLight(int a, int b)
        {
            int c = 0;

            c = a * b / 0xff;
            // Interpolates from the multiply term c toward the screen term by a/255; for a=128 and
            // b=128 this gives c=64, screen 192, and a result of 64+128*128/255=128.
            return (byte)(c + a * (0xff - ((0xff - a) * (0xff - b) / 0xff) - c) / 0xff);
        }

        internal static Color SoftLight(Color c, Color light)
        {
            return Color.FromArgb(c.A,
                ColorBlendFactory.SoftLight(c.R, light.R),
                ColorBlendFactory.SoftLight(c.G, light.G),
                ColorBlendFactory.SoftLight(c.B, light.B));
        }
	}
}
