// Stand-in for the PDFjet library (namespace PDFjet.NET) that hands all drawing on to PDFsharp.
// Only the members that MyUtils calls are here.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;

namespace PDFjet.NET
{
    public enum CoreFont
    {
        COURIER
    }

    /// <summary>
    /// A font at a settable size. Courier is DejaVu Sans Mono from this machine (with DejaVu Sans
    /// for strings holding Hebrew, which the mono face lacks); a font from a stream is a TrueType
    /// font. Both are embedded by PDFsharp through <see cref="StandInFontResolver"/>.
    /// </summary>
    public class Font
    {
        private const string FontDir = "/usr/share/fonts/truetype/dejavu/";
        private const string CourierFace = "PDFjet-StandIn-Courier";
        private const string CourierHebrewFace = "PDFjet-StandIn-Courier-Hebrew";
        private static readonly object CoreLock = new object();
        private static bool coreRegistered;

        private readonly string face;
        private readonly string hebrewFace;
        private double size = 12;
        private XGraphics measure;

        public Font(PDF pdf, CoreFont coreFont)
        {
            lock (CoreLock)
            {
                if (!coreRegistered)
                {
                    StandInFontResolver.Register(CourierFace, File.ReadAllBytes(FontDir + "DejaVuSansMono.ttf"));
                    StandInFontResolver.Register(CourierHebrewFace, File.ReadAllBytes(FontDir + "DejaVuSans.ttf"));
                    coreRegistered = true;
                }
            }
            face = CourierFace;
            hebrewFace = CourierHebrewFace;
        }

        /// <summary>
        /// Loads a TrueType font from the stream (read to its end, not closed). Throws if the bytes
        /// are not a font PDFsharp can use.
        /// </summary>
        public Font(PDF pdf, Stream stream, bool embed)
        {
            MemoryStream buffer = new MemoryStream();
            stream.CopyTo(buffer);
            byte[] bytes = buffer.ToArray();
            uint tag = bytes.Length < 12 ? 0u
                : (uint)(bytes[0] << 24 | bytes[1] << 16 | bytes[2] << 8 | bytes[3]);
            if (tag != 0x00010000 && tag != 0x74727565) // TrueType outlines, or Apple's 'true'
                throw new InvalidDataException("The stream does not hold a TrueType font.");
            face = "PDFjet-StandIn-" + Guid.NewGuid().ToString("N");
            StandInFontResolver.Register(face, bytes);
            try
            {
                StringWidth("Ag"); // makes PDFsharp parse the font now
            }
            catch (Exception e)
            {
                StandInFontResolver.Unregister(face);
                throw new InvalidDataException("PDFsharp cannot use the font in the stream.", e);
            }
        }

        public void SetSize(float fontSize) { size = fontSize; }

        internal double Size { get { return size; } }

        /// <summary>Width of the string in points at the current size.</summary>
        public float StringWidth(string text)
        {
            if (string.IsNullOrEmpty(text)) return 0;
            if (measure == null)
                measure = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards);
            return (float)measure.MeasureString(text, XFontFor(text)).Width;
        }

        /// <summary>The PDFsharp font for drawing this text at the current size.</summary>
        internal XFont XFontFor(string text)
        {
            string name = face;
            if (hebrewFace != null && text != null)
                foreach (char c in text)
                    if (c >= '\u0590' && c <= '\u05FF') { name = hebrewFace; break; }
            return new XFont(name, size, XFontStyleEx.Regular);
        }
    }

    /// <summary>
    /// Serves the stand-in's font bytes to PDFsharp by face name. One instance is installed once per
    /// process as GlobalFontSettings.FontResolver (or, if the host installed its own first, as the
    /// fallback resolver); faces registered later are found through it.
    /// </summary>
    internal sealed class StandInFontResolver : IFontResolver
    {
        private static readonly StandInFontResolver Instance = new StandInFontResolver();
        private static readonly Dictionary<string, byte[]> Faces = new Dictionary<string, byte[]>();
        private static bool installed;

        internal static void Register(string faceName, byte[] bytes)
        {
            lock (Faces)
            {
                if (!installed)
                {
                    if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = Instance;
                    else if (GlobalFontSettings.FontResolver != Instance) GlobalFontSettings.FallbackFontResolver = Instance;
                    installed = true;
                }
                Faces[faceName] = bytes;
            }
        }

        internal static void Unregister(string faceName)
        {
            lock (Faces) Faces.Remove(faceName);
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            lock (Faces) return Faces.ContainsKey(familyName) ? new FontResolverInfo(familyName) : null;
        }

        public byte[] GetFont(string faceName)
        {
            lock (Faces) return Faces.TryGetValue(faceName, out byte[] bytes) ? bytes : null;
        }
    }
}
