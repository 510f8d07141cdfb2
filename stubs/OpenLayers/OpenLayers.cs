// Stand-in for Data Translation DT-Open Layers (OpenLayers.Base): a simulated card, no hardware.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;

namespace OpenLayers.Base
{
    /// <summary>
    /// Simulates an analog-input card: instead of reading hardware as the real DT-Open Layers
    /// driver does, Start checks the settings through Config and launches a background thread that
    /// fills each queued OlBuffer with synthetic data. Each channel gets a sine wave with a DC
    /// offset and an optional second harmonic, taken from per-channel environment variables or
    /// built-in defaults. A tach channel gets pulses at a set rpm. The thread uses a stopwatch to
    /// release buffers at the pace Clock.Frequency implies, and hands each one back through
    /// BufferDoneEvent.
    /// </summary>
    public enum SubsystemType { AnalogInput, AnalogOutput }
    public enum DataFlow { Continuous, SingleValue }
    public enum CouplingType { DC, AC }
    public enum ExcitationCurrentSource { Disabled, Internal, External }

    public delegate void BufferDoneHandler(object sender, BufferDoneEventArgs e);
    public delegate void QueueDoneHandler(object sender, GeneralEventArgs e);
    public delegate void QueueStoppedHandler(object sender, GeneralEventArgs e);
    public delegate void DriverRunTimeErrorEventHandler(object sender, DriverRunTimeErrorEventArgs e);

    public class OlException : Exception
    {
        public OlException(string message) : base(message)
        {
        }
    }

    public class GeneralEventArgs : EventArgs
    {
        public GeneralEventArgs(AnalogInputSubsystem subsystem, DateTime dateTime)
        {
            Subsystem = subsystem;
            DateTime = dateTime;
        }
        public AnalogInputSubsystem Subsystem { get; }
        public DateTime DateTime { get; }
    }

    public class DriverRunTimeErrorEventArgs : GeneralEventArgs
    {
        public DriverRunTimeErrorEventArgs(AnalogInputSubsystem subsystem, DateTime dateTime, string message) : base(subsystem, dateTime)
        {
            Message = message;
        }
        public string Message { get; }
    }

    public class BufferDoneEventArgs : EventArgs
    {
        public BufferDoneEventArgs(OlBuffer buffer)
        {
            OlBuffer = buffer;
        }
        public OlBuffer OlBuffer { get; }
    }

    public class DeviceMgr
    {
        public static DeviceMgr Get() => new DeviceMgr();
        /// <summary>
        /// Always reports one fixed simulated device name, whereas the real DeviceMgr lists the
        /// boards installed on the machine.
        /// </summary>
        public string[] GetDeviceNames() => new[] { "DT9837-SIM" };
        public Device GetDevice(string name)
        {
            if (name != "DT9837-SIM") throw new OlException("No such device: " + name);
            return new Device();
        }
    }

    public class Device : IDisposable
    {
        private AnalogInputSubsystem ai;
        public AnalogInputSubsystem AnalogInputSubsystem(int element)
        {
            if (element != 0) throw new OlException("No analog input element " + element);
            lock (this) return ai ?? (ai = new AnalogInputSubsystem(element));
        }
        public void Dispose() => ai?.Dispose();
    }

    public class Clock
    {
        public double Frequency { get; set; } = 1000;
    }

    public class SupportedChannelInfo
    {
        internal SupportedChannelInfo(int channel)
        {
            PhysicalChannelNumber = channel;
        }
        public int PhysicalChannelNumber { get; }
        public CouplingType Coupling { get; set; }
        public ExcitationCurrentSource ExcitationCurrentSource { get; set; }
        public double SensorGain { get; set; } = 1;
    }

    public class SupportedChannels
    {
        private readonly SupportedChannelInfo[] infos = new SupportedChannelInfo[AnalogInputSubsystem.Channels];
        internal SupportedChannels()
        {
            for (int c = 0; c < infos.Length; c++) infos[c] = new SupportedChannelInfo(c);
        }
        public SupportedChannelInfo GetChannelInfo(SubsystemType type, int channel)
        {
            if (type != SubsystemType.AnalogInput || channel < 0 || channel >= infos.Length) throw new OlException("No such channel");
            return infos[channel];
        }
    }

