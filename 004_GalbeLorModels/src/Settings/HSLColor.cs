/*
 * Turns a System.Drawing.Color into hue, saturation and luminosity fractions of 0-1 and back, so a
 * shade is made by setting Luminosity on its 0-240 scale while hue and saturation stay.
 */
using System;

namespace GalbeLor.Models.Settings
{
    /// <summary>
    /// A colour as hue, saturation and luminosity on a 0-240 scale, for making lighter and darker
    /// shades of a System.Drawing.Color.
    /// </summary>
    public struct HSLColor
    {
        private const double Scale = 240.0;

        private double hue;
        private double saturation;
        private double luminosity;

        public double Luminosity
        {
            // A stored 0.5 reads as 120; setting 240 stores 1.0.
            get { return luminosity * Scale; }
            set { luminosity = value / Scale; }
        }

        public static explicit operator HSLColor(System.Drawing.Color color)
        {
            HSLColor hsl = new HSLColor();
            hsl.hue = color.GetHue() / 360.0;
            hsl.saturation = color.GetSaturation();
            hsl.luminosity = color.GetBrightness();
            return hsl;
        }

        public static explicit operator System.Drawing.Color(HSLColor hsl)
        {
            double r = hsl.luminosity, g = hsl.luminosity, b = hsl.luminosity;
            // With zero saturation the colour is a grey, all three channels equal to the
            // luminosity.
            if (hsl.saturation > 0)
            {
                // For luminosity 0.25 and saturation 0.5, q is 0.375 and p is 0.125.
                double q = hsl.luminosity < 0.5 ? hsl.luminosity * (1 + hsl.saturation) : hsl.luminosity + hsl.saturation - hsl.luminosity * hsl.saturation;
                double p = 2 * hsl.luminosity - q;
                r = HueToRgb(p, q, hsl.hue + 1.0 / 3);
                g = HueToRgb(p, q, hsl.hue);
                b = HueToRgb(p, q, hsl.hue - 1.0 / 3);
            }
            return System.Drawing.Color.FromArgb((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255));
        }

        private static double HueToRgb(double p, double q, double t)
        {
            // Hue plus or minus a third can leave 0-1, so it is wrapped back by one turn.
            if (t < 0) t += 1;
            if (t > 1) t -= 1;
            if (t < 1.0 / 6) return p + (q - p) * 6 * t;
            if (t < 1.0 / 2) return q;
            if (t < 2.0 / 3) return p + (q - p) * (2.0 / 3 - t) * 6;
            return p;
        }
    }
}
