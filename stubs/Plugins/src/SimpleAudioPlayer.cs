// Stands in for Plugin.SimpleAudioPlayer (not served here). Only the members GarmeRia.Device calls.
// This machine has no sound output: a loaded clip is kept in memory, its length is read from a WAV
// header (other formats count as 0 s), and playing it runs a clock that ends the clip on time.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace Plugin.SimpleAudioPlayer
{
    public interface ISimpleAudioPlayer : IDisposable
    {
        event EventHandler PlaybackEnded;
        double Duration { get; }
        double CurrentPosition { get; }
        double Volume { get; set; }
        double Balance { get; set; }
        bool IsPlaying { get; }
        bool Loop { get; set; }
        bool CanSeek { get; }
        bool Load(Stream audioStream);
        void Play();
        void Pause();
        void Stop();
        void Seek(double position);
    }

    public static class CrossSimpleAudioPlayer
    {
        private static readonly Lazy<ISimpleAudioPlayer> _current = new Lazy<ISimpleAudioPlayer>(() => new SimpleAudioPlayerImplementation());

        public static ISimpleAudioPlayer Current => _current.Value;
    }

    internal class SimpleAudioPlayerImplementation : ISimpleAudioPlayer
    {
        private readonly Stopwatch _clock = new Stopwatch();
        private byte[] _data;
        private double _offset;
        private Timer _end;

        public event EventHandler PlaybackEnded;

        public double Duration { get; private set; }
        public double CurrentPosition => Math.Min(Duration, _offset + _clock.Elapsed.TotalSeconds);
        public double Volume { get; set; } = 0.5;
        public double Balance { get; set; }
        public bool IsPlaying => _clock.IsRunning;
        public bool Loop { get; set; }
        public bool CanSeek => _data != null;

        public bool Load(Stream audioStream)
        {
            Stop();
            if (audioStream == null) return false;
            var memory = new MemoryStream();
            audioStream.CopyTo(memory);
            _data = memory.ToArray();
            Duration = WavSeconds(_data);
            Console.WriteLine($"[audio] loaded {_data.Length} bytes ({Duration:0.##} s)");
            return true;
        }

        public void Play()
        {
            if (_data == null || IsPlaying) return;
            Console.WriteLine($"[audio] play from {_offset:0.##} s");
            _clock.Restart();
            // The end comes from the clip length alone, so a clip that is not WAV, with Duration
            // 0, ends at once.
            _end = new Timer(_ => Ended(), null, TimeSpan.FromSeconds(Math.Max(0, Duration - _offset)), Timeout.InfiniteTimeSpan);
        }

        public void Pause()
        {
            _offset = CurrentPosition;
            Halt();
        }

        public void Stop()
        {
            Halt();
            _offset = 0;
        }

        public void Seek(double position)
        {
            var playing = IsPlaying;
            Halt();
            _offset = Math.Max(0, Math.Min(Duration, position));
            if (playing) Play();
        }

        public void Dispose()
        {
            Stop();
            _data = null;
        }

        private void Halt()
        {
            _end?.Dispose();
            _end = null;
            _clock.Reset();
        }

        private void Ended()
        {
            Stop();
            Console.WriteLine("[audio] ended");
            PlaybackEnded?.Invoke(this, EventArgs.Empty);
            // PlaybackEnded is raised on every pass of a looping clip here, where the plugin's
            // looping player repeats without raising it.
            if (Loop) Play();
        }

        // RIFF/WAVE: byte rate at offset 28, the "data" chunk's size gives the length.
        private static double WavSeconds(byte[] data)
        {
            if (data.Length < 44 || data[0] != 'R' || data[8] != 'W') return 0;
            var byteRate = BitConverter.ToInt32(data, 28);
            for (var i = 12; i + 8 <= data.Length; i += 8 + BitConverter.ToInt32(data, i + 4))
            {
                if (data[i] == 'd' && data[i + 1] == 'a' && data[i + 2] == 't' && data[i + 3] == 'a')
                    return byteRate > 0 ? (double)BitConverter.ToInt32(data, i + 4) / byteRate : 0;
            }
            return 0;
        }
    }
}