    public class ChannelListEntry
    {
        public ChannelListEntry(SupportedChannelInfo info)
        {
            Info = info;
        }
        internal SupportedChannelInfo Info { get; }
    }

    public class ChannelList
    {
        private readonly List<ChannelListEntry> entries = new List<ChannelListEntry>();
        private readonly SupportedChannels channels;
        internal ChannelList(SupportedChannels channels)
        {
            this.channels = channels;
        }
        public int Count => entries.Count;
        public ChannelListEntry this[int index] => entries[index];
        public void Clear() => entries.Clear();
        public void Add(ChannelListEntry entry) => entries.Add(entry);
        public void Add(int physicalChannel) => Add(new ChannelListEntry(channels.GetChannelInfo(SubsystemType.AnalogInput, physicalChannel)));
        internal ChannelListEntry[] ToArray() => entries.ToArray();
    }

    public class BufferQueue
    {
        internal readonly Queue<OlBuffer> Queue = new Queue<OlBuffer>();
        public void QueueBuffer(OlBuffer buffer)
        {
            lock (Queue)
            {
                Queue.Enqueue(buffer);
                Monitor.PulseAll(Queue);
            }
        }
        public void FreeAllQueuedBuffers()
        {
            lock (Queue) Queue.Clear();
        }
    }

    public class OlBuffer
    {
        internal readonly int Samples;
        private ChannelListEntry[] entries = { };
        private double[][] volts;
        private uint counts;
        public OlBuffer(int samples, AnalogInputSubsystem ss)
        {
            if (samples <= 0) throw new OlException("Bad buffer size");
            Samples = samples;
        }
        public int ValidSamples { get; private set; }
        public double[] GetDataAsVolts(ChannelListEntry e) => (double[])volts[Index(e)].Clone();
        public double[] GetDataAsSensor(ChannelListEntry e) => Array.ConvertAll(volts[Index(e)], v => v * e.Info.SensorGain);
        public uint[] GetDataAsRawUInt32(ChannelListEntry e)
        {
            bool tach = e.Info.PhysicalChannelNumber == AnalogInputSubsystem.Tach;
            return Array.ConvertAll(volts[Index(e)], v => tach ? counts : (uint)Math.Max(0, Math.Min(16777215, Math.Round((v + 10) / 20 * 16777216))));
        }
        private int Index(ChannelListEntry e)
        {
            int i = Array.IndexOf(entries, e);
            if (i < 0) throw new OlException("Channel not in this buffer");
            return i;
        }
        internal long Fill(ChannelListEntry[] list, long scan, double rate, double[][] settings)
        {
            int n = Samples / list.Length;
            double f = settings[AnalogInputSubsystem.Tach][0] / 60, w = 2 * Math.PI * f, deg = Math.PI / 180;
            counts = f > 0 ? (uint)Math.Round(12e6 / f) : 0;
            entries = list;
            volts = new double[list.Length][];
            for (int k = 0; k < list.Length; k++)
            {
                int c = list[k].Info.PhysicalChannelNumber;
                double[] p = c == AnalogInputSubsystem.Tach ? null : settings[c];
                double dc = list[k].Info.Coupling == CouplingType.AC ? 0 : p?[2] ?? 0;
                double a2 = p?.Length > 3 ? p[3] : 0, p2 = p?.Length > 4 ? p[4] * deg : 0;
                double[] v = volts[k] = new double[n];
                for (int i = 0; i < n; i++)
                {
                    double t = (scan + i) / rate, turns = f * t;
                    if (p == null) v[i] = f > 0 && turns - Math.Floor(turns) < 0.05 ? 5 : 0;
                    else v[i] = dc + p[0] * Math.Sin(w * t + p[1] * deg) + a2 * Math.Sin(2 * w * t + p2);
                }
            }
            ValidSamples = n * list.Length;
            return n;
        }
    }

#pragma warning disable 0067
    public class AnalogInputSubsystem : IDisposable
    {
        internal const int Channels = 5, Tach = 4;
        private static readonly string[] defaults = { "1,0,-8", "1,90,-8", "0.5,0,-9", "0.5,90,-9", "3000" };
        private readonly Queue<OlBuffer> queue;
        private Thread thread;
        private int generation;
        private volatile bool running;
        private bool disposed;
        private long scans;

