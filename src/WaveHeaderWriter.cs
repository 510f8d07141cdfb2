using System;
using System.IO;
using System.Text;

namespace CaltaRix
{
    /// <summary>
    /// Writes the header of a 16-bit PCM WAV file; the data chunk of dataBytes bytes follows it.
    /// </summary>
    public static class WaveHeaderWriter
    {
        public static void WriteHeader(Stream stream, int dataBytes, int channels, int sampleRate)
        {
            Write(stream, dataBytes, channels, sampleRate, null);
        }

        /// <summary>
        /// Keeps the peak (the factor that turns the normalised samples back into sensor units) in a "peak" chunk.
        /// </summary>
        public static void WriteHeader(Stream stream, int dataBytes, int channels, int sampleRate, double peak)
        {
            Write(stream, dataBytes, channels, sampleRate, peak);
        }

        private static void Write(Stream stream, int dataBytes, int channels, int sampleRate, double? peak)
        {
            BinaryWriter writer = new BinaryWriter(stream, Encoding.ASCII);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(36 + (peak.HasValue ? 16 : 0) + dataBytes);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)channels);
            writer.Write(sampleRate);
            writer.Write(sampleRate * channels * 2);
            writer.Write((short)(channels * 2));
            writer.Write((short)16);
            if (peak.HasValue)
            {
                writer.Write(Encoding.ASCII.GetBytes("peak"));
                writer.Write(8);
                writer.Write(peak.Value);
            }
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(dataBytes);
            writer.Flush();
        }
    }
}
