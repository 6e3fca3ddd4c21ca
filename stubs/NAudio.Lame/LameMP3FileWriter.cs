// Stand-in for the NAudio.Lame package, which is not served here: LameMP3FileWriter encodes the
// IEEE float samples written to it into an MP3 file through Debian's LAME library
// (package libmp3lame0, libmp3lame.so.0), called by P/Invoke.
using System;
using System.IO;
using System.Runtime.InteropServices;
using NAudio.Wave;

namespace NAudio.Lame
{
    public class LameMP3FileWriter : Stream
    {
        const string Lib = "libmp3lame.so.0";
        [DllImport(Lib)] static extern IntPtr lame_init();
        [DllImport(Lib)] static extern int lame_set_in_samplerate(IntPtr gfp, int rate);
        [DllImport(Lib)] static extern int lame_set_num_channels(IntPtr gfp, int channels);
        [DllImport(Lib)] static extern int lame_set_brate(IntPtr gfp, int kbps);
        [DllImport(Lib)] static extern int lame_init_params(IntPtr gfp);
        [DllImport(Lib)] static extern int lame_encode_buffer_interleaved_ieee_float(IntPtr gfp, float[] pcm, int samplesPerChannel, byte[] mp3, int mp3Size);
        [DllImport(Lib)] static extern int lame_encode_buffer_ieee_float(IntPtr gfp, float[] left, float[] right, int samples, byte[] mp3, int mp3Size);
        [DllImport(Lib)] static extern int lame_encode_flush(IntPtr gfp, byte[] mp3, int mp3Size);
        [DllImport(Lib)] static extern int lame_close(IntPtr gfp);

        readonly FileStream output;
        readonly int channels;
        IntPtr lame;
        long written;

        public LameMP3FileWriter(string outFileName, WaveFormat format, int bitRate)
        {
            // Only 32-bit IEEE float input is taken here, and any other format throws
            // ArgumentException, unlike NAudio.Lame, which also encodes 16-bit PCM input.
            if (format.Encoding != WaveFormatEncoding.IeeeFloat || format.BitsPerSample != 32)
                throw new ArgumentException("Only 32 bit IEEE float input is supported", nameof(format));
            channels = format.Channels;
            lame = lame_init();
            lame_set_in_samplerate(lame, format.SampleRate);
            lame_set_num_channels(lame, channels);
            lame_set_brate(lame, bitRate);
            if (lame_init_params(lame) < 0)
            {
                lame_close(lame);
                throw new ArgumentException("LAME refused the format", nameof(format));
            }
            output = new FileStream(outFileName, FileMode.Create, FileAccess.Write);
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            int frames = count / 4 / channels;
            if (frames == 0) return;
            var pcm = new float[frames * channels];
            Buffer.BlockCopy(buffer, offset, pcm, 0, frames * channels * 4);
            var mp3 = new byte[frames * 5 / 4 + 7200];
            // the interleaved call always reads two channels, so mono goes through the one-channel call
            int n = channels == 1
                ? lame_encode_buffer_ieee_float(lame, pcm, pcm, frames, mp3, mp3.Length)
                : lame_encode_buffer_interleaved_ieee_float(lame, pcm, frames, mp3, mp3.Length);
            if (n < 0) throw new IOException("LAME encoding failed: " + n);
            output.Write(mp3, 0, n);
            written += count;
        }

        protected override void Dispose(bool disposing)
        {
            if (lame != IntPtr.Zero)
            {
                var mp3 = new byte[7200];
                int n = lame_encode_flush(lame, mp3, mp3.Length);
                if (n > 0) output.Write(mp3, 0, n);
                lame_close(lame);
                lame = IntPtr.Zero;
                output.Dispose();
            }
            base.Dispose(disposing);
        }

        public override bool CanRead => false;
        public override bool CanSeek => false;
        public override bool CanWrite => true;
        public override long Length => written;
        public override long Position { get => written; set => throw new NotSupportedException(); }
        public override void Flush() => output.Flush();
        public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
    }
}
