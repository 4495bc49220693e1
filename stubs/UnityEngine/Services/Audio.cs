// Stand-in for Unity's AudioClip (MP3 decoded with NLayer), AudioSource (a play head, no sound device), FFTWindow and AudioType.
using System;
using System.Collections.Generic;
using System.IO;
using NLayer;

namespace UnityEngine
{
    public enum FFTWindow { Blackman = 4 }

    public enum AudioType { OGGVORBIS = 14 }

    public sealed class AudioClip : Object
    {
        float[] data = new float[0]; // interleaved samples
        int channelCount = 1, rate = 44100;

        public int frequency => rate;
        public int samples => data.Length / channelCount;
        public float length => (float)samples / rate;

        // Decodes MP3 bytes; bytes that do not decode give an empty clip (length 0).
        internal static AudioClip FromMp3(byte[] bytes, string name)
        {
            var clip = new AudioClip();
            clip.name = name;
            try
            {
                using (var mp3 = new MpegFile(new MemoryStream(bytes)))
                {
                    var all = new List<float>();
                    var buf = new float[16384];
                    int n;
                    while ((n = mp3.ReadSamples(buf, 0, buf.Length)) > 0)
                        all.AddRange(new ArraySegment<float>(buf, 0, n));
                    clip.channelCount = mp3.Channels;
                    clip.rate = mp3.SampleRate;
                    clip.data = all.ToArray();
                }
            }
            catch (Exception e)
            {
                Debug.LogError("AudioClip " + name + ": not MP3 data (" + e.Message + ")");
            }
            return clip;
        }

        // One channel's sample at a frame; 0 outside the clip.
        internal float Sample(int frame, int channel)
        {
            if (channel >= channelCount) channel = 0;
            return frame < 0 || frame >= samples ? 0f : data[frame * channelCount + channel];
        }
    }

    public class AudioSource : Behaviour
    {
        AudioClip audioClip;
        float head;
        bool playing;

        public float pitch = 1f;
        public float volume = 1f;
        public bool loop;
        public bool playOnAwake = true;

        // A new clip stops the old one and starts at 0.
        public AudioClip clip
        {
            get => audioClip;
            set { audioClip = value; playing = false; head = 0f; }
        }

        public bool isPlaying => playing;

        // Seconds into the clip, kept inside it.
        public float time
        {
            get => head;
            set => head = audioClip == null ? 0f : Mathf.Clamp(value, 0f, audioClip.length);
        }

        // Plays from the current time (so it resumes after Pause).
        public void Play()
        {
            if (audioClip != null) playing = true;
        }

        public void Pause() { playing = false; }

        public void Stop() { playing = false; head = 0f; }

        void OnEnable()
        {
            if (playOnAwake) Play();
        }

        // The play head moves by Time.deltaTime × pitch; at the end it wraps when looping, else stops at 0.
        void Update()
        {
            if (!playing || audioClip == null) return;
            head += Time.deltaTime * pitch;
            float len = audioClip.length;
            if (head >= len || len <= 0f)
            {
                if (loop && len > 0f) head %= len;
                else { playing = false; head = 0f; }
            }
            if (head < 0f) head = 0f;
        }

        int HeadFrame => (int)(head * audioClip.frequency);

        // The samples.Length samples of the channel that ended at the play head; zeros when not playing.
        public void GetOutputData(float[] samples, int channel)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!playing || audioClip == null) return;
            int start = HeadFrame - samples.Length;
            for (int i = 0; i < samples.Length; i++) samples[i] = audioClip.Sample(start + i, channel);
        }

        // Magnitude spectrum (0..Nyquist in samples.Length bins) of the 2×samples.Length samples before the play head,
        // windowed; a sine of amplitude A on a bin gives about A/2 there. Zeros when not playing.
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            Array.Clear(samples, 0, samples.Length);
            if (!playing || audioClip == null) return;
            int n = samples.Length * 2;
            var re = new double[n];
            var im = new double[n];
            double wsum = 0;
            int start = HeadFrame - n;
            for (int i = 0; i < n; i++)
            {
                double w = Window(window, i, n);
                wsum += w;
                re[i] = w * audioClip.Sample(start + i, channel);
            }
            Fft(re, im);
            for (int k = 0; k < samples.Length; k++)
                samples[k] = (float)(Math.Sqrt(re[k] * re[k] + im[k] * im[k]) / wsum);
        }

        // FFTWindow has only the window src asks for: Blackman.
        static double Window(FFTWindow window, int i, int n)
        {
            double x = 2 * Math.PI * i / (n - 1);
            return 0.42 - 0.5 * Math.Cos(x) + 0.08 * Math.Cos(2 * x);
        }

        // In-place radix-2 FFT; n is a power of two.
        static void Fft(double[] re, double[] im)
        {
            int n = re.Length;
            for (int i = 1, j = 0; i < n; i++)
            {
                int bit = n >> 1;
                for (; (j & bit) != 0; bit >>= 1) j ^= bit;
                j |= bit;
                if (i < j)
                {
                    double t = re[i]; re[i] = re[j]; re[j] = t;
                    t = im[i]; im[i] = im[j]; im[j] = t;
                }
            }
            for (int len = 2; len <= n; len <<= 1)
            {
                double ang = -2 * Math.PI / len;
                for (int i = 0; i < n; i += len)
                    for (int k = 0; k < len / 2; k++)
                    {
                        double wr = Math.Cos(ang * k), wi = Math.Sin(ang * k);
                        int a = i + k, b = i + k + len / 2;
                        double xr = re[b] * wr - im[b] * wi, xi = re[b] * wi + im[b] * wr;
                        re[b] = re[a] - xr; im[b] = im[a] - xi;
                        re[a] += xr; im[a] += xi;
                    }
            }
        }
    }
}