        internal AnalogInputSubsystem(int element)
        {
            Element = element;
            SupportedChannels = new SupportedChannels();
            ChannelList = new ChannelList(SupportedChannels);
            queue = BufferQueue.Queue;
        }

        public event DriverRunTimeErrorEventHandler DriverRunTimeErrorEvent;
        public event BufferDoneHandler BufferDoneEvent;
        public event QueueDoneHandler QueueDoneEvent;
        public event QueueStoppedHandler QueueStoppedEvent;
        public BufferQueue BufferQueue { get; } = new BufferQueue();
        public DataFlow DataFlow { get; set; }
        public Clock Clock { get; } = new Clock();
        public ChannelList ChannelList { get; }
        public SupportedChannels SupportedChannels { get; }
        public bool SupportsIepe => true;
        public bool IsRunning => running;
        public int Element { get; }

        public void Config()
        {
            if (disposed || ChannelList.Count == 0 || !(Clock.Frequency > 0)) throw new OlException("Disposed, no channels or bad clock");
            Settings(true);
        }

        public void Start()
        {
            lock (queue)
            {
                if (running) return;
                Config();
                Thread previous = thread;
                int me = ++generation;
                Stopwatch watch = Stopwatch.StartNew();
                running = true;
                thread = new Thread(() => Run(previous, me, watch)) { IsBackground = true };
                thread.Start();
            }
        }

        // Never waits for the card thread: it may be blocked on the caller's thread.
        public void Stop()
        {
            lock (queue)
            {
                running = false;
                Monitor.PulseAll(queue);
            }
        }

        public void Dispose()
        {
            Stop();
            disposed = true;
        }

        private void Run(Thread previous, int me, Stopwatch watch)
        {
            if (previous != null) previous.Join();
            long done = 0;
            while (true)
            {
                ChannelListEntry[] list = ChannelList.ToArray();
                double rate = Clock.Frequency;
                double[][] settings = Settings(false);
                OlBuffer buffer;
                lock (queue)
                {
                    while (true)
                    {
                        if (!running || generation != me) return;
                        if (queue.Count == 0) Monitor.Wait(queue);
                        else
                        {
                            double wait = (done + queue.Peek().Samples / list.Length) / rate - watch.Elapsed.TotalSeconds;
                            if (wait <= 0) break;
                            Monitor.Wait(queue, TimeSpan.FromSeconds(wait));
                        }
                    }
                    buffer = queue.Dequeue();
                }
                long n = buffer.Fill(list, scans, rate, settings);
                scans += n;
                done += n;
                BufferDoneEvent?.Invoke(this, new BufferDoneEventArgs(buffer));
            }
        }

        // From the environment: [c] = a1,p1,dc[,a2,p2] of channel c, [Tach] = rpm.
        private static double[][] Settings(bool strict)
        {
            double[][] s = new double[Channels][];
            for (int c = 0; c < Channels; c++)
            {
                string name = c == Tach ? "DAQ_STANDIN_RPM" : "DAQ_STANDIN_CH" + c;
                double[] p = Parse(Environment.GetEnvironmentVariable(name) ?? defaults[c]);
                if (p == null || (c == Tach ? p.Length != 1 : p.Length < 3 || p.Length > 5))
                {
                    if (strict) throw new OlException("Bad " + name);
                    p = Parse(defaults[c]);
                }
                s[c] = p;
            }
            return s;
        }

        private static double[] Parse(string text)
        {
            string[] parts = text.Split(',');
            double[] p = new double[parts.Length];
            for (int i = 0; i < p.Length; i++)
            {
                if (!double.TryParse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out p[i])) return null;
            }
            return p;
        }
    }
#pragma warning restore 0067
}
